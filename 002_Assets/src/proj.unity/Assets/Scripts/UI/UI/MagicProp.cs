/// <summary>
/// Holds integer constants only. Six negative values from -160 to -170, in steps of 2, are named as
/// magic item positions. Six id ranges of 10000 values each run contiguously from 800000 to 859999,
/// with one BEGIN/END pair per item name.
/// </summary>
internal class MagicProp
	{
		public const int ITEM_MAGIC_CROWN_POSITION = -160;

		public const int ITEM_MAGIC_TOWEL_POSITION = -162;

		public const int ITEM_MAGIC_MIRROR_POSITION = -164;

		public const int ITEM_MAGIC_CHAIN_POSITION = -166;

		public const int ITEM_MAGIC_JADE_POSITION = -168;

		public const int ITEM_MAGIC_DRUM_POSITION = -170;

		public const int ITEM_SHOW_MAGIC_CROWN_BEGIN = 800000;

		public const int ITEM_SHOW_MAGIC_CROWN_END = 809999;

		public const int ITEM_SHOW_MAGIC_TOWEL_BEGIN = 810000;

		public const int ITEM_SHOW_MAGIC_TOWEL_END = 819999;

		public const int ITEM_SHOW_MAGIC_MIRROR_BEGIN = 820000;

		public const int ITEM_SHOW_MAGIC_MIRROR_END = 829999;

		public const int ITEM_SHOW_MAGIC_CHAIN_BEGIN = 830000;

		public const int ITEM_SHOW_MAGIC_CHAIN_END = 839999;

		public const int ITEM_SHOW_MAGIC_JADE_BEGIN = 840000;

		public const int ITEM_SHOW_MAGIC_JADE_END = 849999;

		public const int ITEM_SHOW_MAGIC_DRUM_BEGIN = 850000;

		public const int ITEM_SHOW_MAGIC_DRUM_END = 859999;
	}

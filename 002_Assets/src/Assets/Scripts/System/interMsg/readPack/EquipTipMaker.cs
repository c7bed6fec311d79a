/*
 * Builds coloured stat lines for item tooltips. Each value is shown with two decimals and an
 * optional bracketed bonus, and makespan wraps the text in a colour tag.
 */
namespace InterMsg
{
    /// <summary>
    /// 提示标签制作
    /// </summary>
    public class EquipTipMaker
    {
		/// <summary>
		/// Returns an empty string when _value + _add is 0 or less. If the sum is below Contrast,
		/// the whole value text is wrapped in i_need_fail: for example 5, 0 and 10 give "+5.00".
		/// Otherwise the value uses useColor when the sum equals Contrast or Contrast is 0 or less,
		/// and i_need_ok in every other case.
		/// </summary>
		public static string tip_make_equip_base_adv_contrastColor_for_crit(string useColor, string domain, float _value, float _add, float Contrast, string unit="",int plus=0 ,int washadd = 0)
		{
			string str = string.Empty;
			bool fail = false;
			string color = "i_need_ok";

            if ((_value + _add) > 0)
			{
				if( (_value + _add) < Contrast )
					fail = true;
				
				if( (_value + _add) == Contrast || Contrast<=0 )
					color = useColor;

				if(fail)
				{
					if( _add > 0)
						str = "+"+ (_value+_add).ToString("#0.00") + unit;
					else
						str = "+"+ _value.ToString("#0.00") + unit;
                    if( plus > 0 || washadd > 0) 
                        str += "(+" + (plus + washadd).ToString("#0.00") + unit + ")";

					str = makespan("i_need_fail", str);
				}
				else
				{
					if(_add > 0)
						str += makespan("i_value_add", "+" + (_value+_add).ToString("#0.00") + unit);
					else
						str += makespan(color, "+" + _value.ToString("#0.00") + unit);
					
					if( plus > 0 || washadd > 0)
						str += makespan("i_value_add", "(+" + (plus + washadd).ToString("#0.00") + unit + ")");
				}

				str = makespan(useColor, domain+": ") + str;
			}

            return str;
		}

		/// <summary>
		/// Same layout without a threshold check; a positive _add shows the sum in i_value_add.
		/// </summary>
		public static string tip_make_equip_base_adv_for_crit(string useColor, string domain, float _value, int _add, string unit="", int plus=0, int washadd = 0)
		{
			string str = string.Empty;

			if ((_value + _add) > 0)
			{
				str = makespan(useColor, domain+": ");

				if(_add > 0)
					str += makespan("i_value_add", "+" + (_value+_add).ToString("#0.00") + unit);
				else
					str += makespan(useColor, "+" + _value.ToString("#0.00") + unit);

				if( plus > 0 || washadd > 0)
					str += makespan("i_value_add", "(+" + (plus + washadd).ToString("#0.00") + unit + ")");
			}

			return str;
		}

        private static string makespan(string cls, string value)
        {
			// When GetTipsColor gives an empty code, the text is returned untagged; otherwise it
			// is framed as [code]text[-].
			string sa = PromptString.GetTipsColor(cls);
			if(sa != string.Empty)
				return "["+sa+"]"+value+"[-]";
			return value;
        }
    }
}

public partial class GuideManager
{
    /// <summary>How a guide points: its arrow's side (GuidePanel.SetDir: 3 below the target), or a frame alone.</summary>
    public class GuideUIStype
    {
        public enum _tagUIType
        {
            GuideJianTou_Bottom = 3,
            Kuang = 4,
        }
    }
}

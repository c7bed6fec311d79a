/// <summary>A wine of the tavern list as the server's line gives it: its name, its buttons' texts and states,
/// the experience and text, and where it stands (page, order, the tavern's NPC) for the buttons' talk ids.</summary>
public class WineDetail
{
    public class PageDetail
    {
        public int page;
        public int order;
        public int pageItemMaxNum;
        public int npcID;
    }

    public PageDetail pgDetail = new PageDetail();
    public string name = string.Empty;
    public int btn_num;
    public string btn_drink_text = string.Empty;
    public int btn_drink_state;
    public string btn_cube_text;
    public int btn_cube_state;
    public int exp;
    public string descript = string.Empty;
}

/// <summary>
/// A menu of the afmenu window, read from Resources/AfMenu/&lt;file&gt;: its items (each a panel, or sub-menus
/// of panels), its title and its list style (-1: by the file).
/// </summary>
public class Menu
{
    public AfMenuItem[] menus;
    public string title;
    public int type = -1;

    public AfMenuItem Get(string name)
    {
        if (menus == null)
        {
            return null;
        }
        foreach (AfMenuItem item in menus)
        {
            if (item.Name == name)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>The menu of one window's bar: the items of the named item's group, or the item alone when it
    /// names no group.</summary>
    public Menu GroupOf(string name)
    {
        AfMenuItem item = Get(name);
        Menu group = new Menu();
        group.title = title;
        group.type = type;
        group.menus = item == null || string.IsNullOrEmpty(item.Group) ? new AfMenuItem[] { item } : System.Array.FindAll(menus, m => m.Group == item.Group);
        return group;
    }
}

/// <summary>An item of a menu: its name (as the code opens it), shown name and title, the panel it shows
/// (Path), its sub-menus, style, whether it is listed, its red-point count, the activity window id that
/// the server enables it by (0: none), and the group of pages its window's bar lists (none: itself alone).</summary>
public class AfMenuItem
{
    public string Name;
    public string DisplayName;
    public string title;
    public string Path;
    public string Style;
    public bool Active = true;
    public int TipCount;
    public int WindowID;
    public string Group;
    public AfMenuItem[] SubMenus;

    /// <summary>The panel of a sub-menu (this item's own when there is no such sub-menu).</summary>
    public string GetSubPath(string submenu)
    {
        if (SubMenus != null)
        {
            foreach (AfMenuItem sub in SubMenus)
            {
                if (sub.Name == submenu)
                {
                    return sub.Path;
                }
            }
        }
        return Path;
    }
}

/// <summary>How the afmenu window shows a menu: the menu file, whether the main list and the shield show, its scale.</summary>
public class FullShieldOption
{
    public string jsonFileName = "menu";
    public bool showMainList = true;
    public bool hasShiled = true;
    public float scale = 1f;
}

/// <summary>Reads JSON into the game's classes.</summary>
public class JsonParse
{
    public T Parse<T>(string json)
    {
        return JsonMapper.ToObject<T>(json);
    }
}

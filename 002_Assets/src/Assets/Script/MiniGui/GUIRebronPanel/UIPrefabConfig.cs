/// <summary>Panels by their names in the panel table.</summary>
public enum UIPrefabConfig
{
    afmenu,
    rebronplane,
}

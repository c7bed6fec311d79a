using System.Collections.Generic;

/// <summary>
/// One panel of the AFUIManager's table: its name, the prefab path under assertPath,
/// the panels it hides while open, and its close conditions.
/// </summary>
public class AFUIData
{
    public string name;
    public string path;
    public List<string> parentList = new List<string>();
    public List<AFUICondition> conditionList = new List<AFUICondition>();
}

/*
 * Reads the item segment of a task string and shows its title plus one reward icon per type id.
 */
using UnityEngine;

public class FBTaskItemRow : FBTaskWidget {

    public UILabel labelTitle;
    public RewardItem itemPrefab;
    public UIGrid itemGrid;

    public override void SetData(string content)
    {
        // Example: "x[item]Rewards:101,102[-]" skips the six characters of "[item]", cuts before
        // "[-]" and yields title "Rewards" with items 101 and 102; without "[item]", IndexOf gives
        // -1 and parsing starts at offset 5.
        int index = content.IndexOf("[item]");

        index += 6;

        content = content.Substring(index);

        int itemIndex = content.IndexOf("[-]");

        content = content.Substring(0, itemIndex);

        string[] stringRow = Global.SplitString(content, ':');

        labelTitle.text = "[deb608]" + stringRow[0] + ":[-]";

        string[] stringItems = Global.SplitString(stringRow[1], ',');

        for (int i = 0; i < stringItems.Length; i++)
        {
            int tempType = int.Parse(stringItems[i]);

            MakeItem(tempType);
        }

        itemGrid.Reposition();
    }

    private RewardItem MakeItem(int typeID)
    {
        RewardItem tempItem = (RewardItem)Object.Instantiate(itemPrefab);

        tempItem.gameObject.SetActive(true);

        itemGrid.AddChild(tempItem.transform);

        TransformUtil.SetScale(tempItem.transform, 0.7f);

        tempItem.AutoSetData(typeID, "0", false);

        return tempItem;
    }

    
}

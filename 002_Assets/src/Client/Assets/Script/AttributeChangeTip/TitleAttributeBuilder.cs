/*
 * Turns a dictionary of attribute keys and integer values into a multi-line colored text block,
 * with one line for each positive value. The constructor fills a fixed table from key to Chinese
 * label and keeps a reference to the caller's dictionary. Build walks that dictionary and asks
 * GetAttributeName and GetAttributeNumber for each line's label and number text.
 */
using System.Collections.Generic;
using System.Text;

public class TitleAttributeBuilder
{
    private Dictionary<object, object> dic;

    private Dictionary<string, string> attributeNameDic;

    public TitleAttributeBuilder(Dictionary<object, object> attributeDic)
    {
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        tempDic.Add("maxhp", "生命");
        tempDic.Add("maxmp", "魔法");
        tempDic.Add("ac", "物防");
        tempDic.Add("maxac", "最大物防");
        tempDic.Add("mac", "魔防");
        tempDic.Add("maxmac", "最大魔防");
        tempDic.Add("dc", "物攻");
        tempDic.Add("maxdc", "最大物攻");
        tempDic.Add("mc", "魔攻");
        tempDic.Add("maxmc", "最大魔攻");
        tempDic.Add("sc", "道攻");
        tempDic.Add("maxsc", "最大道攻");
        tempDic.Add("accuracy", "精准");
        tempDic.Add("dodge", "闪避");
        tempDic.Add("crit", "暴击");
        tempDic.Add("luck", "幸运");
        this.attributeNameDic = tempDic;

        this.dic = attributeDic;
    }

    public string Build()
    {
        StringBuilder b = new StringBuilder();
        foreach (KeyValuePair<object, object> pair in this.dic)
        {
            // Keys are cast to string and values unboxed to int, so a key or value of any other
            // type throws InvalidCastException. Zero and negative values produce no line.
            int val = (int)pair.Value;
            if (val > 0)
            {
                string name = this.GetAttributeName(pair.Key);
                string number = this.GetAttributeNumber(pair.Key, pair.Value);

                // Example: the pair "dc" → 12 yields "[FCF476]物攻[-] +12" followed by a newline.
                // The color tag wraps only the label.
                b.Append("[FCF476]");
                b.Append(name);
                b.Append("[-] +");
                b.Append(number);
                b.Append("\n");
            }
        }
        return b.ToString();
    }

    private string GetAttributeNumber(object key, object value)
    {
        string typeString = (string)key;
        switch (typeString)
        {
            case "crit":
                // crit is shown divided by 100 with integer division, so 250 shows as 2. A value
                // of 99 is positive and passes Build's check, but it shows as 0.
                return ((int)value / 100).ToString();
            default: return value.ToString();
        }
    }

    private string GetAttributeName(object key)
    {
        string typeString = (string)key;
        if (this.attributeNameDic.ContainsKey(typeString))
        {
            return this.attributeNameDic[typeString];
        }
        else
        {
            // A key missing from the table gives an empty label, so that line shows only the empty
            // colored span and "+value".
            return string.Empty;
        }
    }
}

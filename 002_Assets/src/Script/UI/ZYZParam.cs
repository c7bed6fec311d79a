/*
 * Lays out one ranking row. Own-camp rows anchor left with green points, and other-camp rows
 * anchor right with yellow points. The background collider is enabled only when the board scrolls.
 * A row with no name or with non-positive points reads "index.暂无记录".
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class ZYZParam : MonoBehaviour
{
    public UITexture BG;
    public UILabel Name, Point;

    public void SetParam(bool samecamp, int index, string name, int point, bool click)
    {
        bool blueCamp = true;
        BG.GetComponent<Collider>().enabled = click;
        if (!samecamp)
        {
            Point.color = new Color(1f, 0.9490196f, 0.16470589f);
            BG.pivot = UIWidget.Pivot.TopRight;
            BG.GetComponent<BoxCollider>().center = new Vector3(-123f, -15f, 0);
            Name.transform.localPosition = new Vector3(-240f, -16f, 0);
            Point.transform.localPosition = new Vector3(-66f, -16f, 0);
        }
        else if (samecamp == blueCamp)
        {
            Point.color = new Color(0.10980392f, 0.8156863f, 0.10980392f);
            BG.pivot = UIWidget.Pivot.TopLeft;
            BG.GetComponent<BoxCollider>().center = new Vector3(123f, -15f, 0);
            Name.transform.localPosition = new Vector3(6f, -16f, 0);
            Point.transform.localPosition = new Vector3(180f, -16f, 0);
        }
        BG.transform.localPosition = Vector3.zero;

        if (point <= 0 || string.IsNullOrEmpty(name))
        {
            Name.text = index + ".暂无记录";
            Point.text = string.Empty;
        }
        else
        {
            Name.text = index + "." + GetShortName(name);
            Point.text = point.ToString();
        }
    }

    /// <summary>
    /// Keeps the first 【…区】 tag and cuts the rest to three characters plus "...", e.g. "【5区】ABCDE"
    /// gives "【5区】ABC..."; a name without the tag is returned unchanged.
    /// </summary>
    string GetShortName(string name)
    {
        var reg = new Regex(@"【(.*?)区】");
        Match result = reg.Match(name);
        if (result == null || result.Value == string.Empty)
        {
            return name;
        }
        string nohead = name.Replace(result.Value, string.Empty);
        if (nohead.Length > 3)
        {
            nohead = nohead.Substring(0, 3) + "...";
        }
        return result.Value + nohead;
    }
}

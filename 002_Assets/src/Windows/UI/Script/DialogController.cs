using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The NPC dialog: the dialog's html as label text (colours kept as colour codes, links as coloured words);
/// a click on a link goes to XmlDataParse.
/// </summary>
public class DialogController : MonoBehaviour
{
    static readonly Regex TagRegex = new Regex("<[^>]+>");

    public UILabel mText;
    public string mHtml = string.Empty;

    public void StartInsertData(string html)
    {
        mHtml = html ?? string.Empty;
        if (mText != null)
        {
            mText.text = ToLabelText(mHtml);
        }
    }

    /// <summary>Html as label text: links become [url=link]text[/url], other tags go.</summary>
    public static string ToLabelText(string html)
    {
        string text = XmlDataParse.LinkRegex.Replace(html, "[url=$1][u]$2[/u][/url]");
        text = text.Replace("<br>", "\n").Replace("<br/>", "\n");
        return TagRegex.Replace(text, string.Empty);
    }

    void OnClick()
    {
        if (mText == null)
        {
            return;
        }
        string link = mText.GetUrlAtPosition(UICamera.lastWorldPosition);
        if (!string.IsNullOrEmpty(link))
        {
            XmlDataParse.mInstance.ParseLinkText(link, string.Empty);
        }
    }

    public void CleanData()
    {
        mHtml = string.Empty;
        if (mText != null)
        {
            mText.text = string.Empty;
        }
    }
}

/*
 * Shows attribute descriptions for a current item id and a next item id. init reloads only the
 * side whose id changed, asking EquipUtil.GetDesp for the description with a tag of 1 (current) or
 * 2 (next). SetDesp uses that tag to choose which label to fill. Each reload also schedules a
 * half-second check that shows that side's loading object if its text has not arrived. Received
 * text has its markup stripped and is recoloured line by line.
 */
using UnityEngine;
using System;
using System.Text;



public class shenqiDesPanel : CustomBehavior
{
    public UILabel CurShenqiDesLabel;
    public UILabel NextShenqiDesLabel;
    public GameObject Loading_Cur;
    public GameObject Loading_Next;
    /// <summary>
    /// Set true by SetDesp once the matching text is shown; the delayed loading checks read them.
    /// </summary>
    private bool CurshengqiInit;
    private bool NextShenqiInit;
    /// <summary>
    /// Starting at -1 makes the first init call load both sides.
    /// </summary>
    private int CurShenqiID = -1;
    private int NextShenqiID=-1;
    public void init(int curid,int Nextid)
    {
        if (CurShenqiID != curid)
        {
            CurshengqiInit = false;
            CurShenqiID = curid;
            CurShenqiLabelInit();
        }
        if (NextShenqiID != Nextid)
        {
            NextShenqiInit = false;
            NextShenqiID = Nextid;
            NextShenqiLabelInit();
        }

    }
    private void CurShenqiLabelInit()
    {
        // Cancelling first leaves only one pending check, even if the id changes again within 0.5
        // seconds.
        CancelInvoke("Curloadingshow");
        Invoke("Curloadingshow", 0.5f);
        GetAbttrituteDes(CurShenqiID,1);
    }
    private void NextShenqiLabelInit()
    {
        CancelInvoke("NextLoadingShow");
        Invoke("NextLoadingShow", 0.5f);

        // A next id of 0 shows a fixed text instead of requesting, and cancels the loading check
        // just scheduled.
        if (NextShenqiID != 0)
        {
            NextShenqiDesLabel.fontSize = 18;
            GetAbttrituteDes(NextShenqiID, 2);
        }
        else
        {
            CancelInvoke("NextLoadingShow");
            NextShenqiDesLabel.fontSize = 25;
            NextShenqiDesLabel.text = "[9a8c7d]        已满级";
            Loading_Next.SetActive(false);
        }
    }

    
    /// <summary>
    /// The returned value is null; the description reaches SetDesp later, with type as its param.
    /// </summary>
    private string GetAbttrituteDes(int id,int type)
    {
        string result =null;
        EquipUtil.GetDesp(id, SetDesp, type);
        return result;
    }
    private void Curloadingshow()
    {
        if (!CurshengqiInit)
        {
            Loading_Cur.SetActive(true);
        }
    }
    private void NextLoadingShow()
    {
        if (!NextShenqiInit)
        {
            Loading_Next.SetActive(true);
        }
    }
    private void SetDesp(InterMsg.InterItemDef itemDef, object param)
    {
        string tempstr = null;
        if (itemDef != null)
        {
            tempstr = Global.mInterClient.GetItemAttribute(itemDef);
            // Line breaks become '\n' before tags are stripped, because BBCodeAdd later splits on
            // '\n'.
            tempstr = tempstr.Replace("<br>", "\n");
            tempstr = BBcodeRemove(tempstr);
            if (param != null)
                if (((int)param) == 2)
                {
                    // A tag-2 reply arriving after the next id became 0 only clears the loading
                    // state and keeps the fixed text.
                    if (NextShenqiID != 0)
                    {
                        tempstr = BBCodeAdd(tempstr, "[9a8c7d]", "[00ff00]");
                        if (NextShenqiDesLabel != null)
                        {
                            NextShenqiDesLabel.text = tempstr.Replace("+",string.Empty);
                        }
                    }
                    if (Loading_Next != null)
                    {
                        Loading_Next.SetActive(false);
                    }
                    NextShenqiInit = true;
                }
          else if (((int)param) == 1)
            {
                tempstr = BBCodeAdd(tempstr, "[9a8c7d]","[ffffff]");
                if (Loading_Cur != null)
                {
                    Loading_Cur.SetActive(false);
                }
                if (CurShenqiDesLabel != null)
                {
                    CurShenqiDesLabel.text = tempstr.Replace("+", string.Empty);
                }
                CurshengqiInit = true;
            }
        }
    }
  





    /// <summary>
    /// Drops everything from each '[' to the next ']', so "[ff0000]Atk:5" becomes "Atk:5"; an
    /// unclosed '[' drops the rest of the string.
    /// </summary>
    private string BBcodeRemove(string str)
    {
        StringBuilder tempstr = new StringBuilder();
        bool pdflag = true;
        char[] inputchars = str.ToCharArray();
        for (int i = 0; i < inputchars.Length; i++)
        {
            if (pdflag)
            {
                if (inputchars[i] == '[')
                {
                    pdflag = false;
                }
                else
                {
                    tempstr.Append(inputchars[i]);
                }
            }
            else
            {
                if (inputchars[i] == ']')
                {
                    pdflag = true;
                }
            }
        }
        return tempstr.ToString();
    }
    /// <summary>
    /// Rebuilds each line as code1 + key + ":" + code2 + value + '\n'. For example, "Atk:5" with
    /// "[9a8c7d]" and "[ffffff]" becomes "[9a8c7d]Atk:[ffffff]5\n". Text after a second ':' is
    /// dropped. Every line, including an empty last line after a trailing '\n', needs a ':' or
    /// indexing throws.
    /// </summary>
    private string BBCodeAdd(string str, string code1, string code2)
    {
        if (str == string.Empty)
        {
            return str;
        }
        StringBuilder stringBuilder = new StringBuilder();
        string[] strArray=str.Split(new char[]{'\n'});
        for (int i = 0; i < strArray.Length; i++)
        {
            string[] tempstr = strArray[i].Split(new char[] { ':' });
            stringBuilder.Append(code1);
            stringBuilder.Append(tempstr[0]);
            stringBuilder.Append(":");
            stringBuilder.Append(code2);
            stringBuilder.Append(tempstr[1]);
            stringBuilder.Append('\n');
        }
        return stringBuilder.ToString();
    }
 }

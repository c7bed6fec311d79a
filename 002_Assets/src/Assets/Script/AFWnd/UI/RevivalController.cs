/*
 * Shows the death and revival panel. AFUIInit passes a death message to SetDieDate, which fills in
 * the free-revival count, the killer's name, the defeat time and the dropped items. Start lays out
 * the panel, decides once whether in-place revival is allowed and sets the left button's text from
 * Global.isInYZBQFB. Update counts Sce seconds down on a label; at zero it clears CountDown and
 * starts ReliveWait, which revives back in the city. Because of that, both button handlers do
 * nothing once the countdown has ended.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZalvaNo;
using System;

public class RevivalController : AFUI {
	public GameObject Top;
	public GameObject Bottom;
	public 	GameObject LeftButton;
	public	GameObject RightButton;
	public	List<GameObject> AllAnchor = new List<GameObject>();	
	public 	UISprite	rightButtonSprite;
	public  UILabel     inPositionReliveTips;
	public 	UILabel	Name;
	public 	UILabel	Times;
	public 	UILabel	Items;
	public 	UILabel	Label_Sce;
	public  UILabel Label_Left;
	public UISprite			vcoinIco;
	public	UILabel			revivalCost;
	public  UILabel freeRevival;
	
	public int Sce;
    
   
    private float Sce_time;
	
	bool CountDown = true;
	
	public override void AFUIInit(System.Object param) {
		this.SetDieDate((string)param);
	}
	// Use this for initialization
	
	void Start () {
        // Sets the collider to twice the screen size in pixels, so it reaches well past the
        // visible panel.
        gameObject.GetComponent<BoxCollider>().size = new Vector3(Screen.width * 2, Screen.height * 2, 1);
        // Top goes 105 units below the first anchor and Bottom 8 units below the second, so
        // AllAnchor needs at least two entries.
        Top.transform.localPosition = new Vector3(0, AllAnchor[0].transform.localPosition.y - 105, 0);
		Bottom.transform.localPosition = new Vector3(0, AllAnchor[1].transform.localPosition.y - 8, 0);   
        CheckCanInPositionRelive();
        if (Global.isInYZBQFB) {
            Label_Left.text = "免费复活";
        }
        else
        {
            Label_Left.text = "回城复活";
        }
	}

    /// <summary>
    /// Set only in Start through CheckCanInPositionRelive, so it stays false until then.
    /// </summary>
    bool canInPositionRelive;
    /// <summary>
    /// A character with any rebirth level always qualifies; otherwise the level must be at least
    /// the permitted level, e.g. permit 30 with level 29 and no rebirth gives false.
    /// </summary>
    void CheckCanInPositionRelive() {
        int permitLevel = Global.mInterClient.mInpositionReliveLevel;
        if (Global.mInterClient.mMainCharacter.mRebornLevel > 0) {
            canInPositionRelive = true;
        } else {
            if (Global.mInterClient.mMainCharacter.mLevel >= permitLevel) {
                canInPositionRelive = true;
            } else {
                canInPositionRelive = false;
            }
        }
    }
	/// <summary>
	/// Shows an alert with the required level when not allowed; otherwise sends Relive(101, 100),
	/// but only while the countdown is running.
	/// </summary>
	public void NowRevival()
	{
        if (!canInPositionRelive)
        {
            string info = String.Format("人物等级不足{0}级，无法使用", Global.mInterClient.mInpositionReliveLevel);
            Global.Alert(info);
            return;
        }
		if(CountDown)
			Global.mInterClient.Relive(101, 100);
		
	}

	/// <summary>
	/// Sends the same Relive(100, 0) request that the timeout sends.
	/// </summary>
	public void BackCityRevival()
	{
		if(CountDown)
		Global.mInterClient.Relive(100, 0);
	}

    /// <summary>
    /// Parsed from the message's prefix by SetDieDate; it only decides which cost widgets are
    /// shown.
    /// </summary>
    private int freeCount;

	// Update is called once per frame
	void Update () {
		if(CountDown)
		{
			
		 
			// Dividing by timeScale keeps the countdown in real seconds when the game runs slowed
			// or sped up.
			Sce_time += Time.deltaTime/Time.timeScale;
			// Example: Sce 10 and Sce_time 3.4 gives 3 < 10, so the label shows (int)6.6 = 6; once
			// Sce_time reaches 10 the else branch runs.
			if(Sce > (int)Sce_time)
			{
	            Label_Sce.text = Mathf.RoundToInt((int)(Sce - Sce_time)).ToString() + "[00ff00]秒[-]";
	        }
	        else
	        {
	            Label_Sce.text = "0[00ff00]s[-]";
	            // Runs only once, because CountDown turns false in the same frame and Update then
	            // skips the block.
	            StartCoroutine(ReliveWait());
	            CountDown = false;
	        }
		}
	}
    /// <summary>
    /// Waits one second of scaled game time after the countdown ends, then revives back in the
    /// city.
    /// </summary>
    IEnumerator ReliveWait()
    {
        yield return new WaitForSeconds(1f);
        Global.mInterClient.Relive(100, 0);

    }

    public void ClickSound() {
        Global.OpenCloseSound();
    }

	/// <summary>
	/// Expects an optional "count&amp;" prefix and then "name?items_flag"; a message with three or
	/// more '&amp;' parts still uses part [1] as the body but gets a free count of 0, and a prefix
	/// that is not numeric makes int.Parse throw.
	/// </summary>
	public void SetDieDate(string msg1)
    {
        string msg2 = msg1.Split('&').Length > 1 ? msg1.Split('&')[1] : msg1;
        if (msg1.Split('&').Length == 2)
        {
            this.freeCount = int.Parse(msg1.Split('&')[0]);
        }
        else
        {
            this.freeCount = 0;
        }
        if (this.freeCount > 0)
        {
            vcoinIco.gameObject.SetActive(false);
            revivalCost.gameObject.SetActive(false);
            freeRevival.gameObject.SetActive(true);
            freeRevival.text = string.Format("免费[00ff00]{0}[-]次", this.freeCount);
        }
        else
        {
            vcoinIco.gameObject.SetActive(true);
            revivalCost.gameObject.SetActive(true);
            freeRevival.gameObject.SetActive(false);
        }
		// Removes every "||" from the body before it is split on '?'.
		msg2 = msg2.Replace("||", string.Empty);
        string monsterName = string.Empty;
        string Reg_monster = string.Empty;
        // The defeat time is the local clock when this method runs, not a value taken from the
        // message.
        string time = DateTime.Now.ToString("HH : mm : ss");
        string items = string.Empty;
        if (msg2.Split('?').Length > 1)
        {
            monsterName = msg2.Split('?')[0];
            if (string.IsNullOrEmpty(monsterName))
            {
                monsterName = "未知目标";
            }
            string info = msg2.Split('?')[1];
            // Items and the flag are read only when an underscore is present; a flag of "-1" runs
            // the name through Global.RemoveNumber and adds a monster suffix.
            if (info.Contains("_") && info.Split('_').Length > 1)
            {
                items = info.Split('_')[0];
                Reg_monster = info.Split('_')[1];
                if (Reg_monster == "-1")
                {
                    monsterName = Global.RemoveNumber(monsterName) + " (怪物)";
                }
            }   
        }
        Name.text = monsterName;
        Times.text = "战败时间 : " + time;
        if (!string.IsNullOrEmpty(items))
        {
            string dorpItems = string.Empty;
            int j = 0;
            // Skips empty entries and entries without 'x'. Text before the first 'x' is the name
            // and text after it is the count. A newline ends each line except the fifth, which
            // gets an ellipsis and stops the loop.
            if (items.Contains(","))
            {
                string[] itemArray = items.Split(',');
                for (int i = 0; i < itemArray.Length; i++)
                {
                    if (!string.IsNullOrEmpty(itemArray[i]))
                    {
                        if (itemArray[i].Contains("x"))
                        {
                            if (itemArray[i].Split('x').Length > 1)
                            {
                                string item = itemArray[i].Split('x')[0];
                                string itemCount = itemArray[i].Split('x')[1];
                                string info = GetItemColor(item) + item + "[-] [ebb703]x" + itemCount + "[-]  ";
                                j++;
                                if (j == 5)
                                {
                                    info += "[ebb703]...[-]";
                                    dorpItems += info;
                                    break;
                                }
                                else
                                {
                                    info += "\n";
                                    dorpItems += info;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // A single entry with no comma gets no trailing newline.
                if (items.Contains("x"))
                {
                    if (items.Split('x').Length > 1)
                    {
                        string item = items.Split('x')[0];
                        string itemCount = items.Split('x')[1];
                        dorpItems = GetItemColor(item) + item + "[-] [ebb703]x" + itemCount + "[-]";
                    }
                }
            }
            Items.text = dorpItems;
        }
        else
        {
            Items.text = "[ebb703]无掉落[-]";
        }

    }

    /// <summary>
    /// Searches mItemDesp2 while holding a lock on it and returns the quality colour of the first
    /// definition whose name matches; it returns white if nothing matches or the client or table is
    /// null.
    /// </summary>
    private string GetItemColor(string ItemName)
    {
        string qualityColor = "[ffffff]";
        if (Global.mInterClient != null)
        {
            if (Global.mInterClient.mItemDesp2 != null)
            {
                lock(Global.mInterClient.mItemDesp2)
				{
	            foreach (InterMsg.InterItemDef idef in Global.mInterClient.mItemDesp2.Values)
	            {
	                if (ItemName == idef.mName)
	                {
	                    return Global.GetNameColor(idef.mQuality);
	                }
	            }
				}
            }
        }
        return qualityColor;
    }
}

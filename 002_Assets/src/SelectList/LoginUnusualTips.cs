/*
 * Shows a tip popup whose text and button action come from the UnusualTipParam given to SetData.
 * The button either opens server selection or switches account through the Recieve component found
 * in Awake. Closing destroys the popup's own GameObject.
 */
using UnityEngine;

public class LoginUnusualTips : MonoBehaviour
{
    public UILabel TipLabel;
    public UIButton mButton;
	public GameObject LeftButton;
	public GameObject RightButton;
	Recieve m_Recieve;
	void Awake()
    {
		m_Recieve = GameObject.Find("AF_Recieve").GetComponent<Recieve>();
	}

	public void SetData(System.Object param)
    {
		if(param!=null)
		{
			UnusualTipParam temp = (UnusualTipParam)param;
			this.TipLabel.text = temp.Tips;
			EventDelegate func = null;
			// Type 106 shows both buttons placed symmetrically at x = -120 and 120. Any other type
			// shows only the left button, centred at x = 0, and switches account on click.
			if(temp.Type==106)
			{
				func = new EventDelegate(this,"ShowSelectServer");
				LeftButton.SetActive(true);
				RightButton.SetActive(true);
				LeftButton.transform.localPosition = new Vector3(-120,-50,0);
				RightButton.transform.localPosition = new Vector3(120,-50,0);
			}else{
				func = new EventDelegate(this,"Sure_Click");
				LeftButton.SetActive(true);
				RightButton.SetActive(false);
				LeftButton.transform.localPosition = new Vector3(0,-50,0);
			}
			EventDelegate.Add(this.mButton.onClick, func);
		}
	}

	void ShowSelectServer()
	{
		this.Close_Click();
		UIManager.GetInstance().OpenCommon("selectserver");
	}

	void Sure_Click()
    {
        m_Recieve.SwitchAccount();
        this.Close_Click();
    }

    public void Close_Click()
    {
		GameObject.Destroy(gameObject);
    }


	public void ButtonSound()
	{
		Global.OpenCloseSound();
	}
}

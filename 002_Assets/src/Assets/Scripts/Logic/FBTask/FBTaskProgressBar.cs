/*
 * Fills a progress-bar widget from content tagged [pb]...[-]; the comma-separated fields are a
 * description followed by either '%' and a percentage or a current value and a total, and any
 * parse error is logged together with the content.
 */
using UnityEngine;

public class FBTaskProgressBar : FBTaskWidget
{
	public UIProgressBar progressBar;
	public UILabel labelDesc;
	public UILabel labelProgress;

	public override void SetData(string content)
	{
		try
		{
			if (string.IsNullOrEmpty(content))
			{
				return;
			}

            if (!content.Contains("[pb]"))
				return;
            int index = content.IndexOf("[pb]");

			index += 4;
			if (content.Length <= index)
			{
				return;
			}

			content = content.Substring(index);

			if (!content.Contains("[-]"))
				return;

            int index2 = content.IndexOf("[-]");
			content = content.Substring(0, index2);

			if (!content.Contains(","))
				return;

			// [pb]Kill,3,10[-] shows 3/10 with the bar at 0.3, and [pb]Kill,%,45[-] shows 45% with
			// the bar at 0.45.
			string[] tempList = Global.SplitString(content, ',');
			if (tempList.Length <= 0)
				return;

		    labelDesc.text = "[deb608]" + tempList[0] + "[-]";

			// With fewer than three fields, only the description is set.
			if (tempList.Length <= 2)
				return;

		    if (tempList[1].Equals("%"))
		    {
                int value = int.Parse(tempList[2]);
                labelProgress.text = value + "%";
                progressBar.value = value / 100f;
		    }
		    else
		    {
				labelProgress.text = "[00ff00]" + tempList[1] + "/[-]" + tempList[2];
				progressBar.value = float.Parse(tempList[1]) / float.Parse(tempList[2]);
			}
		}
		catch (System.Exception e)
		{
			Debug.LogError(e.Message + "\n" + content);
		}
	}

}

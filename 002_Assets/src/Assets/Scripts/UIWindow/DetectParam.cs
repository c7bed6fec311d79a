/*
 * Groups integer settings as public fields plus two integer lists, which start empty rather than
 * null on every new instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class DetectParam
{
	public int PLv;
	public int VIP;
	public int zjjn;
	public int JJ;
	public List<int> ELv = new List<int>();
	public List<int> Add = new List<int>();
	public int SQLv;
	public int WLv;
	public int MtGr;
	public int MlLv;
	public int UpgLv;
	public int GemLv;
	public int YSLv;
	public int PrStar;
}

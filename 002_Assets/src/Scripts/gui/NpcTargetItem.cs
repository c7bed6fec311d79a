/*
 * Shows a name on its label and stores the id, type and x, y values passed together to SetData.
 */
using UnityEngine;

public class NpcTargetItem : MonoBehaviour {

  public UILabel mNameLab;
  public uint mID;
  public int mType;
  public int mX;
  public int mY;

  public void SetData(string name, uint id, int type, int x, int y)
  {
      mNameLab.text = name;
      mID = id;
      mType = type;
      mX = x;
      mY = y;
  }
}

using UnityEngine;

/// <summary>
/// A clicked name in the team and ranking lists (the object's name is the player's): where to put the
/// operation menu, the member's state, and the ranking row it came from.
/// </summary>
public class Getnameandpos : MonoBehaviour
{
    public float xpos;
    public float ypos;
    public string state = string.Empty;
    public RankData rkData;
}

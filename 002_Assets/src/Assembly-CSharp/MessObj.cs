using UnityEngine;

/// <summary>A line of the chat view: its object, its text and its channel.</summary>
public class MessObj
{
    public GameObject oj;
    public ChatText chatText;
    public int type;
}

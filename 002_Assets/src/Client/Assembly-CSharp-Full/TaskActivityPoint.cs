/*
 * Holds one page dot's sprite, button, number label and zero-based page index.
 */
using UnityEngine;



public class TaskActivityPoint : MonoBehaviour

{

    public UISprite BG;

    public UIButton mButton;

    public UILabel Num;

    public int Index;



}

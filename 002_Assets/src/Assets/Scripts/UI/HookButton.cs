/*
 * Init stores a callback and a flag; OnClick invokes the callback with that flag when one is set,
 * and OnPress plays a sound.
 */
using System;
using UnityEngine;

public class HookButton : MonoBehaviour
{
    private bool AddButton;

    private Action<bool> action;

    public void Init(Action<bool> action, bool isAdd)
    {
        this.action = action;
        AddButton = isAdd;
    }

    void OnClick()
    {
        if (action != null)
        {
            action(AddButton);
        }
    }

    void OnPress()
    {
        Global.OpenCloseSound();
    }
}

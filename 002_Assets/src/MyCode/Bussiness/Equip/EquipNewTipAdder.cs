/*
 * Static helpers for a "new" marker on a widget. GetNewTip looks for a direct child with the fixed
 * name and creates that child when none exists. AddTag then hands the sprite to
 * EquipUtil.SetEquipNewTip, while ClearTag hides it. A null or destroyed widget makes either call
 * return without doing anything.
 */
using System;
using UnityEngine;

public class EquipNewTipAdder
{
    public static void AddTag(UIWidget widget, InterMsg.InterItem it)
    {
        if (!widget)
        {
            return;
        }
        UISprite sprite = GetNewTip(widget);
        EquipUtil.SetEquipNewTip(sprite, it);
    }

    public static void ClearTag(UIWidget widget)
    {
        if (!widget)
        {
            return;
        }
        UISprite tip = GetNewTip(widget);
        tip.gameObject.SetActive(false);
    }

    private static UISprite GetNewTip(UIWidget widget)
    {
        // Only direct children are checked, not deeper descendants.
        foreach (Transform transform in widget.transform)
        {
            if (transform && transform.name.Equals(SPRITE_NEW_TIP_NAME))
            {
                return transform.GetComponent<UISprite>();
            }
        }
        GameObject go = NewGameObject(widget);
        AddUISprite(go, widget);
        return go.GetComponent<UISprite>();
    }

    private static GameObject NewGameObject(UIWidget widget)
    {
        // The new child gets the shared name, unit scale and the widget's layer, so later lookups
        // find it instead of creating another.
        return new GameObject {
            transform = { parent = widget.transform, localScale = Vector3.one },
            layer = widget.gameObject.layer,
            name = SPRITE_NEW_TIP_NAME
        };
    }

    private static void AddUISprite(GameObject obj, UIWidget widget)
    {
      	Debug.LogError("该功能已经屏蔽");
    }

    /// <summary>
    /// Shared by the lookup and the creation, so both must use the same name.
    /// </summary>
    private static string SPRITE_NEW_TIP_NAME = "SpriteNewTip(Clone)";
}

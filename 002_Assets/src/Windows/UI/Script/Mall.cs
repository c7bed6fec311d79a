using System.Collections.Generic;
using UnityEngine;

/// <summary>The shop (商城) panel: the shop page the server sends, and whether the panel is up.</summary>
public class Mall : MonoBehaviour
{
    public static Mall Instance;
    public static Dictionary<object, object> mShop;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public static void MallState(Dictionary<object, object> shop)
    {
        mShop = shop;
    }

    public static bool isShow()
    {
        return Instance != null && Instance.gameObject.activeSelf;
    }

    public void CloseButton_Click()
    {
        mShop = null;
    }
}

/*
 * Holds one equipment item with whether it is worn, its image path and load state, and its shown
 * object.
 */
using UnityEngine;
using InterMsg;

public class SpiritEquip
{
    public bool inBody;

    public InterItem interItem;

    public string imagePath;

    public bool isImageLoaded;

    public GameObject equipItem;

    public string name;

    public SpiritEquip(InterItem item, bool inBody, string imagePath)
    {
        interItem = item;
        this.inBody = inBody;
        this.imagePath = imagePath;
    }
}

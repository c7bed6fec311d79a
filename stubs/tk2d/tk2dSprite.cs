// Stand-in for the 2D Toolkit plug-in (tk2d): sprites keep their collection (a blank one where the art set none),
// sprite and colour; nothing is drawn.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
    public Material[] materials = new Material[0];
    public string[] spriteNames = new string[0];

    public bool IsValidSpriteName(string name) { return System.Array.IndexOf(spriteNames, name) >= 0; }
}

public class tk2dSprite : MonoBehaviour
{
    public tk2dSpriteCollectionData Collection;
    public Color color = Color.white;
    public string spriteName { get; private set; }

    void Awake()
    {
        if (Collection == null)
        {
            Collection = gameObject.AddComponent<tk2dSpriteCollectionData>();
        }
    }

    public void SetSprite(tk2dSpriteCollectionData collection, string name)
    {
        Collection = collection;
        spriteName = name;
    }

    public void SetSprite(string name) { spriteName = name; }
}

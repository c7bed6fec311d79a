/*
 * Sets the sprite from the GameItem collection by name on start and draws it on sorting layer
 * "Layer 2".
 */
using UnityEngine;

public class GemBuffName : MonoBehaviour {
    public string SpriteName;
    public tk2dSprite sp;
    // Use this for initialization
    void Start () {
        sp.SetSprite(DisplayMap.GameItem, SpriteName);
        sp.GetComponent<Renderer>().sortingLayerName = "Layer 2";
	}
}

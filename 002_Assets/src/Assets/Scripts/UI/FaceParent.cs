/*
 * On every enable, each child whose name parses as an integer shows the sprite of that name and
 * gets a 70 by 70 collider; other children are left alone.
 */
using UnityEngine;

public class FaceParent : MonoBehaviour
{
    void OnEnable()
    {
        int id;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            Vector3 size = new Vector3(70, 70);
            if (int.TryParse(child.gameObject.name, out id))
            {
                child.gameObject.GetComponent<UISprite>().spriteName =child.gameObject.name;
                child.gameObject.GetComponent<BoxCollider>().size = size;
            }
        }
    }
}

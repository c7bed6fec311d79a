/*
 * Declares inspector references for a minimap marker prefab and its parent objects, an update
 * timer, a count of 40, a list of markers and a position-plus-sprite record.
 */
using UnityEngine;
using System.Collections.Generic;

public class LittleMapCamera : MonoBehaviour
{
    public GameObject self;

    public GameObject otherPrefab;
    public GameObject otherPool;        //对象池，暂时用不到
    public GameObject showPool;         //显示对象存放地点

    float updatetime = 0f;
    const int InitNumber = 40;
    List<GameObject> otherList = new List<GameObject>();//创建队友斗号队列

    struct OtherStruct
    {
        public Vector3 pos;
        public string spriteName;
    }
}

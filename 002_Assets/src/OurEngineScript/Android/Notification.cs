using UnityEngine;
using CSCommon.ItemSystem;

public class Notification : MonoBehaviour{

}

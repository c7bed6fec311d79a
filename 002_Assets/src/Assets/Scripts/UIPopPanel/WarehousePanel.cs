/*
 * A MonoBehaviour with no fields or behaviour of its own.
 */
using UnityEngine;
using InterMsg;

public class WarehousePanel : MonoBehaviour
{
		
		
}

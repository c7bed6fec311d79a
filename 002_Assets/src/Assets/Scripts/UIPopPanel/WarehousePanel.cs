using UnityEngine;
using AF;
using InterMsg;
using AFDataStruct;

public class WarehousePanel : MonoBehaviour
{
		
		
}

using UnityEngine;

/// <summary>The spirit panel's equipment list: a click selects an equipment (its mark moves onto the item).</summary>
public class Spirit : MonoBehaviour
{
    public GameObject selectedSign;
    public int selectedEquip = -1;

    public void OnEquipItemClick(int equipIdentifier, GameObject item)
    {
        selectedEquip = equipIdentifier;
        selectedSign.transform.position = item.transform.position;
        selectedSign.SetActive(true);
    }
}

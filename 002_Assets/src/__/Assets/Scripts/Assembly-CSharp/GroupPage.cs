/*
 * Holds the grid that one page of Page's layout fills.
 */
using UnityEngine;

public class GroupPage : MonoBehaviour
{
    public GameObject grid;

    public GroupPage()
    {
    }

    public GameObject GetGrid()
    {
        return this.grid;
    }
}

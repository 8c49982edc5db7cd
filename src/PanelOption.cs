/*
 * Activates the panel and shows only the group at index; an index out of range hides every group.
 */
using UnityEngine;

public class PanelOption : MonoBehaviour
{
    public GameObject[] groups;

    public void ShowGroup(int index)
    {
        this.gameObject.SetActive(true);
        for (int i = 0; i < this.groups.Length; i++)
        {
            this.groups[i].SetActive(i == index);
        }
    }
}

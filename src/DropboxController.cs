/*
 * Tags a spawned drop box with its id and destroys it when a destroy event for that id arrives
 * while the box is enabled.
 */
using UnityEngine;

public class DropboxController : MonoBehaviour
{
    public int id;

    private void OnEnable()
    {
        Events.instance.AddListener<EventDropItemDestroy>(DropItemDestroyEventListener);
    }

    private void OnDisable()
    {
        Events.instance.RemoveListener<EventDropItemDestroy>(DropItemDestroyEventListener);
    }

    private void DropItemDestroyEventListener(EventDropItemDestroy arg)
    {
        // Every box receives each destroy event, so only the box with the matching id removes
        // itself.
        if (arg.id == id)
        {
            Destroy(gameObject);
        }
    }

    public void Set(int id)
    {
        this.id = id;
    }
}

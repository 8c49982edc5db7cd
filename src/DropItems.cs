/*
 * Turns item-drop events into scene objects. An overload event sends its items to the player's
 * drop box, placed five units ahead of the player. A drop event spawns the box prefab at the saved
 * position, gives it the box id and settles it on the terrain. Both listeners are active only
 * while this component is enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class DropItems : MonoBehaviour
{
    public Transform Player;
    public GameObject Box;

    private void OnEnable()
    {
        Events.instance.AddListener<EventPlayerDropItem>(OverloadEventListener);
        Events.instance.AddListener<EventDropItem>(DropItemEventListener);
    }

    private void OnDisable()
    {
        Events.instance.RemoveListener<EventPlayerDropItem>(OverloadEventListener);
        Events.instance.RemoveListener<EventDropItem>(DropItemEventListener);
    }

    private void OverloadEventListener(EventPlayerDropItem args)
    {
        DropOverload(args.items);
    }

    private void DropItemEventListener(EventDropItem args)
    {
        SetBox(args.box);
    }

    private void DropOverload(List<SavePlayerItems> items)
    {
        if (items == null)
        {
            return;
        }

        // The spot is five units along the player's facing. For example, a player at the origin
        // facing +Z gives (0, 0, 5).
        Vector3 position = Player.position + (Player.forward * 5f);
        MyPlayer.instance.dropBox.PlayerDropItem(items, position);
    }

    private void SetBox(DropBox box)
    {
        GameObject go = Instantiate(Box, (Vector3)box.position, Box.transform.rotation);
        go.GetComponent<DropboxController>().Set(box.id);
        MEditor.Helper.SetOnTerrain.Set(go.transform, true);
    }
}

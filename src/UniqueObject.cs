using UnityEngine;

/// <summary>
/// A world object with its own id (a creature or a chest): hidden while despawned, shown on its respawn.
/// </summary>
public class UniqueObject : MonoBehaviour
{
    public int typeId;
    public int uniqueId;
    private bool despawned;

    private void Awake()
    {
        Events.instance.AddListener<EventAnimalDespawn>(AnimalDespawnListener);
        Events.instance.AddListener<EventChestDespawn>(ChestDespawnListener);
        Events.instance.AddListener<EventAnimalSpawn>(AnimalSpawnListener);
        Events.instance.AddListener<EventChestSpawn>(ChestSpawnListener);
    }

    private void OnDestroy()
    {
        Events.instance.RemoveListener<EventAnimalDespawn>(AnimalDespawnListener);
        Events.instance.RemoveListener<EventChestDespawn>(ChestDespawnListener);
        Events.instance.RemoveListener<EventAnimalSpawn>(AnimalSpawnListener);
        Events.instance.RemoveListener<EventChestSpawn>(ChestSpawnListener);
    }

    private void AnimalDespawnListener(EventAnimalDespawn arg)  { this.Despawn(arg.id); }
    private void ChestDespawnListener(EventChestDespawn arg)    { this.Despawn(arg.id); }
    private void AnimalSpawnListener(EventAnimalSpawn arg)      { this.Spawn(arg.id); }
    private void ChestSpawnListener(EventChestSpawn arg)        { this.Spawn(arg.id); }

    /// <summary>
    /// Only a shown object hides; one in the pool may still carry the id of one now in a cell.
    /// </summary>
    private void Despawn(int id)
    {
        if (id == this.uniqueId && this.gameObject.activeSelf)
        {
            this.Hide();
            this.despawned = true;
        }
    }

    /// <summary>
    /// The managers raise the spawn event before dropping their despawn record, so it is not asked again here.
    /// </summary>
    private void Spawn(int id)
    {
        if (id == this.uniqueId && this.despawned)
        {
            this.despawned = false;
            this.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Stays hidden, waiting for its spawn event, while a manager still holds it as despawned.
    /// </summary>
    public void Show()
    {
        var player = MyPlayer.instance;
        this.despawned = !player.animalsManager.isNotDespawned(this.uniqueId) || !player.chestManager.isNotDespawned(this.uniqueId);
        this.gameObject.SetActive(!this.despawned);
    }

    /// <summary>
    /// Also ends the wait for a respawn, so an object taken out of the world (back to the pool) stays out.
    /// </summary>
    public void Hide()
    {
        this.despawned = false;
        this.gameObject.SetActive(false);
    }
}

using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tracks opened chests and emptied ones waiting to refill.
/// </summary>
public class ChestManager
{
    private const long DESPAWN_TIMEOUT = 300;                                           // 5мин * 60sec
    private List<ResourceDespawed> despawnObject = new List<ResourceDespawed>();        // пепечень прѐднятых предметов
    private Dictionary<int, ChestInteract> interactObject = new Dictionary<int, ChestInteract>();
    
    /// <summary>
    /// A chest gets its items and money only on first access; later calls return the same object
    /// until it is emptied.
    /// </summary>
    public ChestInteract GetChest(int type, int objectUniqueId)
    {
        if (this.interactObject.ContainsKey(objectUniqueId))
        {
            return this.interactObject[objectUniqueId];
        }
        else if (this.isNotDespawned(objectUniqueId))
        {
            var newChest = new ChestInteract();
            newChest.type = type;
            newChest.objectUniqueId = objectUniqueId;
            newChest.items = ParseObjects.instance.chest.GetItemSave(type);
            newChest.money = ParseObjects.instance.chest.GetMoney(type);
            this.interactObject.Add(objectUniqueId, newChest);
            return newChest;
        }
        return null;
    }

    public bool isNotDespawned(int objectUniqueId)
    {
        return this.despawnObject.Find(r => r.id == objectUniqueId) == null;
    }



    public void CheckDestroy(ChestInteract chest)             //Проверяем, може удалить с обьекта этот обьект
    {
        // Only an empty chest despawns; any item left keeps it present.
        if (chest.items.Count <= 0)                             // Если список предметов этого обьекта равен нулю, удаляем его
        {
            this.EventDespawn(chest.objectUniqueId);
            this.interactObject.Remove(chest.objectUniqueId);
            // Stores the despawn moment, unlike animals, which store the respawn moment;
            // CheckSpawn adds the timeout.
            this.despawnObject.Add(new ResourceDespawed(chest.objectUniqueId, MyPlayer.instance.time));
        }
    }

    private void EventDespawn(int objectUniqueId)            // Передаем событие, для того,чтобы обьект обновил свое состояние
    {
        Events.instance.Raise(new EventChestDespawn(objectUniqueId));
    }

    public void CheckSpawn(long time)
    {
        for (int i = this.despawnObject.Count - 1; i >= 0; i--)     // Проходимся по списку предметов, удаляем все предметы которые пролежали в таком состоянии 5 минут
        {                                                           // После 5 минут, обьект с предметами возвращается в первоначальное состояние
            // Strictly greater: despawned at 1000 respawns at 1301 or later, not 1300.
            long delay = time - this.despawnObject[i].time;
            if (delay > DESPAWN_TIMEOUT)
            {
                this.EventSpawn(this.despawnObject[i].id);
                this.despawnObject.RemoveAt(i);
            }
        }
    }

    private void EventSpawn(int objectUniqueId)
    {
        Events.instance.Raise(new EventChestSpawn(objectUniqueId));
    }



    // сохранение и загрузка
    public List<ResourceDespawed> GetDespawed() { return this.despawnObject; }
    public void SetDespawed(List<ResourceDespawed> despawed) { this.despawnObject = despawed; }


    // Сохранение и загрузка списка предметов в сундуке
    public Dictionary<int, ChestInteract> GetInteractObject() { return this.interactObject; }
	/// <summary>
	/// Replaces the dictionary by reference, as with SetDespawed.
	/// </summary>
	public void SetInteractObject(Dictionary<int, ChestInteract> dict) { this.interactObject = dict; }
}

[System.Serializable]
public class ChestInteract
{
	public int type;
	public int objectUniqueId;
    public bool isOpen;
    public List<SavePlayerItems> items;
    public ChestTemplateMoney money;
}

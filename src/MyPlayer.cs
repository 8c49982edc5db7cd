using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's state; MyGameManager.Awake creates the instance.
/// </summary>
public class MyPlayer
{
    public static MyPlayer instance;

    public PlayerSkills skills = new PlayerSkills();
    public PlayerQuests quests = new PlayerQuests();
    public long time;                                       // game clock, seconds
    public PlayerStats stats = new PlayerStats();
    public Balance balance = new Balance();
    public Bag bag = new Bag();
    public Survival.Users.PlayerItems items = new Survival.Users.PlayerItems();
    public PlayerDropBox dropBox = new PlayerDropBox();
    public PlayerTutorial tutorial = new PlayerTutorial();
    public AnimalsManager animalsManager = new AnimalsManager();
    public ChestManager chestManager = new ChestManager();

    /// <summary>
    /// An item goes in when its cell exists or a free cell is left; the rest is dropped as one box.
    /// </summary>
    public void AddItem(List<ResourceAddItem> list, bool showMessage)
    {
        var overload = new List<SavePlayerItems>();
        foreach (var add in list)
        {
            if (this.items.GetItemCountByTemplateId(add.id) > 0 || this.items.Count < this.bag.size)
            {
                var item = this.items.Add(add.id, add.amount);
                if (showMessage && item != null)
                {
                    WorldEvents.SystemMsg(item.itemInfo.GetNameLocalization() + " +" + add.amount);
                }
            }
            else
            {
                overload.Add(new SavePlayerItems { id = add.id, count = add.amount });
            }
        }
        if (overload.Count > 0)
        {
            Events.instance.Raise(new EventPlayerDropItem(overload));
        }
    }

    /// <summary>
    /// Hits a creature; on the kill its drop and the items stuck in it go to the inventory.
    /// </summary>
    public void Attack(Transform target, int damage, int itemId)
    {
        UniqueObject u = target.GetComponent<UniqueObject>();
        // Only creatures take damage; chests and other unique objects have no creature template.
        if (u == null || ParseObjects.instance.npcs.GetTemplateById(u.typeId) == null)
        {
            return;
        }
        var animal = this.animalsManager.GetAnimal(u.uniqueId, u.typeId);
        if (this.animalsManager.Attack(animal, damage, itemId))
        {
            this.AddItem(this.animalsManager.AddItem(animal.template), true);
            this.AddItem(this.animalsManager.AddItem(animal), true);
            this.animalsManager.Remove(u.uniqueId);
        }
    }

    public bool BuyBag()
    {
        var cost = this.bag.cost;
        if (this.balance.golds < cost)
        {
            return false;
        }
        this.balance.golds -= cost;
        this.bag.AddNewCell();
        return true;
    }
}

public class PlayerSkills
{
    public bool GetSkillActive(SkillsEnum skill)
    {
        return PlayerPrefs.GetInt("Skill" + skill, 0) == 1;
    }

    public void SetSkillActive(SkillsEnum skill, bool value)
    {
        PlayerPrefs.SetInt("Skill" + skill, value ? 1 : 0);
        PlayerPrefs.Save();
    }
}

public class PlayerQuests
{
    public void AddProgress(QuestsType type, int id, int count)
    {
        string key = "Quest" + type + id;
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + count);
        PlayerPrefs.Save();
    }
}

public class PlayerStats
{
    /// <summary>
    /// The base value from the player data, 0 when the data has none.
    /// </summary>
    public float GetStatValue(StatEnum stat)
    {
        var value = ParseObjects.instance.player.stats.Find(s => s.type == stat.ToString());
        return value == null ? 0f : value.value;
    }
}

public class PlayerTutorial
{
    public bool tutorialQuest;
}

public class PlayerDropBox
{
    public List<DropBox> boxes = new List<DropBox>();
    public int nextId;

    public void PlayerDropItem(List<SavePlayerItems> items, Vector3 position)
    {
        var box = new DropBox { id = this.nextId++, position = position, items = items };
        this.boxes.Add(box);
        Events.instance.Raise(new EventDropItem(box));
    }

    /// <summary>
    /// Moves the box's items into the inventory (what does not fit is dropped anew) and removes the box.
    /// </summary>
    public void TakeItems(int id)
    {
        var box = this.boxes.Find(b => b.id == id);
        if (box == null)
        {
            return;
        }
        this.boxes.Remove(box);
        var list = new List<ResourceAddItem>();
        foreach (var item in box.items)
        {
            list.Add(new ResourceAddItem(item.id, item.count));
        }
        MyPlayer.instance.AddItem(list, false);
        Events.instance.Raise(new EventDropItemDestroy(id));
    }
}

/*
 * Holds the game data, parsed by JsonUtility from the Resources text asset named data on first
 * access to instance, and offers lookups over it. NPC templates are found by id and chest
 * templates by type using List.Find, so the first match wins. An unknown key gives null or an
 * empty result. Chest lookups return new objects rather than references to the templates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game data, read once from Resources "data".
/// </summary>
[Serializable]
public class ParseObjects
{
    private static ParseObjects _instance;

    public static ParseObjects instance
    {
        get
        {
            if (_instance == null)
            {
                // The data is parsed once and the result cached, so later calls never read the
                // asset again.
                _instance = JsonUtility.FromJson<ParseObjects>(Resources.Load<TextAsset>("data").text);
            }
            return _instance;
        }
    }

    public NPCTemplates npcs = new NPCTemplates();
    public Survival.Templates.ItemTemplates items = new Survival.Templates.ItemTemplates();
    public ChestTemplates chest = new ChestTemplates();
    public PlayerTemplate player = new PlayerTemplate();
}

[Serializable]
public class NPCTemplates
{
    public List<NPCTemplate> list = new List<NPCTemplate>();

    public NPCTemplate GetTemplateById(int id)
    {
        // Returns null for an unknown id; MyPlayer.Attack uses this to tell creatures apart from
        // other unique objects.
        return this.list.Find(t => t.id == id);
    }
}

[Serializable]
public class NPCTemplate
{
    public int id;
    public string name;
    public NPCStats stats = new NPCStats();
    public NPCProperties properties = new NPCProperties();
    public List<NPCDropItem> drop_item = new List<NPCDropItem>();
}

[Serializable]
public class NPCStats
{
    public int max_hp;
}

[Serializable]
public class NPCProperties
{
    public long respawn_time;
}

[Serializable]
public class NPCDropItem
{
    public int id;
    public int amount;
}

[Serializable]
public class ChestTemplates
{
    public List<ChestTemplate> list = new List<ChestTemplate>();

    /// <summary>
    /// Copies, so emptying a chest never touches the template; an unknown type gives an empty list.
    /// </summary>
    public List<SavePlayerItems> GetItemSave(int type)
    {
        var items = new List<SavePlayerItems>();
        // Example: if two templates have type 3, only the items of the first one are copied.
        var template = this.list.Find(t => t.type == type);
        if (template != null)
        {
            foreach (var item in template.items)
            {
                items.Add(new SavePlayerItems { id = item.id, count = item.count });
            }
        }
        return items;
    }

    public ChestTemplateMoney GetMoney(int type)
    {
        var template = this.list.Find(t => t.type == type);
        // Returns null for an unknown type or a chest without money. Otherwise it returns a copy,
        // so the caller may change golds without touching the template.
        if (template == null || template.money == null)
        {
            return null;
        }
        return new ChestTemplateMoney { golds = template.money.golds };
    }
}

[Serializable]
public class ChestTemplate
{
    public int type;
    public ChestTemplateMoney money = new ChestTemplateMoney();
    public List<SavePlayerItems> items = new List<SavePlayerItems>();
}

[Serializable]
public class ChestTemplateMoney
{
    public float golds;
}

[Serializable]
public class PlayerTemplate
{
    public List<StatValue> stats = new List<StatValue>();
}

[Serializable]
public class StatValue
{
    public string type;                                     // a StatEnum name
    public float value;
}

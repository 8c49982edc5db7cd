/*
 * Serializable item data: a list of templates looked up by id, each with a name, a type, flags,
 * durability and stats. Display text is built from the name. The icon loads under the name itself,
 * and localization keys are the name with a leading '#', plus '_desc' for the description.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Survival.Templates
{
    [Serializable]
    public class ItemTemplates
    {
        public List<ItemTemplate> list = new List<ItemTemplate>();

        public ItemTemplate GetTemplateById(int id)
        {
            // List.Find gives the first template with this id, or null when none matches.
            return this.list.Find(t => t.id == id);
        }
    }

    [Serializable]
    public class ItemTemplate
    {
        public int id;
        public string name;
        public string type;
        public ItemProperties properties = new ItemProperties();
        public List<StatValue> stats = new List<StatValue>();

        public string GetName()
        {
            return this.name;
        }

        public Sprite GetIcon()
        {
            return MyLoad.GetIcon(this.name);
        }

        public string GetNameLocalization()
        {
            return Localization.GetText("#" + this.name);
        }

        public string GetDescriptionLocalization()
        {
            return Localization.GetText("#" + this.name + "_desc");
        }

        public string GetStatsLocalization()
        {
            string text = string.Empty;
            foreach (var stat in this.stats)
            {
                // Each stat gives one line. For example, a stat of type damage and value 5 gives
                // the text for '#damage', then ': 5' and a newline. No stats gives an empty
                // string.
                text += Localization.GetText("#" + stat.type) + ": " + stat.value + "\n";
            }
            return text;
        }

        public string GetDurabilityLocalization()
        {
            return Localization.GetText("#durability") + ": " + this.properties.durability;
        }
    }

    [Serializable]
    public class ItemProperties
    {
        public bool is_for_build;
        public bool is_for_equip;
        public int durability;
    }

    [Serializable]
    public class RecipeTemplate
    {
        public int product_item_id;
    }
}

/*
 * Holds the player's items as one entry per template id with a running count, and raises an event
 * on each change so listeners can update. Add creates the entry from the parsed item templates on
 * first use and raises a count update. Remove lowers the count and, once it reaches zero or below,
 * drops the entry with a delete event.
 */
using System.Collections.Generic;

namespace Survival.Users
{
    /// <summary>
    /// The inventory: one cell per item id.
    /// </summary>
    public class PlayerItems
    {
        public List<PlayerItemsTemplate> list = new List<PlayerItemsTemplate>();

        public int Count
        {
            get { return this.list.Count; }
        }

        /// <summary>
        /// Matches on the template id in itemInfo, so every entry needs its itemInfo set, as Add
        /// does.
        /// </summary>
        private PlayerItemsTemplate Find(int id)
        {
            return this.list.Find(i => i.itemInfo.id == id);
        }

        public List<PlayerItemsTemplate> GetItemsType(string type)
        {
            return this.list.FindAll(i => i.itemInfo.type == type);
        }

        public int GetItemCountByTemplateId(int id)
        {
            var item = this.Find(id);
            // An id with no entry counts as 0.
            return item == null ? 0 : item.itemCount;
        }

        /// <summary>
        /// Adds to the item's cell, making it when missing; null for an id the data does not know.
        /// </summary>
        public PlayerItemsTemplate Add(int id, int count)
        {
            var item = this.Find(id);
            if (item == null)
            {
                var info = ParseObjects.instance.items.GetTemplateById(id);
                if (info == null)
                {
                    return null;
                }
                item = new PlayerItemsTemplate { itemInfo = info };
                this.list.Add(item);
            }
            // The count is added as given, with no sign check; only Remove takes an entry out of
            // the list.
            item.itemCount += count;
            Events.instance.Raise(new EventItemUpdateCount(item));
            return item;
        }

        public void Remove(int id, int count)
        {
            var item = this.Find(id);
            if (item == null)
            {
                // Removing an id the player does not hold does nothing and raises no event.
                return;
            }
            // For example, 3 held minus 5 gives -2, which removes the entry, and the delete event
            // carries it with that count.
            item.itemCount -= count;
            if (item.itemCount <= 0)
            {
                this.list.Remove(item);
                Events.instance.Raise(new EventItemDelete(item));
            }
            else
            {
                Events.instance.Raise(new EventItemUpdateCount(item));
            }
        }
    }
}

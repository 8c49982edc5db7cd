/*
 * Lays out the player's bag as a grid of cells cloned from a template, one per bag slot, and fills
 * the first cells, in list order, with each item's icon and count. Cells are only added, never
 * destroyed, so the grid keeps its largest size if the bag later shrinks, and items past the last
 * cell are not shown.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Survival.Interface.Game.Inventory
{
    public class PanelInventory : MonoBehaviour
    {
        public SlotTemplate template;
        public RectTransform content;
        private List<SlotTemplate> cells = new List<SlotTemplate>();

        public void ShowItems()
        {
            var player = MyPlayer.instance;
            while (this.cells.Count < player.bag.size)
            {
                SlotTemplate cell = Instantiate(this.template);
                cell.gameObject.name = "Item_" + this.cells.Count;
                cell.transform.SetParent(this.content);
                cell.gameObject.SetActive(true);
                this.cells.Add(cell);
            }

            for (int i = 0; i < this.cells.Count; i++)
            {
                // Every cell is cleared first, so a cell whose item is gone since the last call
                // ends up empty.
                this.cells[i].HideIcon();
                if (i < player.items.list.Count)
                {
                    var item = player.items.list[i];
                    this.cells[i].SetSprite(item.itemInfo.GetIcon());
                    this.cells[i].SetCount(item.itemCount);
                }
            }
        }
    }
}

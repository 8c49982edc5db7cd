/*
 * Fills a recipe entry with the product item's name, stats or description, and icon, and shows how
 * many of that item the player holds. Show(RecipeTemplate) looks up the product template and
 * passes it to Show(ItemTemplate). That method keeps the template for ShowInfo and ends with
 * UpdateCount. ShowInfo and HideInfo forward to the shared detail panel.
 */
using Survival.Templates;
using Survival.Users;
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Game.Craft
{
    public class PanelCraftRecipeInfo : MonoBehaviour
    {
        public PanelCraftInfo craftInfo;
        public Text textName;
        public Text textInfo;
        public Image imgIcon;
        public Image imgCount;
        public Text textCount;
        /// <summary>
        /// Template id read by UpdateCount; only Show(RecipeTemplate) sets it.
        /// </summary>
        int item_id;
        ItemTemplate selectItem;

        public void Show( RecipeTemplate recipe )
        {
            item_id = recipe.product_item_id;
            var item = ParseObjects.instance.items.GetTemplateById(item_id);
            this.Show(item);
        }
        public void Show(ItemTemplate item)
        {
            // A null item leaves the previous texts, icon and selection as they were.
            if (item == null) return;
            this.selectItem = item;

            textName.text = item.GetNameLocalization();
            // Equippable items show stats followed by durability; others show their description.
            if (item.properties.is_for_equip)
            {
                textInfo.text = item.GetStatsLocalization() + item.GetDurabilityLocalization();
            }
            else
            {
                textInfo.text = item.GetDescriptionLocalization();
            }
            imgIcon.sprite = item.GetIcon();
            UpdateCount();
        }
        public void UpdateCount()
        {
            var count = MyPlayer.instance.items.GetItemCountByTemplateId(this.item_id);
            // A count of zero hides the badge rather than showing 0.
            if (count > 0)
            {
                imgCount.gameObject.SetActive(true);
                textCount.text = count.ToString();
            }
            else
            {
                imgCount.gameObject.SetActive(false);
            }
        }
        public void ShowInfo()
        {
            craftInfo.Show(selectItem);
        }

        public void HideInfo()
        {
            craftInfo.Hide();
        }
        
	}
}

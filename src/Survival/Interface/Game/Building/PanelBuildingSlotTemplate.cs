/*
 * Fills one building slot from an item: it stores the item name, sets the icon and count, makes
 * the slot interactable and shows it. A click hands the stored name to the panel's build
 * selection.
 */
namespace Survival.Interface.Game.Building
{
    public class PanelBuildingSlotTemplate : SlotTemplate
    {
        public PanelBuilding panelBuilding;
        private string itemTemplateName = string.Empty;

        public void SetTemplate(PlayerItemsTemplate itemTemplate)
        {
            // A null item or null item info leaves the slot unchanged.
            if (itemTemplate == null || itemTemplate.itemInfo == null)
            {
                return;
            }

            itemTemplateName = itemTemplate.itemInfo.GetName();
            SetSprite(itemTemplate.itemInfo.GetIcon());
            SetCount(itemTemplate.itemCount);
            SetBtnInteractable(true);
            SetToogleInteractable(true);
            Show();
        }

        public void BtnClick()
        {
            panelBuilding.SetBuildType(itemTemplateName);
        }
    }
}

/*
 * Shop item kinds, whose numbers 0 and 1 index PanelShop's toggles.
 */
namespace Survival.Managers
{
    public enum ShopItemType
    {
        GOLD,
        GEMS
    }
}

/*
 * Offers extra bag space for gold, showing the price and the player's gold. The buy button is
 * enabled only when gold covers the cost. A successful BuyBag refreshes the inventory and closes
 * the offer, while AddCoin opens the shop's gold section.
 */
using Survival.Interface.Game.Shop;
using Survival.Managers;
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Game.Inventory
{
    public class PanelInventortBuyCell : MonoBehaviour
    {
        public PanelInventory panelInventory;
        public PanelOption panelOption;
        public PanelShop panelShop;
        public GameObject btnAddCoin;
        public Button buyBtn;
        public Text textCost;
        public Text textCoin;

        public void Show()
        {
            btnAddCoin.SetActive(true);
            gameObject.SetActive(true);
            // Checked once per Show, so the button does not track later balance changes.
            buyBtn.interactable = (MyPlayer.instance.balance.golds >= MyPlayer.instance.bag.cost);

            textCost.text = MyPlayer.instance.bag.cost.ToString();
            textCoin.text = MyPlayer.instance.balance.golds.ToString();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void BtnBuy()
        {
            bool buy = MyPlayer.instance.BuyBag();
            // On a false result the panel stays open.
            if (buy)
            {
                panelInventory.ShowItems();
                this.Hide();
            }
        }
        public void AddCoin()
        {
            panelOption.ShowGroup(4);
            panelShop.SetSelectType(ShopItemType.GOLD);
            this.Hide();
        }
    }
}

/*
 * Keeps the chosen shop tab and turns on just the toggle whose index equals the type's number and
 * turns all others off, so GOLD lights the first toggle and GEMS the second.
 */
using Survival.Managers;
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Game.Shop
{
    /// <summary>
    /// Shop tabs; toggles are ordered like ShopItemType.
    /// </summary>
    public class PanelShop : MonoBehaviour
    {
        public ShopItemType selectType;
        public Toggle[] toggles;

        public void SetSelectType(ShopItemType type)
        {
            this.selectType = type;
            for (int i = 0; i < this.toggles.Length; i++)
            {
                this.toggles[i].isOn = (i == (int)type);
            }
        }
    }
}

/*
 * Fills a panel with an item template's localized name and description and shows it, while Hide
 * deactivates it. A null item changes nothing, so the panel stays shown or hidden as it was.
 */
using Survival.Templates;
using UnityEngine;
using UnityEngine.UI;

namespace Survival.Interface.Game.Craft
{
    public class PanelCraftInfo : MonoBehaviour
    {
        public Text textName;
        public Text textInfo;

        public void Show(ItemTemplate item)
        {
            if (item == null)
            {
                return;
            }
            this.textName.text = item.GetNameLocalization();
            this.textInfo.text = item.GetDescriptionLocalization();
            this.gameObject.SetActive(true);
        }

        public void Hide()
        {
            this.gameObject.SetActive(false);
        }
    }
}

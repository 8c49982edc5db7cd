using UnityEngine;

public class PanelOfferBuy : MonoBehaviour
{
    public const string OFFER_ITEM_NAME = "no_ads_offer";
    private bool shown;

    /// <summary>
    /// Shows the offer the first time only, and not once it is bought.
    /// </summary>
    public void FirstShow()
    {
        if (this.shown || MyIAP.GetInappStatus(OFFER_ITEM_NAME))
        {
            return;
        }
        this.shown = true;
        this.Show();
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void BtnBuy()
    {
        MyIAP.BuyProduct(OFFER_ITEM_NAME);
        if (MyIAP.GetInappStatus(OFFER_ITEM_NAME))
        {
            this.Hide();
        }
    }
}

/*
 * Queries the billing layer about in-app products and buys them; a completed purchase raises
 * EventBuyItem.
 */
using UnityEngine.Purchasing;

public static class MyIAP
{
    public static bool GetInappStatus(string name)
    {
        return Billing.IsBought(name);
    }

    public static void BuyProduct(string name)
    {
        Billing.Purchase(name, completed =>
        {
            if (completed)
            {
                Events.instance.Raise(new EventBuyItem());
            }
        });
    }
}

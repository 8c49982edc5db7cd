/*
 * Runs a repeating ad countdown until no-ads is owned. TimerEnd schedules TimerStart after 300 s.
 * TimerStart counts down from 9 through TimerWait once per second, then shows an ad and calls
 * TimerEnd again.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoAdsOffer : MonoBehaviour
{
	public Animator anim;
	public Text textTimer;
	private const float TIMER = 300f;	// 5min
	private const float TIMER_MAX = 9f;

	private float time;

	private void Awake () 
	{
		Events.instance.AddListener<EventBuyItem>(BuyItemListener);
		// The first countdown starts only after the full TIMER delay.
		this.TimerEnd();
	}
    private void OnDestroy()
	{
		Events.instance.RemoveListener<EventBuyItem>(BuyItemListener);
	}

	private void BuyItemListener(EventBuyItem arg)
	{
		if (MyIAP.GetInappStatus(PanelOfferBuy.OFFER_ITEM_NAME) == true)
		{
			// Cancels every pending Invoke on this component, which stops the cycle in whichever
			// phase it is in.
			this.CancelInvoke();

			this.anim.gameObject.SetActive(false);
			this.textTimer.gameObject.SetActive(false);
		}
	}

	private void TimerStart()
	{
		this.anim.Play("Resize");
		this.textTimer.gameObject.SetActive(true);
		this.time = TIMER_MAX;
		this.UpdateTextTimer();
		this.Invoke("TimerWait", 1f);
	}
	private void TimerWait()
	{
		this.time -= 1;
		this.UpdateTextTimer();
		if (this.time <= 0f)
		{
			MyAppodeal.showInterstitialOrSkippableVideo("No Ads Offer");
			this.TimerEnd();
		}
		else
		{
			this.Invoke("TimerWait", 1f);
		}
	}

	private void TimerEnd()
	{
		// The cycle runs only while both the no-ads flag and the purchase status are false.
		// Otherwise the offer UI is hidden and nothing is rescheduled.
		if(MyPlayer.instance.balance.noAds == false && MyIAP.GetInappStatus(PanelOfferBuy.OFFER_ITEM_NAME) == false)
		{
			this.Invoke("TimerStart", TIMER);

			this.textTimer.gameObject.SetActive(false);
			this.anim.Play("Idle");
		}
		else
		{
			this.anim.gameObject.SetActive(false);
			this.textTimer.gameObject.SetActive(false);
		}

	}
	private void UpdateTextTimer()
	{
		this.textTimer.text = string.Format(Localization.GetText("#AdStartedIn") + " {0}", time);
	}

}

/*
 * Runs a rewarded-video gift. The yes button or GetGift tries to show a video. On success it
 * grants three fixed items, hides the gift button and schedules Reset after 300 seconds to show
 * the button again. On failure it raises a video-not-loaded event. Hiding the panel also calls the
 * offer panel's FirstShow.
 */
using System.Collections.Generic;
using UnityEngine;

public class GiftManager : MonoBehaviour
{
    private const float TIME_MAX = 300f;
    public GameObject btn;
    public GameObject panel;
    public PanelOfferBuy offer;

    private Animator btnAnimator;
    private bool animate = true;

    // Use this for initialization
    private void Start()
    {
        btnAnimator = btn.GetComponent<Animator>();
    }

    public void PanelShow()
    {
        panel.SetActive(true);
    }

    public void PanelHide()
    {
        panel.SetActive(false);
        offer.FirstShow();
    }

    public void PanelBtnYesClick()
    {
        // When no video could be shown, the panel stays open so the player can try again.
        if (ShowRewardedVideo())
        {
            PanelHide();
        }
    }

    public void PanelBtnNoClick()
    {
        PanelHide();
    }

    public void GetGift()
    {
        ShowRewardedVideo();
    }

    public bool ShowRewardedVideo()
    {
        bool res = MyAppodeal.showRewardedVideo(0, "Get start weapon");
        if (res)
        {
            List<ResourceAddItem> reward = new List<ResourceAddItem>();
            reward.Add(new ResourceAddItem(1000012, 1));
            reward.Add(new ResourceAddItem(1001000, 1));
            reward.Add(new ResourceAddItem(1002000, 1));

            MyPlayer.instance.AddItem(reward, false);
            btn.SetActive(false);
            Invoke("Reset", TIME_MAX);
        }
        else
        {
            WorldEvents.VideoNotLoad();
        }

        return res;
    }

    public void Reset()
    {
        // CancelInvoke clears every pending Invoke on this component, so calling Reset by hand
        // doesn't leave the scheduled one queued.
        CancelInvoke();
        btn.SetActive(true);
    }
}

/*
 * Drives the inventory, shop, building, craft, gift and no-ads panels, plus localization and
 * market settings, with English selected. The constructor calls GetText once, saves the current
 * language and switches to EN, and Dispose restores that language. Helpers build bare UI: Off
 * makes inactive objects, Rect makes a RectTransform grid, T adds a Text child, and Slot makes a
 * slot with icon and count images. Each test wires its fields before Host.RunFrame and then
 * asserts on activeSelf, texts and balance values.
 */
using System;
using System.Globalization;
using System.Linq;
using Survival.Interface;
using Survival.Interface.Game.Building;
using Survival.Interface.Game.Craft;
using Survival.Interface.Game.Inventory;
using Survival.Interface.Game.Shop;
using Survival.Templates;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static Localization;
using static MarketSettings;

/// <summary>Inventory, building, craft, gift, no-ads offer, localization and market settings, in English.</summary>
public class EconomyTests : SceneTest, IDisposable
{
    readonly string was;

    public EconomyTests() { GetText(null); was = lang; SetLang("EN"); }
    /// <summary>
    /// xUnit reaches this explicit implementation through IDisposable; the unqualified Dispose()
    /// inside it resolves to SceneTest's public Dispose, not to itself, so listeners are removed
    /// and the host is reset after the language is restored.
    /// </summary>
    void IDisposable.Dispose() { SetLang(was); Dispose(); }

    static GameObject Off(string name) { var go = new GameObject(name); go.SetActive(false); return go; }
    /// <summary>
    /// The GameObject is created with typeof(RectTransform), so its transform is a RectTransform
    /// and the cast succeeds.
    /// </summary>
    static RectTransform Rect() => (RectTransform)new GameObject("Grid", typeof(RectTransform)).transform;
    static Text T(Component p) => Add<Text>("Text", p);
    static bool On(Component c) => c.gameObject.activeSelf;

    /// <summary>
    /// Callers add any further slot parts, such as the durability bar, themselves.
    /// </summary>
    static S Slot<S>(GameObject go) where S : SlotTemplate
    {
        var s = go.AddComponent<S>();
        (s.imgIcon, s.imgCount) = (Add<Image>("Icon", s), Add<Image>("Count", s));
        s.textCount = T(s.imgCount);
        return s;
    }

    [Fact]
    public void BuyCellSpendsGoldAndAddCoinOpensTheGoldTab()
    {
        var buy = Add<PanelInventortBuyCell>("Buy");
        (buy.btnAddCoin, buy.buyBtn, buy.textCost, buy.textCoin) = (Off("AddCoin"), Add<Button>("Buy", buy), T(buy), T(buy));
        var grid = buy.panelInventory = Add<PanelInventory>("Grid");
        (grid.content, grid.template) = (Rect(), Off("Cell").AddComponent<SlotTemplate>());
        var option = buy.panelOption = Add<PanelOption>("Option");
        option.groups = Enumerable.Range(0, 5).Select(i => new GameObject("Group")).ToArray();
        // The shop hangs under the fifth option group, so opening it can be seen in that group's
        // activeSelf.
        var shop = buy.panelShop = Add<PanelShop>("Shop", option.groups[4].transform);
        shop.toggles = new[] { Add<Toggle>("Gold", shop), Add<Toggle>("Gems", shop) };
        // The gems tab starts selected, so AddCoin can be seen switching to the gold tab.
        shop.toggles[1].isOn = true;
        Host.RunFrame();
        var player = MyPlayer.instance;
        player.balance.golds = 50;

        buy.Show();
        // Cost and coins both read 50, so buying is allowed; the add-coin button is expected to be
        // visible anyway.
        Assert.Equal((true, true, "50", "50"), (buy.buyBtn.interactable, buy.btnAddCoin.activeSelf, buy.textCost.text, buy.textCoin.text));
        // The purchase spends all 50 golds, grows the bag to 26, rebuilds the grid with 26 cells
        // and closes the panel.
        buy.BtnBuy();
        Assert.Equal((0f, 26, 26, false), (player.balance.golds, player.bag.size, grid.content.childCount, On(buy)));

        // The next cell costs 100, so 99 golds leaves the buy button off, and BtnBuy changes
        // neither golds, bag nor grid and keeps the panel open.
        player.balance.golds = 99;
        buy.Show();
        Assert.Equal((false, "100"), (buy.buyBtn.interactable, buy.textCost.text));
        buy.BtnBuy();
        Assert.Equal((99f, 26, 26, true), (player.balance.golds, player.bag.size, grid.content.childCount, On(buy)));

        // AddCoin shows the option panel with only its fifth group active, moves the shop to the
        // gold tab and closes the buy panel.
        buy.AddCoin();
        Assert.Equal(new[] { false, false, false, false, true }, option.groups.Select(g => g.activeSelf));
        Assert.True(On(option) && shop.toggles[0].isOn && !shop.toggles[1].isOn && !On(buy));
    }

    [Fact]
    public void BuildingPanelListsATabsItemsAndASlotPicksTheBuildType()
    {
        // The panel starts inactive; activating it later is what makes it list the selected tab.
        var panel = Off("Building").AddComponent<PanelBuilding>();
        (panel.buildScript, panel.joystick) = (Add<BuildScript>("Build"), Add<JoystickController>("Joy"));
        panel.joystick.actionBtn = Off("Action");
        panel.toggleGroup = Enumerable.Range(0, 4).Select(i => Add<Toggle>("Tab", panel)).ToArray();
        panel.toggleGroup[0].isOn = true;
        var content = panel.panelContentRectTransform = Rect();
        var slot = Slot<PanelBuildingSlotTemplate>(new GameObject("Slot", typeof(RectTransform)));
        slot.panelBuilding = panel;
        panel.panelTemplateRectTransform = (RectTransform)slot.transform;
        Host.RunFrame();
        var items = MyPlayer.instance.items;
        // Three of each of four items; the asserts below show which of them each tab lists.
        foreach (int id in new[] { 1005000, 1002000, 1005001, 1006000 }) items.Add(id, 3);
        PanelBuildingSlotTemplate[] Shown() => content.GetComponentsInChildren<PanelBuildingSlotTemplate>();

        panel.gameObject.SetActive(true);
        Assert.Equal(new[] { "WoodWall", "WoodFloor" }, Shown().Select(s => s.imgIcon.sprite.name));
        // Clicking a slot sets the build script's build type to that slot's item, here the second
        // one shown.
        Shown()[1].BtnClick();
        Assert.Equal("WoodFloor", panel.buildScript.buildType);

        panel.gameObject.SetActive(false);
        // Show, called while the panel is inactive, selects the tab that holds the given item,
        // sets StoneWall as the build type and shows the joystick's action button.
        panel.Show(items.list[3]);
        Assert.Equal(new[] { false, true, false, false }, panel.toggleGroup.Select(t => t.isOn));
        Assert.True(panel.buildScript.buildType == "StoneWall" && panel.joystick.actionBtn.activeSelf);
        // Once reactivated, the tab lists only StoneWall, and its count follows the inventory: 3 +
        // 2 shows "5", and removing all 5 removes the slot.
        panel.gameObject.SetActive(true);
        Assert.Equal("StoneWall", Assert.Single(Shown()).imgIcon.sprite.name);
        items.Add(1006000, 2);
        Assert.Equal("5", Shown()[0].textCount.text);
        items.Remove(1006000, 5);
        Assert.Empty(Shown());
    }

    [Fact]
    public void SlotShowsCountOrDurabilityAndHideIconResetsAll()
    {
        var slot = Slot<SlotTemplate>(new GameObject("Slot"));
        slot.sliderDurability = Add<Slider>("Bar", slot);
        (slot.sliderDurabilityFill, slot.IsEqiped) = (Add<Image>("Fill", slot.sliderDurability), new GameObject("Eq"));
        // The icon starts hidden; after SetSprite and SetDurability it is expected to be shown.
        slot.imgIcon.gameObject.SetActive(false);
        Host.RunFrame();

        slot.SetSprite(MyLoad.GetIcon("Axe"));
        // 30 / 120 gives a slider value of 0.25. The expected fill for that fraction is (0.75,
        // 0.25, 0), and durability mode hides the count image.
        slot.SetDurability(30, 120);
        Assert.True(On(slot.imgIcon) && On(slot.sliderDurability) && !On(slot.imgCount));
        Assert.Equal((0.25f, new Color(0.75f, 0.25f, 0)), (slot.sliderDurability.value, slot.sliderDurabilityFill.color));
        // Count mode is the reverse: the count image shows "4" and the durability bar is hidden.
        slot.SetCount(4);
        Assert.True(On(slot.imgCount) && !On(slot.sliderDurability) && slot.textCount.text == "4");
        slot.SetIsEqiped(true);
        // HideIcon also clears the equipped marker that was set just before it.
        slot.HideIcon();
        Assert.False(On(slot.imgIcon) || On(slot.imgCount) || On(slot.sliderDurability) || slot.IsEqiped.activeSelf);
    }

    [Fact]
    public void RecipeInfoShowsTheProductAndItsOwnedCount()
    {
        var info = Add<PanelCraftRecipeInfo>("Recipe");
        (info.textName, info.textInfo, info.imgIcon, info.imgCount) = (T(info), T(info), Add<Image>("Icon", info), Add<Image>("Count", info));
        info.textCount = T(info.imgCount);
        // The detail panel starts inactive; ShowInfo and HideInfo switch it.
        var craft = info.craftInfo = Off("CraftInfo").AddComponent<PanelCraftInfo>();
        (craft.textName, craft.textInfo) = (T(craft), T(craft));
        Host.RunFrame();
        // Two of the product are owned, so the count image should show "2".
        MyPlayer.instance.items.Add(1000012, 2);

        // Show takes the name, the newline-joined stat lines and the icon from the product item id
        // alone.
        info.Show(new RecipeTemplate { product_item_id = 1000012 });
        Assert.Equal(("Spear", "Attack: 15\nDurability: 100", "Spear"), (info.textName.text, info.textInfo.text, info.imgIcon.sprite.name));
        Assert.True(On(info.imgCount) && info.textCount.text == "2");
        info.ShowInfo();
        Assert.Equal((true, "Spear", "A long spear for hunting."), (On(craft), craft.textName.text, craft.textInfo.text));
        info.HideInfo();
        Assert.False(On(craft));

        // With none of the product owned, the count image is hidden.
        info.Show(new RecipeTemplate { product_item_id = 1002000 });
        Assert.Equal(("Bread", "Fills you up.", false), (info.textName.text, info.textInfo.text, On(info.imgCount)));
    }

    /// <summary>
    /// Each gift test starts from an open gift panel with EventVideoNotLoad being recorded and the
    /// offer panel inactive.
    /// </summary>
    GiftManager Gift()
    {
        Listen<EventVideoNotLoad>();
        var gift = Add<GiftManager>("Gift");
        (gift.btn, gift.panel, gift.offer) = (new GameObject("Btn"), Off("Panel"), Off("Offer").AddComponent<PanelOfferBuy>());
        Host.RunFrame();
        gift.PanelShow();
        return gift;
    }

    [Fact]
    public void GiftVideoGivesStarterItemsAndHidesTheButton300s()
    {
        var gift = Gift();
        // With an ad available, yes adds three starter items in this order, hides the button and
        // the panel, and shows the offer.
        gift.PanelBtnYesClick();
        Assert.Equal(new[] { 1000012, 1001000, 1002000 }, MyPlayer.instance.items.list.Select(i => i.itemInfo.id));
        Assert.True(!gift.btn.activeSelf && !gift.panel.activeSelf && On(gift.offer));
        // With 1 s steps the button stays hidden through 299 s and returns at 300 s, and no
        // EventVideoNotLoad is raised.
        Host.RunSeconds(299, 1);
        Assert.False(gift.btn.activeSelf);
        Host.RunSeconds(1, 1);
        Assert.True(gift.btn.activeSelf && raised.Count == 0);
    }

    [Fact]
    public void GiftWithoutAnAdGivesNothingAndTheOfferShowsOnce()
    {
        var gift = Gift();
        // With no ad loaded, yes raises one EventVideoNotLoad, gives nothing and leaves the button
        // and panel up.
        AppodealAds.Unity.Api.Appodeal.adsLoaded = false;
        gift.PanelBtnYesClick();
        Assert.Single(raised);
        Assert.True(MyPlayer.instance.items.Count == 0 && gift.btn.activeSelf && gift.panel.activeSelf);
        // No closes the panel and shows the offer.
        gift.PanelBtnNoClick();
        Assert.True(On(gift.offer) && !gift.panel.activeSelf);
        // Once the offer has been shown and hidden, PanelHide does not bring it back.
        gift.offer.Hide();
        gift.PanelHide();
        Assert.False(On(gift.offer));
    }

    static NoAdsOffer Offer()
    {
        var offer = Add<NoAdsOffer>("NoAds");
        (offer.anim, offer.textTimer) = (Add<Animator>("Anim", offer), T(offer));
        Host.RunFrame();
        return offer;
    }

    [Fact]
    public void NoAdsOfferCountsDownShowsAnAdAndStopsWhenBought()
    {
        var offer = Offer();
        var balance = MyPlayer.instance.balance;
        // The timer text stays hidden for 299 s and appears at 300 s with the Resize animation and
        // a countdown starting at 9.
        Host.RunSeconds(299, 1);
        Assert.False(On(offer.textTimer));
        Host.RunSeconds(1, 1);
        Assert.Equal((true, true, "Ad starts in 9"), (On(offer.textTimer), offer.anim.GetCurrentAnimatorStateInfo(0).IsName("Resize"), offer.textTimer.text));
        // Eight more seconds bring the count to 1 with golds still 0; the next second plays the
        // ad, which pays 10 golds, and hides the timer.
        Host.RunSeconds(8, 1);
        Assert.Equal(("Ad starts in 1", 0f), (offer.textTimer.text, balance.golds));
        Host.RunSeconds(1, 1);
        Assert.Equal((10f, false), (balance.golds, On(offer.textTimer)));
        // Another 300 s brings the timer back, so the cycle repeats.
        Host.RunSeconds(300, 1);
        Assert.True(On(offer.textTimer));

        var buy = Add<PanelOfferBuy>("OfferBuy");
        // The purchase is recorded with Billing before BtnBuy. BtnBuy then closes the buy panel
        // and hides the offer's animator and timer, and golds stay at 10 through another 320 s.
        Billing.MarkBought(PanelOfferBuy.OFFER_ITEM_NAME);
        buy.BtnBuy();
        Assert.False(On(buy) || On(offer.anim) || On(offer.textTimer));
        Host.RunSeconds(320, 1);
        Assert.Equal(10f, balance.golds);
    }

    [Fact]
    public void NoAdsOfferHidesAtOnceWithNoAdsOwned()
    {
        // Setting noAds on a separate Balance before the offer exists is enough, because the flag
        // is stored; the offer hides on its first frame.
        new Balance().noAds = true;
        var offer = Offer();
        Assert.False(On(offer.anim) || On(offer.textTimer));
    }

    [Fact]
    public void DeviceLanguageGivesItsCodeAndLabelsFollowASwitch()
    {
        var culture = CultureInfo.CurrentUICulture;
        // Each call switches the UI culture and reads the game's code. Both Chinese cultures give
        // ZH, and Swahili falls back to EN. The finally block restores the culture because it is
        // process-wide.
        string Code(string c) { CultureInfo.CurrentUICulture = new CultureInfo(c); return LanguageHelper.Get2LetterISOCodeFromSystemLanguage(); }
        try { Assert.Equal(("RU", "EN", "ZH", "ZH"), (Code("ru-RU"), Code("sw-KE"), Code("zh-CN"), Code("zh-TW"))); }
        finally { CultureInfo.CurrentUICulture = culture; }
        // A label whose text begins with # is treated as a key. The first frame replaces it with
        // the localized string, and each SetLang applies the new language again.
        var label = Add<LocalizationStaticText>("Label").gameObject.AddComponent<Text>();
        label.text = "#Wolf";
        Host.RunFrame();
        Assert.Equal("Wolf", label.text);
        SetLang("RU");
        Assert.Equal("Волк", label.text);
        // An unknown code falls back to EN, and an unknown key is returned unchanged.
        SetLang("XX");
        Assert.Equal(("EN", "Wolf", "#Nope"), (lang, label.text, GetText("#Nope")));
    }

    [Fact]
    public void MarketUrlsFollowTheServerAndStoresGetPrefixes()
    {
        // ServerURL is static, so it is restored in finally; each URL is expected to be ServerURL
        // plus a fixed folder.
        string server = ServerURL;
        ServerURL = "local/";
        try { Assert.Equal(("local/config/", "local/banners/", "local/otherApp/", "local/icon/"), (Config, Banners, OtherApp, Icon)); }
        finally { ServerURL = server; }
        // GetMarketPrefix, taken over every MarketName in declaration order, must match
        // MarketPrefixs element by element.
        Assert.Equal(MarketPrefixs, Enum.GetValues<MarketName>().Select(GetMarketPrefix));
    }
}

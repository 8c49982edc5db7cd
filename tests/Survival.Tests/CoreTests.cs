/*
 * Exercises the altar, the chest manager and the balance in full scene runs. Each test wires
 * components before its first Host.RunFrame and then drives them with direct calls and
 * Host.RunSeconds. Host.Reset followed by a new MyGameManager acts as a restart, so whatever
 * survives it was stored in PlayerPrefs, which SceneTest clears only when each test starts. Events
 * are collected through Listen into the inherited raised list.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The altar, the chests and the balance.</summary>
public class CoreTests : SceneTest
{
    /// <summary>
    /// Builds an altar with a child spiral effect and a child trigger collider, plus a second,
    /// non-trigger collider on the altar's own object; activation is expected to turn the trigger
    /// off and leave this solid collider on.
    /// </summary>
    static (AltarController altar, BoxCollider trigger, BoxCollider solid) Altar(SkillsEnum skill)
    {
        var altar = Add<AltarController>("Altar");
        altar.skill = skill;
        altar.spiral = Add<ParticleSystem>("Spiral", altar);
        var trigger = Add<BoxCollider>("Trigger", altar);
        trigger.isTrigger = true;
        return (altar, trigger, altar.gameObject.AddComponent<BoxCollider>());
    }

    [Fact]
    public void AltarUnlocksItsSkillOnceAndStaysOffAfterARestart()
    {
        Listen<EventNewSkill>();
        var (altar, trigger, solid) = Altar(SkillsEnum.Hunting);
        // The first frame runs the altar's start-up, which leaves the spiral playing while the
        // skill is still locked.
        Host.RunFrame();
        Assert.True(altar.spiral.isPlaying);

        // Activation grants the skill, raises exactly one EventNewSkill, and switches off the
        // trigger, the altar component and the spiral.
        altar.ActivateButton();
        Assert.True(MyPlayer.instance.skills.GetSkillActive(SkillsEnum.Hunting));
        Assert.Equal(SkillsEnum.Hunting, Assert.IsType<EventNewSkill>(Assert.Single(raised)).skill);
        Assert.False(trigger.enabled || altar.enabled || altar.spiral.isPlaying);
        Assert.True(solid.enabled);

        // Restart: the Hunting altar must come back already used, so its unlocked skill has to be
        // read from storage.
        Host.Reset();
        Add<MyGameManager>("GameManager");
        (altar, trigger, _) = Altar(SkillsEnum.Hunting);
        var openMap = Altar(SkillsEnum.OpenMap);
        Host.RunFrame();
        Assert.False(trigger.enabled || altar.enabled);
        // This OpenMap activation is not expected to outlast the next restart: afterwards its
        // altar and trigger are enabled again, unlike the Hunting altar.
        openMap.altar.ActivateButton();
        Host.Reset();
        Add<MyGameManager>("GameManager");
        openMap = Altar(SkillsEnum.OpenMap);
        Host.RunFrame();
        Assert.True(openMap.trigger.enabled && openMap.altar.enabled);
    }

    [Fact]
    public void ChestFillsOnFirstOpenDespawnsWhenEmptyAndRefillsAfterFiveMinutes()
    {
        // A scene object with unique id 500 that the chest manager pairs with a chest; GetChest
        // takes 101 and this id.
        var view = Add<UniqueObject>("Chest");
        view.uniqueId = 500;
        Host.RunFrame();
        ChestManager chests = MyPlayer.instance.chestManager;
        // The first lookup creates the chest with the same item ids ParseObjects gives for 101,
        // and a second lookup returns the same instance.
        ChestInteract chest = chests.GetChest(101, 500);
        Assert.Equal(ParseObjects.instance.chest.GetItemSave(101).Select(i => i.id), chest.items.Select(i => i.id));
        Assert.Same(chest, chests.GetChest(101, 500));

        // A chest that still holds items survives CheckDestroy; only an empty one hides its scene
        // object and is dropped from the manager.
        chest.items.RemoveAt(0);
        chests.CheckDestroy(chest);
        Assert.True(view.gameObject.activeSelf);
        chest.items.Clear();
        chests.CheckDestroy(chest);
        Assert.False(view.gameObject.activeSelf);
        Assert.Null(chests.GetChest(101, 500));

        // With 1 s steps, the object is still hidden after 300 s and active again after 302 s,
        // with the chest refilled.
        Host.RunSeconds(300, 1f);
        Assert.False(view.gameObject.activeSelf);
        Host.RunSeconds(2, 1f);
        Assert.True(view.gameObject.activeSelf);
        Assert.NotEmpty(chests.GetChest(101, 500).items);
    }

    [Fact]
    public void BalanceKeepsGoldsGemsAndNoAdsAcrossRestartsAndAnnouncesGoldChanges()
    {
        Listen<EventUpdateBalance>();
        Host.RunFrame();
        var balance = MyPlayer.instance.balance;
        // The expected differences are old minus new with golds starting at 0: 0 to 120 gives
        // -120, and 120 to 100 gives 20. Gems and noAds raise no EventUpdateBalance.
        balance.golds = 120;
        balance.golds -= 20;
        balance.gems = 7;
        balance.noAds = true;
        Assert.Equal(new[] { -120, 20 }, raised.Cast<EventUpdateBalance>().Select(e => e.difference));

        Host.Reset();
        // A fresh Balance after the restart reads back 100 golds, 7 gems and noAds, so all three
        // are stored.
        var after = new Balance();
        Assert.Equal(100f, after.golds);
        Assert.Equal(7f, after.gems);
        Assert.True(after.noAds);
        // An interstitial reward adds 10 golds: 100 becomes 110.
        after.AddCoinInterstitial();
        Assert.Equal(110f, after.golds);
    }
}

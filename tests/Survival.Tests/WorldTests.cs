/*
 * Runs bullets, creatures, the target bar, drop boxes, world cells, the free camera, touch look,
 * wall beams and doors on Host's frame loop. At places a component at a point on the x-z plane
 * with a tag. Creature adds a box collider and a UniqueObject whose unique and type ids the
 * player's managers look up. Fire registers a bullet prefab, runs a frame, takes an instance from
 * PullObjects and launches it from a point on the z axis. An object counts as returned to its pool
 * when PullObjects.Get hands back the same GameObject.
 */
using System.Collections.Generic;
using System.Linq;
using BelnoFen.Game.Utility.WorldCell;
using BelnoFen.HelperTest;
using Survival.Building;
using Survival.Interface.Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Bullets, creatures, target bar, drops, world cells, camera, touch, wall beams and doors, the engine stand-in playing the host.</summary>
public class WorldTests : SceneTest
{
    static MyPlayer P => MyPlayer.instance;
    static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);

    static T At<T>(string name, float x, float z, string tag = "Untagged", float y = 0) where T : Component
    {
        var c = Add<T>(name);
        c.transform.position = V(x, y, z);
        c.tag = tag;
        return c;
    }

    static UniqueObject Creature(int id, int type, float x = 0, float z = 0)
    {
        var u = At<BoxCollider>("Creature", x, z).gameObject.AddComponent<UniqueObject>();
        (u.uniqueId, u.typeId) = (id, type);
        return u;
    }

    /// <summary>
    /// A camera tagged MainCamera at the given z; the bullet's direction and the world cells'
    /// loading follow it.
    /// </summary>
    static Transform Cam(float z = 0) => At<Camera>("Cam", 0, z, "MainCamera").transform;

    static Bullet Fire(string prefab, float z, int itemId)
    {
        Host.Prefab(prefab).AddComponent<Bullet>();
        var from = new GameObject("Spawn").transform;
        from.position = V(0, 0, z);
        Host.RunFrame();
        var b = PullObjects.Get(prefab).GetComponent<Bullet>();
        b.StartMove(from, itemId);
        return b;
    }

    [Fact]
    public void BulletFromPoolPassesPlayerAndHitsFirstOtherCollider()
    {
        // The camera faces +x, and the bullet is expected to fly that way at 10 units per second:
        // 0.1 s takes it from (0,0,1) to (1,0,1).
        Cam().rotation = Quaternion.Euler(0, 90, 0);
        // The collider tagged Player lies in the path and is passed through; the creature at x 20
        // takes the hit, ends with hp 20 and records the fired item id in additem.
        At<BoxCollider>("Me", 6, 1, "Player");
        Creature(7, 1, 20, 1);
        var bullet = Fire("W4Bullet", 1, 1004000);
        Host.RunFrame(0.1f);
        Assert.True(bullet.transform.position == V(1, 0, 1));
        Host.RunSeconds(3, 0.1f);
        var hurt = P.animalsManager.GetAnimal(7, 1);
        Assert.Equal(20, hurt.hp);
        Assert.Equal(1004000, hurt.additem.Single().id);
        Assert.Same(bullet.gameObject, PullObjects.Get("W4Bullet"));
    }

    [Fact]
    public void ExpiringBulletNeitherMovesNorHitsAndGoesBackToPool()
    {
        Listen<EventAttackObject>();
        Cam();
        // The creature at z 113 is out of reach: the bullet is expected to stop at z 90, raise no
        // attack event and go back to the pool.
        Creature(8, 1, 0, 113);
        var bullet = Fire("W4Arrow", 0, 0);
        Host.RunSeconds(10, 1f);
        Assert.Equal(90f, bullet.transform.position.z);
        Assert.Empty(raised);
        Assert.Same(bullet.gameObject, PullObjects.Get("W4Arrow"));
    }

    [Fact]
    public void CreatureDiesGivesDropAndStuckItemsAndRespawnsOnClock()
    {
        Listen<EventAttackObject>();
        var wolf = Creature(9, 1).gameObject;
        var other = Creature(10, 1, 5).gameObject;
        Host.RunFrame();
        // Two hits with 1000012 and one with no item: the creature dies, and the player gets 2 of
        // 1003000 plus the two 1000012 items back. The other creature is untouched.
        foreach (int item in new[] { 1000012, 0, 1000012 }) P.Attack(wolf.transform, 10, item);
        Assert.Equal(new[] { 2, 2 }, new[] { 1003000, 1000012 }.Select(P.items.GetItemCountByTemplateId));
        Assert.False(wolf.activeSelf);
        Assert.True(other.activeSelf);
        // Hitting the dead creature raises no event; only four are expected in all.
        P.Attack(wolf.transform, 10, 1000012);
        // It stays hidden through 59.5 s and is active again after the next 0.5 s step, at 60 s.
        Host.RunSeconds(59.5f, 0.5f);
        Assert.False(wolf.activeSelf);
        Host.RunFrame(0.5f);
        Assert.True(wolf.activeSelf);
        // After the respawn, one hit of 10 reads 20 again, the same as the first hit.
        P.Attack(wolf.transform, 10, 0);
        Assert.Equal(new[] { 20, 10, 0, 20 }, raised.Cast<EventAttackObject>().Select(e => e.curValue));
    }

    [Fact]
    public void AttackLeavesNonCreaturesAlone()
    {
        Listen<EventAttackObject>();
        var other = Creature(14, 0);
        // A creature whose type comes from the chest list is a chest; it takes no damage and stays
        // active, as do type 0 and a bare collider.
        var chest = Creature(15, ParseObjects.instance.chest.list[0].type);
        Host.RunFrame();
        P.Attack(other.transform, 50, 1000012);
        P.Attack(chest.transform, 50, 1000012);
        Assert.True(chest.gameObject.activeSelf);
        P.Attack(Add<BoxCollider>("Rock").transform, 50, 1000012);
        Assert.Empty(raised);
    }

    [Fact]
    public void TargetBarShowsNameAndHpAndHides3sAfterLastHit()
    {
        var bar = Add<TargetHP>("TargetHP");
        bar.sliderHP = Add<Slider>("Slider", bar);
        bar.textName = Add<Text>("Name", bar);
        var deer = Creature(11, 2).transform;
        Host.RunFrame();
        Assert.False(bar.gameObject.activeSelf);
        // GetText runs first and lang is saved before the switch to RU; the finally block restores
        // it even if an attack throws.
        Localization.GetText("");
        string lang = Localization.lang;
        Localization.SetLang("RU");
        try { P.Attack(deer, 5, 0); Host.RunSeconds(2); P.Attack(deer, 5, 0); }
        finally { Localization.SetLang(lang); }
        // The name written while RU was active stays as it is after switching back.
        Assert.Equal("Олень", bar.textName.text);
        Assert.Equal(0.5f, bar.sliderHP.value);
        // The bar hides 3 s after the last hit: still visible at 2.9 s, gone by 3.1 s.
        Host.RunSeconds(2.9f);
        Assert.True(bar.gameObject.activeSelf);
        Host.RunSeconds(0.2f);
        Assert.False(bar.gameObject.activeSelf);
    }

    [Fact]
    public void OverflowDropsBoxOnGroundAndTakingItDestroysOnlyIt()
    {
        var drop = Add<DropItems>("Drop");
        drop.Box = Host.Prefab("W4Box");
        drop.Box.AddComponent<DropboxController>();
        drop.Box.AddComponent<BoxCollider>();
        drop.Player = At<BoxCollider>("Me", 0, 0, "Player").transform;
        // The player faces +x over a ground collider at y -2, and the first box is expected at (5,
        // -2, 0), five units ahead of the player on the ground.
        drop.Player.rotation = Quaternion.Euler(0, 90, 0);
        At<BoxCollider>("Ground", 0, 0, y: -2).size = V(100, 0, 100);
        Host.RunFrame();
        // With one slot, 1002000 holds it and merges the second add's one (3 in all); the items
        // that do not fit go into drop boxes, the second of which has id 1.
        P.bag.size = 1;
        P.AddItem(new List<ResourceAddItem> { new(1002000, 2), new(1003000, 3) }, false);
        P.AddItem(new List<ResourceAddItem> { new(1002000, 1), new(1004000, 4) }, false);
        Assert.Equal(3, P.items.GetItemCountByTemplateId(1002000));
        var first = Object.FindObjectOfType<DropboxController>();
        Assert.True(first.transform.position == V(5, -2, 0));
        P.bag.size = 2;
        // With a second slot, taking the first box moves its 3 items into the bag and destroys
        // only that box, which then converts to false.
        P.dropBox.TakeItems(first.id);
        Assert.Equal(3, P.items.GetItemCountByTemplateId(1003000));
        Assert.False(first);
        Assert.Equal(1, Object.FindObjectOfType<DropboxController>().id);
    }

    [Fact]
    public void CellTakesObjectsFromPoolNearCameraAndReturnsThemFar()
    {
        Host.Prefab("W4Tree");
        Host.Prefab("W4Deer").AddComponent<UniqueObject>();
        // At z 101 neither cell at the origin loads, and at z 99 both do, so the load distance
        // lies between the two.
        var cam = Cam(101);
        void Look(float z) { cam.position = V(0, 0, z); Host.RunFrame(); }
        var trees = Add<WorldCellListStaticObject>("Trees");
        // The template naming a prefab that was never registered is skipped; only the tree
        // appears, with its stored position and scale.
        trees.listTemplate = new() { new() { name = "W4Missing" }, new() { name = "W4Tree", position = V(1, 0, 2), rotation = Quaternion.identity, scale = V(2, 2, 2) } };
        var deers = Add<WorldCellListUniqueObject>("Deers");
        deers.listTemplate.Add(new() { name = "W4Deer", typeId = 2, uniqueId = 12 });
        Look(101);
        Assert.Null(trees.goContent);
        Look(99);
        var tree = Assert.Single(trees.goContent.transform.Cast<Transform>());
        Assert.True(tree.gameObject.activeSelf && tree.position == V(1, 0, 2) && tree.lossyScale == V(2, 2, 2));
        var deer = deers.goContent.GetComponentInChildren<UniqueObject>();
        Assert.True(deer.uniqueId == 12 && deer.typeId == 2);
        // Moving back out returns both objects to their pools.
        Look(101);
        Assert.Same(tree.gameObject, PullObjects.Get("W4Tree"));
        Assert.Same(deer.gameObject, PullObjects.Get("W4Deer"));
    }

    [Fact]
    public void DespawnedCreatureLoadsHiddenAndPooledOneStaysOut()
    {
        Host.Prefab("W4Wolf").AddComponent<UniqueObject>();
        var cam = Cam(-75);
        // A second cell at z -150 also loads at z -75, so two wolves pass through the shared
        // W4Wolf pool.
        At<WorldCellListUniqueObject>("Wolves", 0, -150).listTemplate.Add(new() { name = "W4Wolf", typeId = 1, uniqueId = 14 });
        var cell = Add<WorldCellListUniqueObject>("Wolves");
        cell.listTemplate.Add(new() { name = "W4Wolf", typeId = 1, uniqueId = 13 });
        GameObject InCell() => cell.goContent.transform.Cast<Transform>().Single().gameObject;
        void Move(float z, float s) { cam.position = V(0, 0, z); Host.RunSeconds(s, 1f); }
        void Kill() { for (int i = 0; i < 3; i++) P.Attack(InCell().transform, 10, 0); }
        Move(-75, 1);
        // After leaving and returning, the near cell gets a different pooled wolf from the one it
        // first loaded.
        var pooled = InCell();
        Move(500, 1);
        Move(0, 1);
        var wolf = InCell();
        Assert.NotSame(pooled, wolf);
        Kill();
        // The killed wolf respawns in place after 61 s, while the first wolf stays inactive and
        // unparented in the pool.
        Move(0, 61);
        Assert.True(wolf.activeSelf);
        Assert.False(pooled.activeSelf);
        Assert.Null(pooled.transform.parent);
        Kill();
        // Killed, then unloaded and reloaded within a second, the wolf loads hidden because its
        // respawn is still pending.
        Move(500, 1);
        Move(0, 1);
        wolf = InCell();
        Assert.False(wolf.activeSelf);
        // Spending those 60 s out of range, it still loads hidden; the next second in range shows
        // it again.
        Move(500, 60);
        Assert.False(wolf.activeSelf);
        Move(0, 1);
        Assert.True(InCell().activeSelf);
    }

    [Fact]
    public void MoveCamMovesOnOwnAxesAndTurnsByRightDrag()
    {
        var cam = Add<MoveCam>("Cam").transform;
        // Yaw 90 makes the camera's forward +x.
        cam.rotation = Quaternion.Euler(0, 90, 0);
        void Frame(params KeyCode[] keys)
        {
            foreach (KeyCode k in System.Enum.GetValues<KeyCode>()) Host.SetKey(k, keys.Contains(k));
            Host.RunFrame(0.1f);
        }
        // W and S held together for 0.1 s give (4,0,0), four units along the camera's forward.
        Frame(KeyCode.W, KeyCode.S);
        Assert.True(cam.position == V(4, 0, 0));
        // These two frames must add (-20,-16,-16), with every key moving along the camera's own
        // axes.
        Frame(KeyCode.LeftShift, KeyCode.S, KeyCode.Q, KeyCode.D);
        Frame(KeyCode.E, KeyCode.A);
        Assert.True(cam.position == V(-16, -16, -16));
        // With the right button held, the mouse moves right and up; yaw is expected to go from 90
        // to 130 and pitch from 0 to 340, that is -20.
        Host.SetMouseButton(1, true);
        for (int x = 100; x < 130; x += 10)
        {
            Host.SetMouse(V(x, x / 2, 0));
            Frame();
        }
        Assert.True((cam.eulerAngles - V(340, 130, 0)).magnitude < 1e-3f);
    }

    [Fact]
    public void TouchLookFollowsDragBegunOutsideZoneUntilLift()
    {
        var canvas = (RectTransform)new GameObject("Canvas", typeof(RectTransform)).transform;
        // 1920 by 1080 is the canvas size the deltas are measured against.
        canvas.sizeDelta = new Vector2(1920, 1080);
        var look = new ToucheInputDeltaMy { canvas = canvas };
        look.Init();
        Vector2 Touch(int id, float x, TouchPhase phase)
        {
            Host.SetTouches(new Touch { fingerId = id, position = new Vector2(x, x - 500), phase = phase });
            return look.GetTouchDelta();
        }
        // Finger 1 begins at x 600, outside the look zone, so its later moves give no delta even
        // where finger 2 will count.
        Touch(1, 600, TouchPhase.Began);
        Touch(1, 1000, TouchPhase.Moved);
        Assert.Equal(0f, Touch(1, 1096, TouchPhase.Moved).magnitude);
        // Each 96-pixel move on both axes gives (10, 5.625); the y part is 1080/1920 of the x
        // part, the canvas's aspect.
        Touch(2, 1000, TouchPhase.Began);
        for (int x = 1096; x < 1200; x += 96)
        {
            var d = Touch(2, x, TouchPhase.Moved);
            Assert.Equal(10f, d.x, 4);
            Assert.Equal(5.625f, d.y, 4);
        }
        // Once finger 2 has ended, further moves with that id give no delta.
        Touch(2, 1192, TouchPhase.Ended);
        Assert.Equal(0f, Touch(2, 1288, TouchPhase.Moved).magnitude);
    }

    static WallBeam Beam(float z)
    {
        var b = At<BoxCollider>("Beam", 0, z, "HouseWallBean").gameObject.AddComponent<WallBeam>();
        (b.goAngle, b.goBeam) = (new GameObject("Angle"), new GameObject("Straight"));
        return b;
    }

    [Fact]
    public void WallBeamPicksCornerStraightOrNoneAndBeamBehindTakesOver()
    {
        var beam = Beam(0);
        // Walls tagged House sit five units to each side of the beam on x.
        var left = At<BoxCollider>("WoodWall", -5, 0, "House").gameObject;
        var right = At<BoxCollider>("StoneWall", 5, 0, "House").gameObject;
        Host.RunFrame();
        void Update(bool l, bool r) { left.SetActive(l); right.SetActive(r); beam.UpdateBeam(); }
        float Corner(WallBeam b) => b.goAngle.activeSelf && !b.goBeam.activeSelf ? b.goAngle.transform.eulerAngles.y : -1;
        // A wall only on the left gives a corner turned to 270 and one only on the right a corner
        // at 0. Both walls give the straight piece, and no wall hides both pieces and disables the
        // beam's collider.
        Update(true, false);
        Assert.Equal(270f, Corner(beam), 3);
        Update(false, true);
        Assert.Equal(0f, Corner(beam), 3);
        Update(true, true);
        Assert.True(beam.goBeam.activeSelf && !beam.goAngle.activeSelf);
        Update(false, false);
        Assert.False(beam.goBeam.activeSelf || beam.goAngle.activeSelf || beam.GetComponent<BoxCollider>().enabled);
        // The beam at z -5 with a wall at (5, -5) takes a corner at 0 while the first beam has no
        // walls; once it is inactive, the first beam shows its own corner again.
        var behind = Beam(-5);
        At<BoxCollider>("Wall", 5, -5, "House");
        Update(false, false);
        Assert.Equal(0f, Corner(behind), 3);
        behind.gameObject.SetActive(false);
        Update(true, false);
        Assert.Equal(270f, Corner(beam), 3);
    }

    static (OpenDoorScript, GameObject, GameObject, Collider) Door()
    {
        var door = Add<OpenDoorScript>("Door");
        door.gameObject.AddComponent<Animator>();
        // Both closing clips last 1.5 s, which sets how long DoorOpen stays true after the door
        // starts closing.
        door.CloseDoorIn = door.CloseDoorOut = new AnimationClip { length = 1.5f };
        var inside = Add<OpenDoorHelp>("OpenDoorIn", door);
        var outside = Add<OpenDoorHelp>("OpenDoorOut", door);
        inside.ODS = outside.ODS = door;
        Host.RunFrame();
        return (door, inside.gameObject, outside.gameObject, Add<BoxCollider>("Body"));
    }

    static bool Plays(Component door, string clip) => door.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(clip);

    [Fact]
    public void DoorOpensInOnEnteringInTriggerAndClosesOnLeaving()
    {
        var (door, inside, _, body) = Door();
        Host.Send(inside, "OnTriggerEnter", body);
        Assert.True(door.DoorOpen && Plays(door, "OpenDoorIn"));
        Host.Send(inside, "OnTriggerExit", body);
        Assert.True(Plays(door, "CloseDoorIn"));
        // DoorOpen stays true until the 1.5 s closing clip ends: still true at 1.4 s, false at 1.6
        // s.
        Host.RunSeconds(1.4f);
        Assert.True(door.DoorOpen);
        Host.RunSeconds(0.2f);
        Assert.False(door.DoorOpen);
    }

    [Fact]
    public void DoorIgnoresTriggersAndKeepsItsSideUntilClosed()
    {
        var (door, inside, outside, body) = Door();
        var zone = Add<BoxCollider>("Zone");
        zone.isTrigger = true;
        void Send(GameObject side, string message, Collider c = null) => Host.Send(side, "OnTrigger" + message, c ?? body);
        // Colliders that are triggers are ignored, so the door stays shut.
        Send(inside, "Enter", zone);
        Assert.False(door.DoorOpen);
        Send(inside, "Enter");
        // While the door is open inward, entering or leaving the outer trigger does not change its
        // side.
        Send(outside, "Enter");
        Send(outside, "Exit");
        Assert.True(Plays(door, "OpenDoorIn"));
        Send(inside, "Exit");
        // Entering outside during the closing clip does not reopen the door.
        Send(outside, "Enter");
        Assert.True(Plays(door, "CloseDoorIn"));
        Host.RunSeconds(2);
        // After 2 s the door is shut, so the outer side now opens it outward, and leaving the
        // inner trigger does not close it.
        Send(outside, "Enter");
        Send(inside, "Exit");
        Assert.True(Plays(door, "OpenDoorOut"));
        Send(outside, "Exit");
        Assert.True(Plays(door, "CloseDoorOut"));
    }
}

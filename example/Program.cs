// The start: does the engine's part and no more. It builds one scene from the game's classes, wired as the editor
// would, runs frames, delivers held keys, a button click and a trigger, and prints the game's log and events.
using System;
using System.Collections.Generic;
using System.IO;
using BelnoFen.Game.Utility.WorldCell;
using BelnoFen.HelperTest;
using Survival.Building;
using Survival.Interface.Game;
using UnityEngine;
using UnityEngine.UI;

string prefs = Path.Combine(Path.GetTempPath(), "survival-example-" + Guid.NewGuid().ToString("N") + ".json");
Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefs);
Host.Reset();

var ev = Events.instance;
ev.AddListener<EventSystemMsg>(e => Console.WriteLine("event SystemMsg: " + e.msg));
ev.AddListener<EventNewSkill>(e => Console.WriteLine("event NewSkill: " + e.skill));
ev.AddListener<EventShowRateUs>(e => Console.WriteLine("event ShowRateUs"));
ev.AddListener<EventUpdateWorldCell>(e => Console.WriteLine($"event UpdateWorldCell: {e.cell.name} loaded={e.loaded}"));

// The scene, in the editor's order: the game manager first (its Awake makes MyPlayer.instance).
Add<MyGameManager>("GameManager");
Add<DoOnMainThread>("DoOnMainThread");

var cam = Add<Camera>("Main Camera");
cam.tag = "MainCamera";
cam.transform.position = new Vector3(0, 0, -150);
cam.gameObject.AddComponent<MoveCam>();

GameObject Prefab(string name) // a creature or chest prefab: UniqueObject and a BoxCollider
{
    var p = Host.Prefab(name);
    p.AddComponent<UniqueObject>();
    p.AddComponent<BoxCollider>();
    return p;
}
Prefab("Wolf");
Prefab("Chest");
var cell = Add<WorldCellListUniqueObject>("WorldCell");
cell.listTemplate = new List<WorldUniqueObjectTemplate> {
    new() { name = "Wolf", typeId = 1, uniqueId = 101, position = new Vector3(3, 0, 0), rotation = Quaternion.identity, scale = Vector3.one },
    new() { name = "Chest", typeId = 101, uniqueId = 201, position = new Vector3(-3, 0, 0), rotation = Quaternion.identity, scale = Vector3.one } };

var altar = Add<AltarController>("Altar");
altar.skill = SkillsEnum.Hunting;
altar.spiral = Add<ParticleSystem>("Spiral", altar);
Add<BoxCollider>("Trigger", altar).isTrigger = true;

var door = Add<OpenDoorScript>("Door");
door.gameObject.AddComponent<Animator>();
door.OpenDoorIn = door.OpenDoorOut = new AnimationClip { name = "Open", length = 1f };
door.CloseDoorIn = door.CloseDoorOut = new AnimationClip { name = "Close", length = 1f };
OpenDoorHelp Side(string name)
{
    var side = Add<OpenDoorHelp>(name, door);
    side.ODS = door;
    side.gameObject.AddComponent<BoxCollider>().isTrigger = true;
    return side;
}
var doorIn = Side("OpenDoorIn");
Side("OpenDoorOut");
var body = Add<BoxCollider>("Body");

var hp = Add<TargetHP>("TargetHP");
hp.sliderHP = Add<Slider>("Slider", hp);
hp.textName = Add<Text>("Name", hp);

var drop = Add<DropItems>("DropItems");
drop.Player = body.transform;
drop.Box = Host.Prefab("Box");
drop.Box.AddComponent<DropboxController>();

var music = Add<MusicController>("MusicController");
var theme = Add<MyMusic>("Theme", music);
theme.clip = AudioClip.Create("theme", 44100 * 20, 1, 44100, false);
var wind = Add<MySound>("Wind", music);
wind.multipleSounds = new List<AudioClip> { AudioClip.Create("wind", 44100 * 2, 1, 44100, false) };
music.musics = new List<MusicEnterval> { new() { clips = new List<MyMusic> { theme }, interval = 5 } };
music.sounds = new List<SoundEnterval> { new() { clip = wind, interval = 3 } };

var offer = Add<NoAdsOffer>("NoAdsOffer");
offer.anim = Add<Animator>("Anim", offer);
offer.textTimer = Add<Text>("Timer", offer);

var basics = Add<Basics>("Basics");
basics.cubeA = new GameObject("CubeA").transform;
basics.cubeB = new GameObject("CubeB").transform;

// Frames: the tween cubes and the ambient sound.
for (int i = 1; i <= 3; i++)
{
    Host.RunFrame();
    Console.WriteLine($"frame {Time.frameCount}: cubeA {basics.cubeA.position} cubeB {basics.cubeB.position}");
}
Console.WriteLine($"ambient sound '{wind.audio.clip?.name}' playing: {wind.isPlaying}; altar spiral playing: {altar.spiral.isPlaying}");

// Held W: the camera flies toward the world cell, which loads its objects when the camera is near.
Host.SetKey(KeyCode.W, true);
for (int i = 0; i < 4; i++)
{
    Host.RunSeconds(0.5f);
    Console.WriteLine($"t={Time.time:F2}s camera at {cam.transform.position}");
}
Host.SetKey(KeyCode.W, false);
Host.RunFrame();
foreach (Transform t in cell.goContent.transform)
    Console.WriteLine($"cell holds {t.name} at {t.position}, active: {t.gameObject.activeSelf}");

// A click on the altar's button.
altar.ActivateButton();
Console.WriteLine($"altar enabled: {altar.enabled}; skill Hunting active: {MyPlayer.instance.skills.GetSkillActive(SkillsEnum.Hunting)}");

// A body enters the door's inner trigger, then leaves it.
Host.Send(doorIn.gameObject, "OnTriggerEnter", body);
Host.RunFrame();
Console.WriteLine($"door open: {door.DoorOpen} ({door.InWhatWay}), playing OpenDoorIn: {door.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("OpenDoorIn")}");
Host.Send(doorIn.gameObject, "OnTriggerExit", body);
Console.WriteLine($"door playing CloseDoorIn: {door.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CloseDoorIn")}");
Host.RunSeconds(1.5f);
Console.WriteLine($"door open after leaving: {door.DoorOpen}");

// The ambient sound (2 s clip, 3 s interval) plays again 5 s after it started.
Console.WriteLine($"t={Time.time:F2}s ambient sound playing: {wind.isPlaying}");
Host.RunSeconds(2f);
Console.WriteLine($"t={Time.time:F2}s ambient sound playing: {wind.isPlaying}");
Host.Reset();
File.Delete(prefs);
return 0;

static T Add<T>(string name, Component parent = null) where T : Component
{
    var go = new GameObject(name);
    if (parent) go.transform.SetParent(parent.transform);
    return go.AddComponent<T>();
}

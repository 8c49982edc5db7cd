/*
 * Checks music, sounds, analytics logging, resource loading, IK switching, the tween demo scripts
 * and the receipt key classes against Host's frame clock. Clip makes one-channel clips of s * 100
 * samples at 100 Hz, so Clip(n, s) lasts s seconds; Sound and Music wrap them in MySound and
 * MyMusic components. Object names carry a W6 prefix, which the analytics test uses to filter the
 * log.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RootMotion;
using RootMotion.FinalIK;
using UnityEngine;
using UnityEngine.Purchasing.Security;
using Xunit;
using A = EnumAppMetricaType;

/// <summary>Music, sounds, analytics, loading, IK, tweens and receipt keys.</summary>
public class ServiceTests : SceneTest
{
    /// <summary>
    /// Private static members, used to reset the analytics singleton and to read the key classes'
    /// fields.
    /// </summary>
    const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Static;
    static AudioClip Clip(string n, int s = 1) => AudioClip.Create(n, s * 100, 1, 100, false);
    static MySound Sound(string n, params AudioClip[] c) { var s = Add<MySound>(n); s.multipleSounds = c.ToList(); return s; }
    static MyMusic Music(string n) { var m = Add<MyMusic>(n); m.clip = Clip(n); return m; }

    [Fact]
    public void MusicNeedsTutorialFlagBothReplay()
    {
        // Fixed random seed; with it, after one 1 s frame the ambient sound plays and its next
        // start is at 6.
        Random.InitState(6);
        var (a, b) = (Music("W6MusA"), Music("W6MusB"));
        a.audio.loop = b.audio.loop = true;
        var mus = new MusicEnterval { clips = new() { a, b }, interval = 2 };
        var snd = new SoundEnterval { clip = Sound("W6Wind", Clip("wind", 3)), interval = 2 };
        var mc = Add<MusicController>("Music");
        (mc.musics, mc.sounds) = (new() { mus }, new() { snd });
        Host.RunFrame(1);
        // Neither music track plays before the tutorial quest flag is set, while the ambient sound
        // plays regardless.
        Assert.True(!a.audio.isPlaying && !b.audio.isPlaying && snd.clip.isPlaying && snd.startTime == 6);
        MyPlayer.instance.tutorial.tutorialQuest = true;
        // From here on, every 3 s step leaves the next music start one second past Time.time and
        // exactly one track playing: a when selectClip is 0, b otherwise.
        a.play();
        for (int i = 0; i < 6; i++)
        {
            Host.RunSeconds(3, 1);
            Assert.Equal(Time.time + 1, mus.startTime);
            Assert.Equal((mus.selectClip == 0, true), (a.audio.isPlaying, a.audio.isPlaying ^ b.audio.isPlaying));
        }
        // Over the 18 s of steps, the ambient sound's next start moves from 6 to 21.
        Assert.Equal(21, snd.startTime);
    }

    [Fact]
    public void MusicVolumeStopPauseResume()
    {
        // The expected volumes after MyMusic.volume = 0.25 are 0.8 * 0.25 = 0.2 for the first
        // track and 0.25 for the second; the third, which shares the first's name, keeps the 0.5
        // from the game manager.
        MyGameManager.musicVolume = 0.5f;
        var all = new[] { Music("W6MA"), Music("W6MB"), Music("W6MA") };
        all[0].localVolume = 0.8f;
        Host.RunFrame();
        MyMusic.volume = 0.25f;
        Assert.Equal(new[] { 0.2f, 0.25f, 0.5f }, all.Select(m => m.audio.volume));
        foreach (var m in all) m.play();
        // Stopping W6MB and pausing all leaves only the third track playing ("001"). resumeAll
        // restarts only the first, and stopAll stops it again while the third plays on.
        MyMusic.stop("W6MB");
        MyMusic.pauseAll();
        string Playing() => string.Concat(all.Select(m => m.audio.isPlaying ? 1 : 0));
        Assert.Equal("001", Playing());
        MyMusic.resumeAll(); Assert.Equal("101", Playing());
        MyMusic.stopAll(); Assert.Equal("001", Playing());
        // A new W6MA made after the first is destroyed is what stop("W6MA") then reaches.
        Object.Destroy(all[0].gameObject);
        var again = Music("W6MA");
        Host.RunFrame();
        again.play(); MyMusic.stop("W6MA");
        Assert.False(again.audio.isPlaying);
    }

    [Fact]
    public void SoundPlayArrayGuiDelayRandom()
    {
        var (x, y, z) = (Clip("x"), Clip("y"), Clip("z"));
        var (s, gui) = (Sound("W6Snd", x, y), Sound("W6Gui", x));
        (s.audio.clip, gui.isGuiSound) = (z, true);
        Host.RunFrame();
        s.play();
        Assert.True(s.isPlaying && s.audio.clip == z);
        s.playArray(0); s.playArray(3);
        Assert.Same(z, s.audio.clip);
        // A GUI sound plays x as a one-shot and does not report isPlaying.
        gui.play(); Assert.True(gui.audio.lastOneShot == x && !gui.isPlaying);
        // play(1) delays the start: nothing plays until a 1 s frame has passed.
        s.play(1); Assert.False(s.isPlaying);
        Host.RunFrame(1); Assert.True(s.isPlaying);
        // Forty random plays are expected to hit x, y and z alike, so the random pick includes the
        // component's own clip as well as the list. The sequence is lazy and runs while the assert
        // enumerates it.
        var picked = Enumerable.Range(0, 40).Select(_ => { s.playRandom(); return s.audio.clip; });
        Assert.Equal(new[] { x, y, z }, picked.Distinct().OrderBy(c => c.name));
    }

    [Fact]
    public void SoundPauseResumeStopRules()
    {
        var all = new[] { "W6P", "W6G", "W6I", "W6D" }.Select(n => Sound(n, Clip(n))).ToArray();
        all[1].isGuiSound = true;
        Host.RunFrame();
        foreach (var s in all) s.audio.Play();
        // The expected "011" after pauseAll: the first is paused, while the GUI sound and the one
        // passed in the list keep playing.
        MySound.pauseAll(new() { all[2] });
        var gone = all[3].audio;
        // The fourth sound's source is kept so it can be checked after its object is destroyed;
        // resumeAll must not restart it.
        Object.Destroy(all[3].gameObject);
        string Playing() => string.Concat(all.Take(3).Select(s => s.isPlaying ? 1 : 0));
        Assert.Equal("011", Playing());
        MySound.resumeAll(); Assert.True(all[0].isPlaying && !gone.isPlaying);
        // stop by name reaches W6I even though pauseAll left it out.
        MySound.stop("W6I"); Assert.Equal("110", Playing());
    }

    [Fact]
    public void CreatureActionsPlayTheirSounds()
    {
        var npc = Add<NPCSound>("W6Wolf");
        var bites = new[] { Clip("b1"), Clip("b2") };
        (npc.attack, npc.death) = (Sound("W6Bite", bites), Sound("W6Die", Clip("d")));
        Host.RunFrame();
        // Stand and Death, then thirty attacks that are expected to use both bite clips; the
        // attack and death sounds are still playing at the end.
        npc.Stand(); npc.Death();
        var heard = Enumerable.Range(0, 30).Select(_ => { npc.Attack(); return npc.attack.audio.clip; });
        Assert.Equal(bites, heard.Distinct().OrderBy(c => c.name));
        Assert.True(npc.attack.isPlaying && npc.death.isPlaying);
    }

    [Fact]
    public void AnalyticsModesAndDebugLog()
    {
        var log = new List<string>();
        // Keeps only log messages containing W6, drops the AppMetrica prefix and turns double
        // quotes into single ones, so the expectations stay short.
        Application.LogCallback listen = (m, _, _) => { if (m.Contains("W6")) log.Add(m.Replace("AppMetrica event: ", "").Replace('"', '\'')); };
        Application.logMessageReceived += listen;
        string Log(int from) => string.Join(" ", log.Skip(from));
        // Each call logs an event named W6 with parameter a set to the type's name, under that
        // type.
        void Send(params A[] types) { foreach (var t in types) MyAppMetrica.LogEvent("W6", "a", t + "", t); }
        Add<DoOnMainThread>("Main");
        // Two events of each type, but the expected log has both Always events and only one
        // FirstLaunch and one OnGame.
        Send(A.Always, A.Always, A.FirstLaunch, A.FirstLaunch, A.OnGame, A.OnGame);
        // The four-argument form nests win under lvl, giving {'lvl':{'win':'3'}}.
        MyAppMetrica.LogEvent("W6", "lvl", "win", "3");
        Assert.Equal("W6{'a':'Always'} W6{'a':'Always'} W6{'a':'FirstLaunch'} W6{'a':'OnGame'} W6{'lvl':{'win':'3'}}", Log(0));
        Host.RunFrame();
        Assert.Equal("LogEvent: W6 lvl win", log[9]);
        // With isDebug off, MyDebug.Log writes nothing; the final check on entries from index 10
        // relies on "W6 dropped" never appearing.
        BuildSettings.isDebug = false;
        MyDebug.Log("W6 dropped");
        BuildSettings.isDebug = true;
        Host.RunFrame();
        Host.Reset();
        // Clearing the private static _instance makes the next call start a fresh analytics
        // instance: after this restart FirstLaunch stays silent and OnGame logs again.
        typeof(MyAppMetrica).GetField("_instance", Hidden).SetValue(null, null);
        Send(A.FirstLaunch, A.OnGame);
        Application.logMessageReceived -= listen;
        Assert.Equal("W6{'a':'OnGame'}", Log(10));
    }

    [Fact]
    public void LoadersCacheAssetsAndMisses()
    {
        const string p = "placeholder/";
        Object[] Load() => new Object[] { MyLoad.audioClip(p + "clip"), MyLoad.material(p + "material"), MyLoad.texture(p + "texture"),
            MyLoad.texture2D(p + "texture"), MyLoad.sprite(p + "texture"), MyLoad.GetIcon("Axe"), MyLoad.spriteInSheet(p + "sheet", "one"), MyLoad.gameObject("W6Crate") };
        // W6Crate is registered before the first load; W6Late is registered only after a first
        // miss.
        Host.Prefab("W6Crate");
        var first = Load();
        Assert.Equal("clip material texture texture texture Axe one W6Crate", string.Join(" ", first.Select(o => o.name)));
        // The miss is remembered: even after a reset and W6Late's registration, gameObject still
        // returns null, and every other loader returns the same objects as before.
        Assert.Null(MyLoad.gameObject("W6Late"));
        Host.Reset();
        Host.Prefab("W6Late");
        Assert.Equal(first, Load());
        Assert.Null(MyLoad.gameObject("W6Late"));
        // The sprite that spriteInSheet gives for "two" is not the object a direct Resources.Load
        // of sheet/two returns, and a name not in the sheet gives null.
        Assert.NotSame(Resources.Load<Sprite>(p + "sheet/two"), MyLoad.spriteInSheet(p + "sheet", "two"));
        Assert.Null(MyLoad.spriteInSheet(p + "sheet", "three"));
    }

    [Fact]
    public void IKFollowsSettingWhileVisible()
    {
        var (ik, other) = (Add<IKDisable>("W6Ik"), Add<IKDisable>("W6Ik2"));
        (ik.grounder, other.grounder) = (Add<Grounder>("G", ik), Add<Grounder>("G", other));
        var parts = new Behaviour[] { ik.grounder, Add<SolverManager>("Leg", ik.grounder), Add<SolverManager>("Arm", ik.grounder) };
        // For the second IKDisable, the SolverManager on the grounder's own object is expected off
        // with IK disabled, and the one on its child is expected to stay on.
        var (own, child) = (other.grounder.gameObject.AddComponent<SolverManager>(), Add<SolverManager>("Leg", other.grounder));
        MyGameManager.useIK = false;
        Host.RunFrame();
        void Is(bool on) => Assert.All(parts, b => Assert.Equal(on, b.enabled));
        Is(false);
        Assert.True(!own.enabled && child.enabled);
        // Turning useIK on takes effect at once, with no frame in between.
        MyGameManager.useIK = true; Is(true);
        // While the object is invisible, setting useIK again leaves the parts off; OnBecameVisible
        // turns them back on.
        Host.Send(ik.gameObject, "OnBecameInvisible");
        MyGameManager.useIK = true; Is(false);
        Host.Send(ik.gameObject, "OnBecameVisible"); Is(true);
    }

    [Fact]
    public void TweenDemosYoyoAndLoop()
    {
        var d = Add<Basics>("Basics");
        (d.cubeA, d.cubeB) = (new GameObject("A").transform, new GameObject("B").transform);
        // cubeB starts one unit right of cubeA and keeps that offset at every checkpoint.
        d.cubeB.position = Vector3.right;
        var t = Add<Sequences>("Seq").target = new GameObject("T").transform;
        var (up, end) = (new Vector3(-2, 2, 0), new Vector3(4, 2, 0));
        void At(Vector3 a, Vector3 s, float scaleY) =>
            Assert.Equal((a, a + Vector3.right, s, scaleY), (d.cubeA.position, d.cubeB.position, t.position, t.localScale.y));
        // At 1 s cubeA is at (-2,2,0) and the target at (2,2,0) with yaw 135. At 2 s cubeA is back
        // at the origin and the target reaches (4,2,0) squashed to y 0.2.
        Host.RunFrame(1); At(up, new Vector3(2, 2, 0), 1);
        Assert.Equal(135, t.eulerAngles.y, 3);
        Host.RunFrame(1); At(Vector3.zero, end, 0.2f);
        // The target is back at the origin at full scale at 4 s, at the end again at 6 s, and at
        // the origin at 11 s with cubeA up again, so both animations repeat.
        Host.RunSeconds(2, 1); At(Vector3.zero, Vector3.zero, 1);
        Host.RunSeconds(2, 1); At(Vector3.zero, end, 0.2f);
        Host.RunSeconds(5, 1); At(up, Vector3.zero, 1);
    }

    [Fact]
    public void ReceiptKeysGoThroughObfuscator()
    {
        foreach (var type in new[] { typeof(AppleTangle), typeof(GooglePlayTangle) })
        {
            object F(string n) => type.GetField(n, Hidden).GetValue(null);
            var got = (byte[])type.GetMethod("Data").Invoke(null, null);
            var (data, order, key, result) = Obfuscator.last;
            Assert.True(data == F("data") && order == F("order") && key == (int)F("key") && result == got);
        }
    }
}

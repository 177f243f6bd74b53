// The engine's part for one level, which Unity does for the game: it sets the level up as its
// scene would and runs it frame by frame, sending the scripts their messages.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The static GameObject.scene is the whole scene, so only one Level can run at a time.
/// </summary>
public class Level
{
    public readonly GameObject player;
    public readonly SidescrollControl control;
    public readonly SmoothFollow2D cam;
    public readonly button resume;
    /// <summary>
    /// Zones that held the player in the last Touch; this set alone decides between Enter, Stay and
    /// Exit.
    /// </summary>
    readonly HashSet<Collider> inside = new HashSet<Collider>();

    public Level()
    {
        // The scene list is static, so without this clear the objects of an earlier Level would
        // keep getting Start, Update and trigger messages.
        GameObject.scene.Clear();
        var menu = new GameObject("SpeedMenu").AddComponent<sceltaVelocita>();
        menu.lento = 0.8f; menu.normale = 1; menu.veloce = 1.3f;
        // Called directly, not through Level.Start, because the menu object is cleared at once;
        // the tests expect timeScale 0.8 after resume.
        menu.Start();                    // the speed menu's first run saves `lento`
        GameObject.scene.Clear();        // then the level's scene is loaded

        var sounds = Make("Sounds", "Sounds").AddComponent<Suoni>();
        // The tests read effects 0 to 8 by index, so the bank needs at least nine clips.
        sounds.effects = Enumerable.Range(0, 10).Select(i => new AudioClip { name = "effect" + i }).ToArray();

        player = Make("Player", "Player");
        player.AddComponent<CharacterController>();
        player.AddComponent<AudioSource>();
        var c = control = player.AddComponent<SidescrollControl>();
        c.animator = player.AddComponent<Animator>();
        c.grafica = Make("Grafica");
        c.jumpButton = Make("JumpButton");
        c.attackButton = Make("AttackButton");
        c.buttonPause = Make("PauseButton").AddComponent<Button>();
        c.resumeButton = Make("ResumeButton").AddComponent<Button>();
        resume = c.resumeButton.gameObject.AddComponent<button>();
        // The host enables it to stand for the resume click.
        resume.enabled = false;
        c.pausePanel = Make("PausePanel");
        c.pause = true;                  // a level starts paused
        c.resultsPanel = Make("ResultsPanel");
        c.timeText = Text(); c.moneyText = Text(); c.specialText = Text(); c.moneteTxt = Text(); c.tempoTxt = Text();
        c.punteggi = new[] { Text(), Text(), Text() };
        c.startPoint = Make("StartPoint").transform;
        c.restartPoint = Make("RestartPoint").transform;
        c.throwPoint = Make("ThrowPoint").transform;
        // As a child of the player it follows it, so a rock always spawns at player x + 1, y + 1.
        c.throwPoint.parent = player.transform;
        c.throwPoint.localPosition = new Vector3(1, 1, 0);
        var bullet = Make("Rock", "sasso");
        bullet.AddComponent<Rigidbody>();
        c.throwObj = new[] { bullet };
        c.bulletSpeed = 600;
        c.reloadTime = 0.5f;
        c.flySpeed = 1;
        // The stars start hidden; the finish shows the ones that were won.
        c.stelle = new[] { Make("Star1", active: false), Make("Star2", active: false), Make("Star3", active: false) };
        c.stellePrese = new int[3];
        c.varStella = new[] { "Liv1Stella1", "Liv1Stella2", "Liv1Stella3" };
        c.sblocco = "Liv1";
        c.moneteLivello = "Liv1Monete";
        c.tempoMax = 15;
        c.moneteMin = 20;

        var camera = Make("Camera", "MainCamera", 0, 1);
        camera.AddComponent<AudioSource>();
        cam = c.camFollow = camera.AddComponent<SmoothFollow2D>();
        c.mainCam = camera.transform;

        foreach (float x in new[] { 4f, 6, 8, 13 })
            Zone("Untagged", x).AddComponent<money>().myVal = c.valoreMoneta;
        // Height 40 makes the checkpoint (and the Finish below) reachable at any jump height.
        c.checkPoint = new[] { Zone("checkPoint", 10, 1, 40) };
        // Height 1 lets a jump pass over it, as the example's second try does.
        Zone("deathZone", 18);
        Zone("Finish", 30, 1, 40);
    }

    public static GameObject Make(string name, string tag = "Untagged", float x = 0, float y = 0, bool active = true)
    {
        var made = new GameObject(name) { tag = tag, active = active };
        made.transform.position = new Vector3(x, y, 0);
        return made;
    }

    static Text Text() => Make("Text").AddComponent<Text>();

    /// <summary>A trigger box on the floor, centred at x.</summary>
    public GameObject Zone(string tag, float x, float width = 1, float height = 1)
    {
        // The zone's name and tag are both the tag, and it stands on the floor at y 0.
        var zone = Make(tag, tag, x);
        zone.AddComponent<BoxCollider>().size = new Vector3(width, height, 1);
        return zone;
    }

    /// <summary>Start, once on every behaviour of the scene.</summary>
    public void Start()
    {
        // The scene is copied first, since a Start may create objects; inactive objects get no
        // Start here.
        foreach (var o in GameObject.scene.ToArray()) if (o.active) o.SendMessage("Start");
    }

    /// <summary>One frame: triggers, Update on the active objects, then the running coroutines.</summary>
    public void Frame()
    {
        // Triggers come before Update, and frameCount goes up last, so a key pressed before Frame
        // reads as GetKeyDown throughout it.
        Touch();
        foreach (var o in GameObject.scene.ToArray()) if (o.active) o.SendMessage("Update");
        MonoBehaviour.RunCoroutines();
        Time.frameCount++;
    }

    public void Frames(int count)
    {
        for (int i = 0; i < count; i++) Frame();
    }

    /// <summary>The trigger messages, to both sides, as the player reaches, stays in or leaves a zone.</summary>
    void Touch()
    {
        Collider body = player.GetComponent<CharacterController>();
        Vector3 p = player.transform.position;
        foreach (var o in GameObject.scene.ToArray())
        {
            var zone = o.GetComponent<BoxCollider>();
            if (zone == null) continue;
            Vector3 d = p - o.transform.position;
            // Only the player's point is tested, and z is ignored. A zone at x 10 with width 1 and
            // height 40 holds the player for x in [9.5, 10.5] and y in [-20, 20].
            bool touching = o.active && zone.enabled && Math.Abs(d.x) <= zone.size.x / 2 && Math.Abs(d.y) <= zone.size.y / 2;
            // The first touch is added to the set (Enter); later touches find it there (Stay).
            // Remove succeeds only for a zone that was inside, so Exit is sent once and an
            // untouched zone gets nothing.
            string message = touching ? (inside.Add(zone) ? "OnTriggerEnter" : "OnTriggerStay")
                : inside.Remove(zone) ? "OnTriggerExit" : null;
            if (message == null) continue;
            player.SendMessage(message, zone);
            // Checked again after the player's handler runs, because that handler may deactivate
            // the zone; the zone then gets no message.
            if (o.active) o.SendMessage(message, body);
        }
    }
}

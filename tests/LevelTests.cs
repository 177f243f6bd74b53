/*
 * xUnit facts that play the example level through the control's public fields and pad methods,
 * then check its fields, the HUD texts, the saved PlayerPrefs and the clips the player's
 * AudioSource played. Play builds the level, lets a fact add components before Start, starts it
 * and clicks resume. Enter places a tall zone on the player and runs one frame, so Touch sends
 * OnTriggerEnter. Leave deactivates that zone and runs one frame, so only the player gets
 * OnTriggerExit. The scene, Time, Input and PlayerPrefs are static, so a fact sees the values left
 * in them when it starts.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>What the player does, through the level that the example builds and runs.</summary>
public class LevelTests : NewGame
{
    Level level;
    SidescrollControl c;
    Transform player;

    /// <summary>Builds the level, lets the test add to it, starts it and clicks resume.</summary>
    void Play(Action<Level> setup = null)
    {
        level = new Level();
        c = level.control;
        player = level.player.transform;
        setup?.Invoke(level);
        level.Start();
        level.resume.enabled = true;
        level.Frame();
    }

    void RunUntil(Func<bool> done)
    {
        // Capped at 3000 frames, which is 60 real seconds at 0.02 s each, so a condition that is
        // never met fails the assert instead of looping forever.
        for (int i = 0; i < 3000 && !done(); i++) level.Frame();
        Assert.True(done());
    }

    /// <summary>A zone around the player, touched in the next frame.</summary>
    GameObject Enter(string tag, float width = 1)
    {
        // Centred on the player's x with height 40, so Touch finds the player inside it at any
        // height from -20 to 20.
        var zone = level.Zone(tag, player.position.x, width, 40);
        level.Frame();
        return zone;
    }

    void Leave(GameObject zone)
    {
        // An inactive zone fails the touching test, so Touch sends OnTriggerExit to the player
        // once but not to the zone itself.
        zone.active = false;
        level.Frame();
    }

    int Played(int effect) => Played(GameObject.FindWithTag("Sounds").GetComponent<Suoni>().effects[effect]);

    /// <summary>
    /// Counts by reference, so a clip played twice counts 2 and a clip never played counts 0.
    /// </summary>
    int Played(AudioClip clip) => level.player.GetComponent<AudioSource>().played.Count(p => p == clip);

    [Fact]
    public void StartsPausedThenRunsWithTheHudAndTheCamera()
    {
        level = new Level();
        c = level.control;
        player = level.player.transform;
        c.startPoint.position = new Vector3(2, 0, 0);
        level.Start();
        level.Frames(5);
        // Without the resume click the level stays paused: timeScale is 0, so deltaTime is 0 and
        // the player stays on the start point.
        Assert.Equal(0, Time.timeScale);
        Assert.True(c.pause);
        Assert.False(c.resultsPanel.active);
        Assert.Equal(2, player.position.x);
        level.resume.enabled = true;
        level.Frame();
        Assert.False(c.pause);
        Assert.False(c.pausePanel.active);
        Assert.False(level.resume.enabled);
        Assert.Equal(0.8f, Time.timeScale);
        level.Frames(100);
        // After resume, deltaTime is 0.02 × 0.8 = 0.016 s. The expected x is 2 + 100 × 0.016 × 4 =
        // 8.4, which puts the coins at 4, 6 and 8 behind the player, hence "30 $".
        Assert.Equal(2 + 100 * 0.016f * 4, player.position.x, 2);
        Assert.Equal("30 $", c.moneyText.text);
        Assert.Equal("1 s", c.timeText.text);
        Assert.Equal("0/3", c.specialText.text);
        Vector3 cam = level.cam.transform.position;
        // SmoothFollow2D closes only deltaTime × smooth = 0.08 of the gap each frame, so the
        // camera trails its goal of player x + 2.5.
        Assert.InRange(cam.x, player.position.x + 1.5f, player.position.x + 2.5f);
        Assert.Equal(0, cam.y, 1);
        level.cam.locking = true;
        level.Frames(10);
        Assert.Equal(cam.x, level.cam.transform.position.x);
    }

    [Fact]
    public void JumpsDoubleJumpsAndRollsOnlyAfterALongFall()
    {
        Play();
        // Press stamps the current frameCount, and Frame increments frameCount only at its end, so
        // GetKeyDown is true during exactly this one frame.
        Input.Press(KeyCode.UpArrow);
        level.Frame();
        Input.Release(KeyCode.UpArrow);
        Assert.True(c.versionePc);
        Assert.True(c.animator.GetBool("jump"));
        level.Frame();
        Assert.True(player.position.y > 0);
        Input.Press(KeyCode.UpArrow);
        level.Frame();
        Assert.True(c.animator.GetBool("Djump"));
        // The first jump and the double jump each play their own effect once, effects 2 and 3.
        Assert.Equal(new[] { 1, 1 }, new[] { Played(2), Played(3) });
        RunUntil(() => c.character.isGrounded);
        level.Frame();
        // A landing from an ordinary jump plays no effect 8; only the landing after the drop from
        // y = 40 below plays it and sets Capriola.
        Assert.Equal(0, Played(8));
        player.position = new Vector3(player.position.x, 40, 0);
        level.Frame();
        RunUntil(() => c.character.isGrounded);
        level.Frame();
        Assert.True(c.animator.GetBool("Capriola"));
        Assert.Equal(1, Played(8));
        level.Frames(25);
        Assert.False(c.animator.GetBool("Capriola"));
    }

    [Fact]
    public void ShootsARockThenWaitsToReload()
    {
        Play();
        float x = player.position.x;
        c.AttackPad();
        level.Frame();
        // The second call comes one frame after the first, well within reloadTime 0.5 s, so the
        // test expects a single rock.
        c.AttackPad();
        level.Frame();
        var rocks = GameObject.scene.Where(o => o.name == "Rock(Clone)").ToList();
        Assert.Single(rocks);
        // The clone is placed at the throwPoint, x + 1, and gets the force bulletSpeed 600.
        Assert.Equal(x + 1, rocks[0].transform.position.x, 3);
        Assert.Equal(600, rocks[0].GetComponent<Rigidbody>().force.x);
        Assert.Equal(1, Played(6));
        // 35 frames × 0.016 s = 0.56 s, which is past the 0.5 s reload, so the next call throws a
        // second rock.
        level.Frames(35);
        c.AttackPad();
        level.Frame();
        Assert.Equal(2, GameObject.scene.Count(o => o.name == "Rock(Clone)"));
        Vector3 Shot(string zone)
        {
            Leave(Enter(zone));
            level.Frames(35);
            c.AttackPad();
            level.Frame();
            return GameObject.scene.Last(o => o.name == "Rock(Clone)").GetComponent<Rigidbody>().force;
        }
        // After a 180° turn the force is reversed on x; after cambioVerso it lies on -z.
        Assert.Equal(-600, Shot("180°pf").x);
        Assert.Equal(new Vector3(0, 0, -600), Shot("cambioVerso"));
    }

    [Fact]
    public void PauseFreezesTheGameUntilResume()
    {
        Play();
        c.Pausa();
        Assert.True(c.pausePanel.active);
        Assert.False(c.buttonPause.enabled);
        float x = player.position.x;
        level.Frames(10);
        Assert.Equal(x, player.position.x);
        // While paused, neither the player nor inGameTime moves.
        Assert.Equal(0, c.inGameTime);
        level.resume.enabled = true;
        level.Frame();
        Assert.Equal(0.8f, Time.timeScale);
        Assert.True(c.buttonPause.enabled);
    }

    [Fact]
    public void ACoinTouchedIsCountedOnceAndHidden()
    {
        Play();
        // x > 5 means only the coin at 4 has been touched: one coin of 10, effect 0 once, and that
        // coin hidden.
        RunUntil(() => player.position.x > 5);
        Assert.Equal(10, c.money);
        Assert.Equal(1, c.collectedMoney);
        Assert.Equal(1, Played(0));
        Assert.False(GameObject.scene.First(o => o.GetComponent<money>() != null).active);
    }

    [Fact]
    public void ACheckpointSavesWhatDeathGivesBack()
    {
        Play();
        c.special = 1;
        // special is set to 1 before the checkpoint at x 10, so the checkpoint records 1 special
        // and the 3 coins at 4, 6 and 8 (moneyCP).
        RunUntil(() => player.position.x > 10.5f);
        Assert.Equal(10, c.restartPoint.position.x);
        Assert.Equal(3, c.moneyCP);
        // The disabled collider no longer counts as touched in Touch, so the checkpoint fires only
        // once.
        Assert.False(c.checkPoint[0].GetComponent<BoxCollider>().enabled);
        // Raised to 2 after the checkpoint, so a later restore back to 1 shows that death brought
        // back the checkpoint's value.
        c.special = 2;
        RunUntil(() => player.position.x > 13.5f);
        Assert.Equal(40, c.money);
        RunUntil(() => c.death);
        Assert.True(c.animator.GetBool("Morte"));
        float died = player.position.x;
        // For 120 frames after death the player is held where it died; 10 more frames bring it
        // back to restartPoint x 10.
        level.Frames(120);
        Assert.Equal(died, player.position.x);
        Assert.True(c.death);
        level.Frames(10);
        Assert.False(c.animator.GetBool("Morte"));
        Assert.Equal(10, player.position.x, 1);
        RunUntil(() => !c.respawn);
        Assert.Equal(5, c.forwardSpeed);
        Assert.Equal(1, c.direction);
        // Money and coins go back to the checkpoint's 30 and 3, dropping the coin at 13 that was
        // taken after it.
        Assert.Equal(30, c.money);
        Assert.Equal(3, c.collectedMoney);
        Assert.Equal(1, c.special);
    }

    [Fact]
    public void DeathBelowMinusFourIsLavaForAShorterTime()
    {
        Play();
        player.position = new Vector3(5, -5, 0);
        // The zone at x 100 is far from the player, so Touch never reaches it; the message is sent
        // by hand with the player at y -5.
        level.player.SendMessage("OnTriggerEnter", level.Zone("deathZone", 100).GetComponent<BoxCollider>());
        level.Frames(90);
        Assert.True(c.animator.GetBool("MorteLava"));
        Assert.False(c.animator.GetBool("Morte"));
        // Below -4 the death plays MorteLava instead of Morte and the player stays at y -5; 100
        // frames end it, unlike the 130 frames of an ordinary death.
        Assert.Equal(-5, player.position.y);
        level.Frames(10);
        Assert.False(c.animator.GetBool("MorteLava"));
    }

    /// <summary>Saved values before the run, then the run from just before the Finish with `coins`.</summary>
    void Finish(int coins, int record, int[] savedStars)
    {
        PlayerPrefs.SetInt("MoneteGioco", 100);
        PlayerPrefs.SetInt("Liv1Monete", record);
        PlayerPrefs.SetInt("StelleGioco", 5);
        for (int i = 0; i < 3; i++) PlayerPrefs.SetInt("Liv1Stella" + (i + 1), savedStars[i]);
        Play();
        // The Finish zone at 30 has width 1, so the player is inside it from x 29.5, after a few
        // frames of running.
        player.position = new Vector3(29, 0, 0);
        c.money = coins;
        RunUntil(() => c.end);
        level.Frames(20);
    }

    int[] SavedStars() => Enumerable.Range(1, 3).Select(i => PlayerPrefs.GetInt("Liv1Stella" + i)).ToArray();

    [Fact]
    public void FinishScoresTheRunAndSavesABetterOne()
    {
        Finish(30, 20, new[] { 1, 0, 0 });
        // The run is expected to end with 24 coins out of the 30 set; 24$, 0 and 0/3 are the three
        // result texts.
        Assert.Equal(24, c.money);
        Assert.True(c.resultsPanel.active);
        Assert.Equal(new[] { "24$", "0", "0/3" }, c.punteggi.Select(p => p.text));
        Assert.Equal(new[] { true, true, false }, c.stelle.Select(s => s.active));
        Assert.Equal(24, PlayerPrefs.GetInt("Liv1Monete"));
        // MoneteGioco grows from 100 to 104, the 4 by which 24 beats the old record of 20.
        Assert.Equal(104, PlayerPrefs.GetInt("MoneteGioco"));
        Assert.Equal(new[] { 1, 1, 0 }, SavedStars());
        Assert.Equal(1, PlayerPrefs.GetInt("Liv1"));
        // Only the coin star is new, from saved stars [1,0,0] to [1,1,0], so StelleGioco goes from
        // 5 to 6.
        Assert.Equal(6, PlayerPrefs.GetInt("StelleGioco"));
        Assert.Equal(1, PlayerPrefs.GetInt("VideoReward"));
        Assert.Equal(1, Played(7));
    }

    [Fact]
    public void FinishKeepsARecordAndStarsThatAreNotBeaten()
    {
        Finish(20, 50, new[] { 1, 1, 1 });
        // 20 coins do not beat the record of 50, so the record, MoneteGioco and the stars stay as
        // saved, and Liv1 stays 0.
        Assert.Equal(50, PlayerPrefs.GetInt("Liv1Monete"));
        Assert.Equal(100, PlayerPrefs.GetInt("MoneteGioco"));
        Assert.Equal(new[] { 1, 1, 1 }, SavedStars());
        Assert.Equal(0, PlayerPrefs.GetInt("Liv1"));
        Assert.Equal(5, PlayerPrefs.GetInt("StelleGioco"));
    }

    [Fact]
    public void AllSpecialsWinTheThirdStarAndAFreeLevelSavesNoRecord()
    {
        PlayerPrefs.SetInt("MoneteGioco", 100);
        Play();
        c.freeLevel = true;
        c.special = 3;
        c.money = 100;
        player.position = new Vector3(29, 0, 0);
        RunUntil(() => c.end);
        level.Frame();
        // special 3 of 3 wins the third star; with freeLevel set, no coin record is saved and
        // MoneteGioco stays 100.
        Assert.True(c.stelle[2].active);
        Assert.Equal(0, PlayerPrefs.GetInt("Liv1Monete"));
        Assert.Equal(100, PlayerPrefs.GetInt("MoneteGioco"));
        Assert.Equal(3, PlayerPrefs.GetInt("StelleGioco"));
    }

    [Fact]
    public void TurnZonesTurnThePlayerAndLockTheCamera()
    {
        Play();
        // Each zone is entered and left before the next, so only one turn is in effect at a time:
        // 180°pf turns to -1, 180°lock turns back and locks the camera, 180°end turns again and
        // unlocks it.
        Leave(Enter("180°pf"));
        Assert.Equal(-1, c.direction);
        Assert.Equal(180, player.eulerAngles.y);
        Leave(Enter("180°lock"));
        Assert.Equal(1, c.direction);
        Assert.True(level.cam.locking);
        Leave(Enter("180°end"));
        Assert.Equal(-1, c.direction);
        Assert.False(level.cam.locking);
    }

    [Fact]
    public void RoadsChangeTheRunAndTheJump()
    {
        Play();
        var down = Enter("downRoad", 100);
        level.Frames(300);
        // Standing in a wide downRoad, forwardSpeed rises to about 12; leaving it restores 5 and
        // throws the player upward within 3 frames.
        Assert.InRange(c.forwardSpeed, 12, 12.1f);
        Leave(down);
        Assert.Equal(5, c.forwardSpeed);
        level.Frames(3);
        Assert.True(player.position.y > 0);
        var up = Enter("upRoad");
        // upRoad raises jumpSpeed from 15 to 17 only while the player is inside it.
        Assert.Equal(17, c.jumpSpeed);
        Leave(up);
        Assert.Equal(15, c.jumpSpeed);
    }

    [Fact]
    public void ZonesSwapTheAxisTeleportAndRaiseAppari()
    {
        Play();
        float x = player.position.x;
        Leave(Enter("cambioVerso"));
        level.Frames(5);
        // cambioVerso moves the run onto z: the graphics turn to 90°, x stays fixed and z grows; a
        // second zone switches back and turns them to 180°.
        Assert.True(c.cambiaVerso);
        Assert.Equal(90, c.grafica.transform.localEulerAngles.y);
        Assert.Equal(x, player.position.x);
        Assert.True(player.position.z > 0);
        Leave(Enter("cambioVerso"));
        Assert.False(c.cambiaVerso);
        Assert.Equal(180, c.grafica.transform.localEulerAngles.y);
        RunUntil(() => player.position.z == 0);
        c.restartPoint.position = new Vector3(-3, 0, 0);
        level.cam.locking = true;
        Enter("teletrasporto");
        // teletrasporto moves the player to restartPoint, and the locked camera is expected at
        // -1.5.
        Assert.InRange(player.position.x, -3, -2.9f);
        Assert.Equal(-1.5f, level.cam.transform.position.x);
        Enter("appari");
        Assert.True(c.appari);
    }

    [Fact]
    public void WallsAreClimbedAndLaddersStepped()
    {
        Play();
        Enter("wallA");
        var wall = Enter("wall");
        level.Frames(5);
        Assert.True(c.animator.GetBool("Arrampicata"));
        // While climbing, the speed drops to 2, jumping is blocked and the vertical velocity
        // equals velocitaArrampicata; leaving the wall restores all three.
        Assert.Equal(2, c.forwardSpeed);
        Assert.False(c.canJump);
        Assert.Equal(c.velocitaArrampicata, c.velocity.y);
        Assert.True(player.position.y > 0);
        Leave(wall);
        Assert.Equal(5, c.forwardSpeed);
        Assert.True(c.canJump);
        Assert.False(c.animator.GetBool("Arrampicata"));
        Enter("scalata", 100);
        Assert.Equal(2, c.scala);
        c.JumpPad();
        level.Frame();
        // On a ladder the jump pad sets scala to 1 and three attack presses take it to 3, with
        // effect 4 played along the way.
        Assert.Equal(1, c.scala);
        for (int i = 0; i < 3; i++)
        {
            c.AttackPad();
            level.Frame();
        }
        Assert.Equal(3, c.scala);
        level.Frames(10);
        Assert.True(Played(4) > 0);
    }

    [Fact]
    public void FlyingClimbsWhileJumpIsHeldAndLandingSendsBack()
    {
        Play();
        c.money = 20;
        c.collectedMoney = 2;
        c.restartPoint.position = new Vector3(-5, 0, 0);
        c.fly = true;
        Input.Press(KeyCode.UpArrow);
        level.Frames(40);
        // Flying with the key held gives gravityMultipler -1.2, which lifts the player; on release
        // it becomes 0.05.
        Assert.Equal(-1.2f, c.gravityMultipler);
        Assert.True(player.position.y > 1);
        Input.Release(KeyCode.UpArrow);
        level.Frames(45);
        Assert.Equal(0.05f, c.gravityMultipler);
        RunUntil(() => player.position.x < -4);
        // Landing sends the player back toward restartPoint -5 and empties money and
        // collectedMoney.
        Assert.Equal(0, c.money);
        Assert.Equal(0, c.collectedMoney);
    }

    [Fact]
    public void FlyingMachineSetsThePlayerAndSwimsRight()
    {
        Play(l =>
        {
            var machine = l.player.AddComponent<MacchinaVolante>();
            machine.speed = 0.1f; machine.jump = 9; machine.airMult = 0.5f; machine.forwards = 0; machine.flysp = 0.3f;
        });
        // MacchinaVolante's values appear on the control after Start, while bulletSpeed keeps the
        // level's 600.
        Assert.Equal(new[] { 9f, 0.5f, 0f, 0.3f }, new[] { c.jumpSpeed, c.inAirMultiplier, c.forwardSpeed, c.flySpeed });
        Assert.Equal(600, c.bulletSpeed);
        Assert.True(c.fly);
        c.nuoto = true;
        player.position = new Vector3(3, 5, 0);
        level.Frame();
        // Swimming moves the player between 0.1 and 0.15 to the right in one frame; with Space
        // held, x does not change.
        Assert.InRange(player.position.x, 3.1f, 3.15f);
        float x = player.position.x;
        Input.Press(KeyCode.Space);
        level.Frame();
        Assert.Equal(x, player.position.x);
    }

    [Fact]
    public void VineHoldsThePlayerWhileItSlidesAndLetsGoOnJump()
    {
        liana vine = null;
        Play(l =>
        {
            var zone = l.Zone("liana", 3, 1, 80);
            vine = zone.AddComponent<liana>();
            vine.pin = Level.Make("Pin").transform;
            vine.pin.parent = zone.transform;
            vine.anim = zone.AddComponent<Animation>();
            vine.sound = new AudioClip();
            vine.scivola = 0.5f;
            vine.box = new[] { Level.Make("Box", x: 100).AddComponent<BoxCollider>(), Level.Make("Box", x: 100).AddComponent<BoxCollider>() };
        });
        RunUntil(() => vine.entrata);
        // Once grabbed, the vine stops the run and the fly speed and sets the camera's mult to -1;
        // the player is placed at x 2.7.
        Assert.Equal(new[] { 0f, 0f, -1f }, new[] { c.forwardSpeed, c.flySpeed, level.cam.mult });
        Assert.True(vine.anim.isPlaying);
        Assert.Equal(2.7f, player.position.x, 3);
        level.Frames(60);
        Assert.True(c.animator.GetBool("Liana"));
        Assert.InRange(vine.pin.localPosition.y, -19.8f, -19.3f);
        // The player rides the pin as it slides down, and the vine sound plays again after 40 more
        // frames.
        Assert.Equal(vine.pin.position.y, player.position.y);
        Assert.Equal(1, Played(vine.sound));
        level.Frames(40);
        Assert.Equal(2, Played(vine.sound));
        c.JumpPad();
        level.Frame();
        Assert.Equal(5, c.forwardSpeed);
        // Jumping off restores speed 5 and launches with (4, jumpSpeed - 1, 0); the vine is
        // untagged and its boxes disabled until the camera's mult returns to 2.5.
        Assert.Equal(new Vector3(4, c.jumpSpeed - 1, 0), c.velocity);
        Assert.Equal("Untagged", vine.tag);
        Assert.False(vine.box[0].enabled);
        RunUntil(() => level.cam.mult == 2.5f);
        Assert.Equal("liana", vine.tag);
    }

    [Fact]
    public void StalactiteFallsOnceWhenHitAndGoesBackWhenThePlayerDies()
    {
        stalatite stalactite = null;
        Play(l =>
        {
            stalactite = Level.Make("Stalactite", x: 50).AddComponent<stalatite>();
            stalactite.PosUpY = 5; stalactite.PosDownY = 1; stalactite.fallSpeed = 0.5f;
            stalactite.sound = new AudioClip();
        });
        Assert.Equal(5, stalactite.transform.position.y);
        var hit = new Collision { collider = Level.Make("Rock", "sasso", 100).AddComponent<BoxCollider>() };
        stalactite.gameObject.SendMessage("OnCollisionEnter", hit);
        level.Frames(3);
        // Hit once, the stalactite falls 0.5 per frame, from 5 to 3.5 in 3 frames.
        Assert.Equal(3.5f, stalactite.transform.position.y);
        Leave(Enter("deathZone"));
        // A death puts it back at PosUpY 5, and it stays there after the respawn.
        Assert.Equal(5, stalactite.transform.position.y);
        RunUntil(() => !c.death);
        level.Frames(3);
        Assert.Equal(5, stalactite.transform.position.y);
        stalactite.gameObject.SendMessage("OnCollisionEnter", hit);
        level.Frames(10);
        stalactite.gameObject.SendMessage("OnCollisionEnter", hit);
        level.Frames(3);
        // After the first hit following the respawn it falls all the way to PosDownY 1; the second
        // hit plays no extra sound, so the sound count is 2.
        Assert.Equal(1, stalactite.transform.position.y);
        Assert.Equal(2, Played(stalactite.sound));
    }
}

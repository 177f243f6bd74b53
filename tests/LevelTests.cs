using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The player's jobs, through the level that the example builds and runs.</summary>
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
        for (int i = 0; i < 3000 && !done(); i++) level.Frame();
        Assert.True(done());
    }

    /// <summary>A zone around the player, touched in the next frame.</summary>
    GameObject Enter(string tag, float width = 1)
    {
        var zone = level.Zone(tag, player.position.x, width, 40);
        level.Frame();
        return zone;
    }

    void Leave(GameObject zone)
    {
        zone.active = false;
        level.Frame();
    }

    int Played(int effect) => Played(GameObject.FindWithTag("Sounds").GetComponent<Suoni>().effects[effect]);

    int Played(AudioClip clip) => level.player.GetComponent<AudioSource>().played.Count(p => p == clip);

    [Fact]
    public void StartsPausedThenRunsWithTheHudAndTheCamera()
    {
        level = new Level();
        c = level.control;
        c.startPoint.position = new Vector3(2, 0, 0);
        level.Start();
        level.Frames(5);
        Assert.Equal(0, Time.timeScale);
        Assert.True(c.pause);
        Assert.False(c.resultsPanel.active);
        Assert.Equal(2, level.player.transform.position.x);
        level.resume.enabled = true;
        level.Frame();
        Assert.False(c.pause);
        Assert.False(c.pausePanel.active);
        Assert.False(level.resume.enabled);
        Assert.Equal(0.8f, Time.timeScale);
        level.Frames(100);
        Assert.Equal(2 + 100 * 0.016f * 4, level.player.transform.position.x, 2);
        Assert.Equal("30 $", c.moneyText.text);
        Assert.Equal("1 s", c.timeText.text);
        Assert.Equal("0/3", c.specialText.text);
        Vector3 cam = level.cam.transform.position;
        Assert.InRange(cam.x, level.player.transform.position.x + 1.5f, level.player.transform.position.x + 2.5f);
        Assert.Equal(0, cam.y, 1);
        level.cam.locking = true;
        level.Frames(10);
        Assert.Equal(cam.x, level.cam.transform.position.x);
    }

    [Fact]
    public void JumpsDoubleJumpsAndRollsOnlyAfterALongFall()
    {
        Play();
        Input.Press(KeyCode.UpArrow);
        level.Frame();
        Input.Release(KeyCode.UpArrow);
        Assert.True(c.versionePc);
        Assert.True(level.control.animator.GetBool("jump"));
        level.Frame();
        Assert.True(player.position.y > 0);
        Input.Press(KeyCode.UpArrow);
        level.Frame();
        Assert.True(c.animator.GetBool("Djump"));
        Assert.Equal(new[] { 1, 1 }, new[] { Played(2), Played(3) });
        RunUntil(() => c.character.isGrounded);
        level.Frame();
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
        c.AttackPad();
        level.Frame();
        var rocks = GameObject.scene.Where(o => o.name == "Rock(Clone)").ToList();
        Assert.Single(rocks);
        Assert.Equal(x + 1, rocks[0].transform.position.x, 3);
        Assert.Equal(600, rocks[0].GetComponent<Rigidbody>().force.x);
        Assert.Equal(1, Played(6));
        level.Frames(35);
        c.AttackPad();
        level.Frame();
        Assert.Equal(2, GameObject.scene.Count(o => o.name == "Rock(Clone)"));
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
        RunUntil(() => player.position.x > 10.5f);
        Assert.Equal(10, c.restartPoint.position.x);
        Assert.Equal(3, c.moneyCP);
        Assert.False(c.checkPoint[0].GetComponent<BoxCollider>().enabled);
        c.special = 2;
        RunUntil(() => player.position.x > 13.5f);
        Assert.Equal(40, c.money);
        RunUntil(() => c.death);
        Assert.True(c.animator.GetBool("Morte"));
        float died = player.position.x;
        level.Frames(120);
        Assert.Equal(died, player.position.x);
        Assert.True(c.death);
        level.Frames(10);
        Assert.False(c.animator.GetBool("Morte"));
        Assert.Equal(10, player.position.x, 1);
        RunUntil(() => !c.respawn);
        Assert.Equal(5, c.forwardSpeed);
        Assert.Equal(1, c.direction);
        Assert.Equal(30, c.money);
        Assert.Equal(3, c.collectedMoney);
        Assert.Equal(1, c.special);
    }

    [Fact]
    public void DeathBelowMinusFourIsLavaForAShorterTime()
    {
        Play();
        player.position = new Vector3(5, -5, 0);
        level.player.SendMessage("OnTriggerEnter", level.Zone("deathZone", 100).GetComponent<BoxCollider>());
        level.Frames(90);
        Assert.True(c.animator.GetBool("MorteLava"));
        Assert.False(c.animator.GetBool("Morte"));
        Assert.Equal(-5, player.position.y);
        level.Frames(10);
        Assert.False(c.animator.GetBool("MorteLava"));
    }
}

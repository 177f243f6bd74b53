/*
 * These tests drive the game's menu and trigger scripts against the shared scene, PlayerPrefs and
 * Time. Every test class derives from NewGame, and xUnit builds a new instance for each fact, so
 * the base constructor wipes that global state before each test runs. Each test builds its objects
 * with the shared helpers, fills the public fields, and calls lifecycle or button methods
 * directly. Then it reads back PlayerPrefs values, active flags and component state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a new game: an empty scene, no saved values, time running.</summary>
public abstract class NewGame
{
    /// <summary>
    /// The reset must run before each test body, because several tests read a PlayerPrefs key that
    /// is unset and expect 0.
    /// </summary>
    protected NewGame()
    {
        GameObject.scene.Clear();
        PlayerPrefs.DeleteAll();
        // The tutorial test leaves timeScale at 1.5 after setting it to 0, so it is set back to
        // normal speed here.
        Time.timeScale = 1;
        // Releases both keys in case an earlier test left them held.
        Input.Release(KeyCode.UpArrow);
        Input.Release(KeyCode.Space);
    }

    /// <summary>
    /// The inactive option lets tests create panels hidden, so a later active check proves the
    /// script showed them.
    /// </summary>
    protected static GameObject Make(string name = "Object", bool active = true) => Level.Make(name, active: active);

    /// <summary>
    /// Objects are named Item0 to Item(count-1), and a count of 0 gives an empty array.
    /// </summary>
    protected static GameObject[] Many(int count, bool active = true) => Enumerable.Range(0, count).Select(i => Make("Item" + i, active)).ToArray();

    /// <summary>
    /// The tag is the only thing set on the collider, and it is passed to OnTriggerEnter to test
    /// how scripts filter by the other object's tag.
    /// </summary>
    protected static Collider Body(string tag) => new GameObject(tag) { tag = tag }.AddComponent<BoxCollider>();
}

public class MenuTests : NewGame
{
    [Fact]
    public void PressurePlatePlaysTheBridgeOnlyForABox()
    {
        var plate = Make().AddComponent<pulsante>();
        plate.ponte = Make().AddComponent<Animation>();
        // SendMessage calls OnTriggerEnter by name, and the "Player" tag must not start the
        // animation.
        plate.gameObject.SendMessage("OnTriggerEnter", Body("Player"));
        Assert.False(plate.ponte.isPlaying);
        // Only the "cassa" tag plays ponte.
        plate.gameObject.SendMessage("OnTriggerEnter", Body("cassa"));
        Assert.True(plate.ponte.isPlaying);
    }

    [Fact]
    public void AdTriggerShowsThePanelToThePlayer()
    {
        var trigger = Make().AddComponent<pubblicitaTrigger>();
        trigger.ads = Make("Ads", false);
        trigger.gameObject.SendMessage("OnTriggerEnter", Body("Player"));
        Assert.True(trigger.ads.active);
    }

    [Fact]
    public void TutorialFreezesTimeAndCloseResumesAtTheSavedSpeed()
    {
        // The saved speed is 1.5, not 1, so the later check shows Chiudi restores the stored value
        // rather than a fixed one.
        PlayerPrefs.SetFloat("velocita", 1.5f);
        var tutorial = Make().AddComponent<tutorial>();
        tutorial.pannello = Make("Panel", false);
        tutorial.gameObject.SendMessage("OnTriggerEnter", Body("Player"));
        Assert.True(tutorial.pannello.active);
        // Time is frozen while the panel is open.
        Assert.Equal(0, Time.timeScale);
        tutorial.Chiudi();
        Assert.Equal(1.5f, Time.timeScale);
        Assert.False(tutorial.gameObject.active);
    }

    [Fact]
    public void SpeedChoiceFollowsTheStars()
    {
        var menu = Make().AddComponent<sceltaVelocita>();
        menu.lento = 0.8f; menu.normale = 1; menu.veloce = 1.3f;
        // Index 3 of velNorm and velVel carries the button whose enabled state is checked.
        menu.velLen = Many(2); menu.velNorm = Many(4); menu.velVel = Many(4);
        var normalButton = menu.velNorm[3].AddComponent<Button>();
        var fastButton = menu.velVel[3].AddComponent<Button>();
        // With no stars saved, Start writes lento (0.8) as velocita.
        menu.Start();
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("velocita"));
        PlayerPrefs.SetInt("StelleGioco", 17);
        menu.velNorm[0].active = false;
        // At 17 stars Normale leaves the speed at 0.8, yet velNorm[0] is active again afterwards.
        menu.Normale();
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("velocita"));
        Assert.True(menu.velNorm[0].active);
        menu.Update();
        Assert.False(normalButton.enabled);
        // The step from 17 to 18 stars is what enables the normal button.
        PlayerPrefs.SetInt("StelleGioco", 18);
        menu.Update();
        Assert.True(normalButton.enabled);
        Assert.True(menu.velNorm[1].active);
        menu.Normale();
        // At 18 stars Veloce has no effect: the speed stays at normale (1) and the fast button
        // stays disabled.
        menu.Veloce();
        menu.Update();
        Assert.Equal(1f, PlayerPrefs.GetFloat("velocita"));
        Assert.True(menu.velLen[1].active);
        Assert.False(menu.velLen[0].active);
        Assert.False(fastButton.enabled);
        // At 100 stars Veloce takes effect and velocita becomes 1.3.
        PlayerPrefs.SetInt("StelleGioco", 100);
        menu.Veloce();
        menu.Update();
        Assert.Equal(1.3f, PlayerPrefs.GetFloat("velocita"));
        Assert.True(menu.velVel[0].active);
    }

    [Fact]
    public void BonusLevelIsBoughtOnlyWithEnoughCoins()
    {
        var offer = Make().AddComponent<LivelloBonus>();
        offer.BottoneLivello = Make("Level", false);
        offer.moneteRichieste = 100;
        offer.sblocco = "Bonus";
        // 99 coins is one short of moneteRichieste, so nothing is spent or unlocked.
        PlayerPrefs.SetInt("MoneteGioco", 99);
        offer.Compra();
        offer.Update();
        Assert.Equal(99, PlayerPrefs.GetInt("MoneteGioco"));
        Assert.False(offer.BottoneLivello.active);
        // 130 coins minus the price of 100 leaves 30, sblocco's key becomes 1, and the offer's own
        // object is hidden.
        PlayerPrefs.SetInt("MoneteGioco", 130);
        offer.Compra();
        offer.Update();
        Assert.Equal(30, PlayerPrefs.GetInt("MoneteGioco"));
        Assert.Equal(1, PlayerPrefs.GetInt("Bonus"));
        Assert.True(offer.BottoneLivello.active);
        Assert.False(offer.gameObject.active);
    }

    [Fact]
    public void ZoneUnlocksFromItsStars()
    {
        var zone = Make().AddComponent<sbloccoLivelli>();
        // One instance uses sparisci with a grafica object, and the other uses bloccaBottone, so
        // both ways of locking are checked.
        zone.zonaBlocchi = "Zona2"; zone.stelleMin = 10; zone.sparisci = true;
        zone.livelliBloccati = Many(2, false);
        zone.grafica = Make("Lock");
        var buttons = Make().AddComponent<sbloccoLivelli>();
        buttons.zonaBlocchi = "Zona2b"; buttons.stelleMin = 10; buttons.bloccaBottone = true;
        buttons.livelliBloccati = Many(1);
        var levelButton = buttons.livelliBloccati[0].AddComponent<Button>();
        PlayerPrefs.SetInt("StelleGioco", 9);
        zone.Update(); buttons.Update();
        Assert.Equal(0, PlayerPrefs.GetInt("Zona2"));
        Assert.False(zone.livelliBloccati[1].active);
        Assert.True(zone.grafica.active);
        Assert.False(levelButton.enabled);
        // Exactly stelleMin (10) unlocks, so the limit is inclusive.
        PlayerPrefs.SetInt("StelleGioco", 10);
        zone.Update(); buttons.Update();
        Assert.Equal(1, PlayerPrefs.GetInt("Zona2"));
        Assert.True(zone.livelliBloccati.All(l => l.active));
        Assert.False(zone.grafica.active);
        Assert.True(levelButton.enabled);
        Assert.True(buttons.livelliBloccati[0].active);
    }

    [Fact]
    public void TotalsShowCoinsStarsAndTheUnlockedLevelsOfEachZone()
    {
        var totals = Make().AddComponent<sbloccototale>();
        Text NewText() => Make().AddComponent<Text>();
        totals.testoMonete = NewText(); totals.testoStelle = NewText();
        totals.testoLiv1 = NewText(); totals.testoLiv2 = NewText(); totals.testoLiv3 = NewText();
        totals.Liv1 = new[] { "L1", "L2" }; totals.Liv2 = new[] { "L3" }; totals.Liv3 = new[] { "L4", "L5", "L6" };
        // Liv1 has both keys set, giving 2; Liv2's L3 is unset, giving 0; and Liv3 has L4 and L6
        // set, giving 2.
        foreach (var level in new[] { "L1", "L2", "L4", "L6" }) PlayerPrefs.SetInt(level, 1);
        totals.Start();
        // Coins and stars are written after Start but appear after Update, so Update reads them
        // again.
        PlayerPrefs.SetInt("MoneteGioco", 250);
        PlayerPrefs.SetInt("StelleGioco", 7);
        totals.Update();
        Assert.Equal(new[] { "2", "0", "2" }, new[] { totals.testoLiv1.text, totals.testoLiv2.text, totals.testoLiv3.text });
        Assert.Equal("250", totals.testoMonete.text);
        Assert.Equal("7", totals.testoStelle.text);
    }

    [Fact]
    public void ZoneStarsShowTheFlagsThatAreSet()
    {
        var stars = Make().AddComponent<stelleZona>();
        stars.varStelle = new[] { "S1", "S2", "S3" };
        // The stelle array has the same length as varStelle.
        stars.stelle = new int[3];
        stars.imgStelle = Many(3, false);
        PlayerPrefs.SetInt("S1", 1);
        PlayerPrefs.SetInt("S3", 1);
        stars.Update();
        // Only S1 and S3 are set, so image 0 and image 2 are shown.
        Assert.Equal(new[] { true, false, true }, stars.imgStelle.Select(i => i.active));
    }

    [Fact]
    public void StoryShowsEachPictureThenStartsOver()
    {
        var story = Make().AddComponent<storia>();
        // The Image on the story object itself receives each sprite.
        var image = story.gameObject.AddComponent<Image>();
        story.Scene = new[] { new Sprite(), new Sprite() };
        story.bottone = Make().AddComponent<Button>();
        story.bottone.interactable = false;
        story.Start();
        story.Cambio();
        Assert.Same(story.Scene[0], image.sprite);
        story.Cambio();
        Assert.Same(story.Scene[1], image.sprite);
        Assert.True(story.gameObject.active);
        // A third call wraps back to the first picture, makes bottone interactable, and hides the
        // story.
        story.Cambio();
        Assert.Same(story.Scene[0], image.sprite);
        Assert.True(story.bottone.interactable);
        Assert.False(story.gameObject.active);
    }

    [Fact]
    public void TitleShowsOnceAfterAnotherSceneArmsIt()
    {
        var title = Make().AddComponent<titolo>();
        title.visualizzaTitolo = true;
        // With the key unset, a titolo that has visualizzaTitolo set hides itself.
        title.Start();
        Assert.False(title.gameObject.active);
        // A second titolo, with visualizzaTitolo left false, sets the "titolo" key to 1 in its
        // Start.
        Make().AddComponent<titolo>().Start();
        Assert.Equal(1, PlayerPrefs.GetInt("titolo"));
        // Once the key is set, the first title shows and clears the key, so it appears only once.
        title.Start();
        Assert.True(title.gameObject.active);
        Assert.Equal(0, PlayerPrefs.GetInt("titolo"));
    }

    [Fact]
    public void ResetErasesEverySavedValue()
    {
        var reset = Make().AddComponent<t>();
        PlayerPrefs.SetInt("MoneteGioco", 50);
        reset.Update();
        Assert.Equal(50, PlayerPrefs.GetInt("MoneteGioco"));
        // velocita is stored as 0.8 here, so the final check for 1 does not match the value
        // written.
        PlayerPrefs.SetFloat("velocita", 0.8f);
        reset.resettare = true;
        reset.Update();
        Assert.Equal(0, PlayerPrefs.GetInt("MoneteGioco"));
        Assert.Equal(1, PlayerPrefs.GetFloat("velocita"));
    }
}

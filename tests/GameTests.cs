/*
 * Drives the game scene through Program.Launch and Program.Act with typed actions (tap, drag,
 * slide, wait, mouse), then checks object visibility, texts, sprites, PlayerPrefs values and
 * console lines. The constructor sends Console output to a StringWriter, clears the saved
 * preferences and launches, so every test starts from empty prefs. Relaunch writes chosen prefs
 * first and launches again, standing in for a restart with saved data. The helpers find objects by
 * name, preferring an active one, and read back what the player would see.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the scene of example/ with the typed actions of the README, from cleared
/// PlayerPrefs, and checks what the player is shown.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own writer, and Printed
    /// counts only lines written since that test's constructor, including the first launch.
    /// </summary>
    private readonly StringWriter _output = new StringWriter();

    public GameTests()
    {
        Console.SetOut(_output);
        // PlayerPrefs is static and kept in a file in the working folder, so without this a test
        // would inherit whatever earlier tests saved.
        PlayerPrefs.DeleteAll();
        Program.Launch(false);
    }

    /// <summary>
    /// GameObject.Find returns only an active object, so this throws a NullReferenceException when
    /// no active GameManager exists.
    /// </summary>
    private static GameManager Gm => GameObject.Find("GameManager").GetComponent<GameManager>();

    private static void Play(params string[] actions)
    {
        foreach (string action in actions)
            Program.Act(action);
    }

    /// <summary>
    /// Nothing is cleared here: values saved earlier in the same test stay, and the given ones are
    /// written before the launch so the scene reads them at startup.
    /// </summary>
    private static void Relaunch(params (string key, int value)[] saved)
    {
        foreach ((string key, int value) in saved)
            PlayerPrefs.SetInt(key, value);
        Program.Launch(false);
    }

    /// <summary>
    /// One full ball round: after the 4.1-second wait each of the three sliders is pushed to its
    /// end, with 4.6-second waits between them and a final half second for the last one to finish.
    /// </summary>
    private static void PlayRound() => Play("wait 4.1", "slide Slider1 1", "wait 4.6", "slide Slider2 1", "wait 4.6", "slide Slider3 1", "wait 0.5");

    /// <summary>The active object of that name, or else the first one.</summary>
    private static GameObject Obj(string name) => GameObject.Find(name) ?? Engine.Objects.First(o => o.name == name);

    /// <summary>
    /// activeInHierarchy makes an object count as hidden when any parent is inactive, even if its
    /// own flag is set; where only the object's own flag matters, the tests read activeSelf
    /// directly, as for Lock1.
    /// </summary>
    private static bool Shown(string name) => Obj(name).activeInHierarchy;

    private static string TextOf(string name) => Obj(name).GetComponent<Text>().text;

    /// <summary>
    /// A disabled renderer reads as null, the same as a renderer with no sprite, so the tests use
    /// null to mean that nothing is worn on that part.
    /// </summary>
    private static string Worn(string name)
    {
        SpriteRenderer drawing = Obj(name).GetComponent<SpriteRenderer>();
        return drawing.enabled ? drawing.sprite?.name : null;
    }

    /// <summary>
    /// Gives the names of active objects with the prefix in the order Engine.Objects lists them;
    /// with "Step", a result of just "Step0" means only the first tutorial step is visible.
    /// </summary>
    private static string[] ShownOf(string prefix) => Engine.Objects.Where(o => o.name.StartsWith(prefix) && o.activeInHierarchy).Select(o => o.name).ToArray();

    /// <summary>
    /// Counts whole lines equal to the text; TrimEnd removes the carriage return that Split('\n')
    /// leaves on Windows line endings, and lines that merely contain the text are not counted.
    /// </summary>
    private int Printed(string line) => _output.ToString().Split('\n').Count(l => l.TrimEnd() == line);

    [Fact]
    public void StartShowsSavedSpinsAndCoinsAndStartsTheAds()
    {
        Assert.Equal("3", TextOf("Spins"));
        Assert.Equal("0", TextOf("Coins"));
        Assert.Equal(1, Printed("Ads: started"));
        // The video adds 500 coins and the round uses one spin; the relaunch then checks that both
        // were saved and not merely displayed.
        Play("tap Figure0", "tap WatchVideo", "tap BallButton");
        PlayRound();

        Relaunch();
        Assert.Equal("2", TextOf("Spins"));
        Assert.Equal("500", TextOf("Coins"));
    }

    [Fact]
    public void TextsAreRussianOnlyWhenTheSystemLanguageIsRussian()
    {
        // LC_ALL is the first variable the systemLanguage stub reads, so setting it decides the
        // language whatever LANG holds; the old value is restored in finally because the variable
        // is process-wide.
        string locale = Environment.GetEnvironmentVariable("LC_ALL");
        try
        {
            Environment.SetEnvironmentVariable("LC_ALL", "ru_RU.UTF-8");
            Relaunch();
            Play("tap Figure1");
            Assert.Equal("Одень куклу", TextOf("Title"));
            Assert.Equal("Посмотреть видео, чтобы открыть фигурку?", TextOf("QuestionText"));

            // A de locale starts with neither "ru" nor "en", so systemLanguage gives Unknown, and
            // English texts are expected.
            Environment.SetEnvironmentVariable("LC_ALL", "de_DE.UTF-8");
            Relaunch();
            Play("tap Figure1");
            Assert.Equal("Dress the doll", TextOf("Title"));
            Assert.Equal("Watch a video to unlock this figure?", TextOf("QuestionText"));
        }
        finally
        {
            Environment.SetEnvironmentVariable("LC_ALL", locale);
        }
    }

    [Fact]
    public void FreeFigureStartsTheGameAndAVideoUnlocksALockedOne()
    {
        Play("tap Figure0");
        Assert.True(Shown("StartGame"));
        Assert.Equal("BearPink", Worn("Figure"));
        Assert.Equal("BearPink", Obj("Task").GetComponent<Image>().sprite.name);

        Relaunch();
        // Confirming the video saves the unlock under "selectBearDr" followed by the figure index,
        // here selectBearDr1.
        Play("tap Figure1", "tap Yes", "tap Play");
        Assert.Equal(1, PlayerPrefs.GetInt("selectBearDr1"));
        Assert.False(Obj("Lock1").activeSelf);
        Assert.Equal("BearGreen", Worn("Figure"));
    }

    [Fact]
    public void LockedFigureDollAndGarmentCannotBeUsed()
    {
        Play("tap Figure1");
        Assert.False(Shown("Game"));
        Play("tap No", "tap Play");
        Assert.Equal("BearPink", Worn("Figure"));

        // The first DressButton press leads to the ball screen, and Home then returns, so the
        // second press reaches the dress screen for the drag and tap.
        Play("tap DressButton", "tap Home", "tap DressButton", "drag Cap 300 700", "tap LolBlue");
        Assert.Null(Worn("DollHead"));
        Assert.Equal("LolRed", Worn("Doll"));
        Assert.Equal(Color.black, Obj("Cap").GetComponent<Image>().color);
        Assert.Equal(Color.black, Obj("LolBlue").GetComponent<Image>().color);
    }

    [Fact]
    public void ScreenChangesShowAndHideTheirObjectsWithAds()
    {
        // With the tutorial marked finished, its redirects are skipped; the expected three
        // interstitials are counted over all output since the constructor, both launches included.
        Relaunch(("_isProgressTutorial", 1));
        Play("tap Figure0");
        Assert.False(Shown("Menu"));
        Assert.True(Shown("LearnCanvas"));
        Play("tap BallButton");
        Assert.True(Shown("BallScreen"));
        Assert.False(Shown("StartGame"));
        Play("tap ToDress");
        Assert.True(Shown("DressScreen"));
        Assert.False(Shown("BallScreen"));
        Play("tap Home");
        Assert.True(Shown("StartGame"));
        Assert.False(Shown("DressScreen"));
        Play("tap BackButton");
        Assert.True(Shown("Menu"));
        Assert.False(Shown("Game"));
        Assert.False(Shown("Tutorial"));
        Assert.Equal(3, Printed("Ad shown: interstitial"));
    }

    [Fact]
    public void FirstDressGoesToTheBallOnceAndOnlyDuringTheTutorial()
    {
        Play("tap Figure0", "tap DressButton");
        Assert.True(Shown("BallScreen"));
        Assert.False(Shown("DressScreen"));
        Play("tap Home", "tap DressButton");
        Assert.True(Shown("DressScreen"));

        Relaunch(("_isProgressTutorial", 1));
        Play("tap Figure0", "tap DressButton");
        Assert.True(Shown("DressScreen"));
    }

    [Fact]
    public void BallRoundWinsAHeadBodyFootAndDollAndUsesASpin()
    {
        Play("tap Figure0", "tap BallButton");
        PlayRound();

        foreach ((string circle, string prefix) in new[] { ("HeadCircle", "_buttonsSelectShop"), ("BodyCircle", "_buttonsSelectShop"), ("FootCircle", "_buttonsSelectShop"), ("GirlCircle", "selectBearDr") })
        {
            Assert.True(Shown(circle));
            // The pref key is built from the sprite each circle shows: a head circle showing Crown
            // requires _buttonsSelectShopCrown to be 1.
            Assert.Equal(1, PlayerPrefs.GetInt(prefix + Obj(circle).GetComponent<Image>().sprite.name));
        }
        Assert.Empty(ShownOf("Layer"));
        Assert.Equal("2", TextOf("Spins"));
        // The spin count is stored under this key, so one round takes it from 3 to 2.
        Assert.Equal(2, PlayerPrefs.GetInt("_counterToRestartRotate"));
    }

    [Fact]
    public void SliderShortOfTheEndOnlyPeelsAndHintShowsAfterThirtySeconds()
    {
        // 4.1 plus 29 seconds shows no hint, while 1.1 seconds more does, so the hint appears 30
        // seconds after the sliders, give or take a second.
        Play("tap Figure0", "tap BallButton", "wait 4.1", "wait 29");
        Assert.False(Shown("Hint"));
        Play("wait 1.1");
        Assert.True(Shown("Hint"));

        Play("slide Slider1 0.5", "wait 1");
        Assert.False(Shown("Hint"));
        // A slide that stops short of the end only sets the layer's second material cutoff to the
        // slider value and does not finish the round.
        Assert.Equal(0.5f, Obj("Layer1").GetComponent<MeshRenderer>().materials[1].GetFloat("_Cutoff"));
        Assert.True(Shown("Slider1"));
        Assert.False(Shown("HeadCircle"));
    }

    [Fact]
    public void OutOfSpinsTimerCountsDownFromTenMinutesAndGrantsASpin()
    {
        // Zero spins makes the ball screen open on the ten-minute timer instead of a round.
        Relaunch(("_counterToRestartRotate", 0));
        Play("tap Figure0", "tap BallButton");
        Assert.Equal(2, Printed("Ad shown: interstitial"));
        Assert.Equal(("10", "0"), (TextOf("Minutes"), TextOf("Seconds")));
        Play("tap Cover");
        Assert.True(Shown("SkipWindow"));

        Play("wait 1");
        Assert.Equal(("9", "59"), (TextOf("Minutes"), TextOf("Seconds")));
        // After 600 seconds in all, the timer and skip window close and one spin is granted.
        Play("wait 599");
        Assert.False(Shown("TimerPanel"));
        Assert.False(Shown("SkipWindow"));
        Assert.Equal("1", TextOf("Spins"));
        Play("wait 4.1");
        Assert.True(Shown("Slider1"));
    }

    [Fact]
    public void ItemsJoinTheirPoolsWhenShownAndPressingOneShowsItOnTheFigure()
    {
        Play("tap Figure0", "tap BallButton");
        // Showing the ball screen fills each of the four closed pools with two items.
        Assert.Equal(new[] { 2, 2, 2, 2 }, new[] { Gm._closedHead.Count, Gm._closedBody.Count, Gm._closedFoot.Count, Gm._closedGirls.Count });

        Play("tap Crown", "tap Gown", "tap Sneakers", "tap LolBlue");
        Assert.Equal(new[] { "Crown", "Gown", "Sneakers", "LolBlue" }, new[] { Worn("FigureHead"), Worn("FigureBody"), Worn("FigureFoot"), Worn("Figure") });
    }

    [Fact]
    public void WonGarmentDroppedOnItsPartDressesTheDollAndStaysOn()
    {
        Relaunch(("_isProgressTutorial", 1), ("_buttonsSelectShopCap", 1));
        Play("tap Figure0", "tap DressButton");
        Assert.Equal(Color.white, Obj("Cap").GetComponent<Image>().color);
        Assert.True(Obj("Cap").GetComponent<Button>().interactable);
        Assert.False(Obj("Crown").GetComponent<Button>().interactable);

        // With the stub camera's default size of 5, each pixel is 10/1000 = 0.01 units, so 300,700
        // lies 2 units above the camera's centre; that point is the head, 300,550 the body.
        Play("drag Cap 300 700");
        Assert.Equal("Cap", Worn("DollHead"));
        Play("tap Home", "tap DressButton");
        Assert.Equal("Cap", Worn("DollHead"));
    }

    [Fact]
    public void GarmentDroppedOnAnotherPartOrOnNothingChangesNothing()
    {
        Relaunch(("_isProgressTutorial", 1));
        // Bow is dropped first on the body point and then on a point with no part, and no part
        // changes.
        Play("tap Figure0", "tap DressButton", "drag Bow 300 550", "drag Bow 550 900");
        Assert.Equal(new string[] { null, null, null }, new[] { Worn("DollHead"), Worn("DollBody"), Worn("DollFoot") });
    }

    [Fact]
    public void WornGarmentDraggedOffIsRemovedAndSavedAndEndsTheLesson()
    {
        Relaunch(("_isProgressTutorial", 1));
        Play("tap Figure0", "tap DressButton", "drag Bow 300 700", "drag DollHead 550 900");
        Assert.Null(Worn("DollHead"));
        Assert.False(Shown("LearnCanvas"));
        Assert.Equal(1, PlayerPrefs.GetInt("learn"));
        Play("tap Home", "tap DressButton");
        Assert.Null(Worn("DollHead"));
    }

    [Fact]
    public void WornGarmentStaysOnlyOnItsOwnPartAndResetClearsEveryPart()
    {
        Relaunch(("_isProgressTutorial", 1), ("_buttonsSelectShopShirt", 1));
        // Dropping a worn garment back on its own part keeps it; dropping it on another part takes
        // it off and saves 0 under the part's name.
        Play("tap Figure0", "tap DressButton", "drag Bow 300 700", "drag DollHead 300 700");
        Assert.Equal("Bow", Worn("DollHead"));
        Play("drag DollHead 300 550");
        Assert.Null(Worn("DollHead"));
        Assert.Equal(0, PlayerPrefs.GetInt("DollHead"));

        Play("drag Bow 300 700", "drag Shirt 300 550", "tap ResetDress");
        Assert.Equal(new string[] { null, null }, new[] { Worn("DollHead"), Worn("DollBody") });
        Assert.Equal(0, PlayerPrefs.GetInt("DollBody"));
    }

    [Fact]
    public void DollMenuSlidesWithItsArrowsAndPutsAFreeOrWonDollOnTheDoll()
    {
        Relaunch(("_isProgressTutorial", 1), ("selectBearDrLolBlue", 1));
        Play("tap Figure0", "tap DressButton", "tap DollMenuRight", "wait 2.1");
        // The last argument is decimal places: both values are rounded to one place, so the menu
        // must have finished sliding within the 2.1-second wait.
        Assert.Equal(-15, ((RectTransform)Obj("DollMenu").transform).anchoredPosition.x, 1);
        Assert.True(Shown("DollMenuLeft"));
        Assert.False(Shown("DollMenuRight"));
        Play("tap LolBlue");
        Assert.Equal("LolBlue", Worn("Doll"));
        Play("tap LolRed");
        Assert.Equal("LolRed", Worn("Doll"));

        Play("tap DollMenuLeft", "wait 2.1");
        Assert.Equal(-80, ((RectTransform)Obj("DollMenu").transform).anchoredPosition.x, 1);
    }

    [Fact]
    public void RewardedVideoPaysAndOpensTheBuyPanelOnlyWhenThePriceIsMet()
    {
        Play("tap Figure0", "tap WatchVideo");
        // One video gives 500 coins, shown both in the game and in the store, which is still below
        // the price; a second video reaches 1000 and opens the buy panel.
        Assert.Equal(("500", "500"), (TextOf("Coins"), TextOf("StoreCoins")));
        Assert.True(Shown("NotEnough"));
        Assert.False(Shown("BuyPanel"));

        Play("tap WatchVideo");
        Assert.Equal("1000", TextOf("Coins"));
        Assert.Equal(1000, PlayerPrefs.GetInt("_money"));
        Assert.True(Shown("BuyPanel"));
        Assert.False(Shown("NotEnough"));

        Play("tap X2");
        Assert.False(Obj("X2").GetComponent<Button>().interactable);
    }

    [Fact]
    public void TutorialShowsOneStepAtATimeAndTheFirstUndressEndsIt()
    {
        // The steps advance in order: Step0 with the sliders, none during the round, then Step1 to
        // Step4 as the ball, dress screen, dress menu and first garment are reached.
        Play("tap Figure0", "tap BallButton", "wait 4.1");
        Assert.Equal(new[] { "Step0" }, ShownOf("Step"));
        Play("slide Slider1 1");
        Assert.Empty(ShownOf("Step"));
        Play("wait 4.6", "slide Slider2 1", "wait 4.6", "slide Slider3 1", "wait 0.5");
        Assert.Equal(new[] { "Step1" }, ShownOf("Step"));
        Play("tap ToDress");
        Assert.Equal(new[] { "Step2" }, ShownOf("Step"));
        Play("tap DressMenuButton");
        Assert.Equal(new[] { "Step3" }, ShownOf("Step"));
        Play("drag Bow 300 700");
        Assert.Equal(new[] { "Step4" }, ShownOf("Step"));
        Play("drag DollHead 550 900");
        Assert.False(Shown("Tutorial"));
        Assert.Equal(1, PlayerPrefs.GetInt("_isProgressTutorial"));

        // Launch(true) is expected to restart the tutorial and give back three spins.
        Program.Launch(true);
        Assert.Equal(0, PlayerPrefs.GetInt("_isProgressTutorial"));
        Assert.Equal("3", TextOf("Spins"));
    }

    [Fact]
    public void DressMenuSlidesInOutAndToggles()
    {
        Relaunch(("_isProgressTutorial", 1));
        Play("tap Figure0", "tap DressButton");
        // Each step starts from the position the previous one left, so the order of this list
        // matters: the menu is in at 7 and out at 154, and the toggle alternates.
        foreach ((string button, float x) in new[] { ("DressMenuButton", 7f), ("DressMenuHide", 154f), ("DressMenuToggle", 7f), ("DressMenuToggle", 154f) })
        {
            Play("tap " + button, "wait 2.1");
            Assert.Equal(x, ((RectTransform)Obj("DressMenu").transform).anchoredPosition.x, 1);
        }
    }

    [Fact]
    public void SwitcherShowsOneObjectAtATimeAndWrapsBothWays()
    {
        // Left from the start gives Slide2, so three slides wrap around; right from Slide2 wraps
        // to Slide0.
        Play("tap SwitchLeft");
        Assert.Equal(new[] { "Slide2" }, ShownOf("Slide"));
        Play("tap SwitchRight");
        Assert.Equal(new[] { "Slide0" }, ShownOf("Slide"));
        Play("tap SwitchRight");
        Assert.Equal(new[] { "Slide1" }, ShownOf("Slide"));
    }

    [Fact]
    public void EyeFollowsThePointerInsideItsSocketAndAReturningEyeStays()
    {
        // The pointer is put in the screen's top-right corner; the left eye moves toward it from
        // its authored (-0.4, 0.8) but stays within its socket, while the right eye is expected at
        // its authored point.
        Play("tap Figure0", "mouse 600 1000", "wait 1");
        Vector3 eye = Obj("EyeLeft").transform.position;
        Assert.InRange(eye.x, -0.34f, -0.29f);
        Assert.InRange(eye.y, 1.03f, 1.08f);
        Assert.Equal(new Vector3(0.4f, 0.8f), Obj("EyeRight").transform.position);
    }

    [Fact]
    public void MovedObjectIsBackAtItsAuthoredPoseWhenShownAgain()
    {
        // With the stub camera's size of 5, 260,580 is 0.4 left of and 0.8 above the camera's
        // centre, matching the left eye's authored point, so a correct reset is not disguised by
        // the eye following the pointer.
        Play("tap Figure0", "mouse 600 1000", "wait 1", "tap BackButton", "mouse 260 580", "tap Figure0");
        Vector3 eye = Obj("EyeLeft").transform.position;
        Assert.Equal(-0.4f, eye.x, 3);
        Assert.Equal(0.8f, eye.y, 3);
    }

    [Fact]
    public void LinksOpenTheirAddresses()
    {
        Play("tap MoreGames", "tap Privacy");
        // The stub OpenURL prints each address, so a printed line shows that the link was opened.
        Assert.Equal(1, Printed("OpenURL: https://example.com/more-games"));
        Assert.Equal(1, Printed("OpenURL: https://example.com/privacy-policy"));
    }

    [Fact]
    public void SpinCountShownDoesNotGoBelowZero()
    {
        Relaunch(("_counterToRestartRotate", 0));
        // Called directly with no spins saved, the shown count is expected to stay at 0 rather
        // than go negative.
        Gm.CounterRotateSharUi();
        Assert.Equal("0", TextOf("Spins"));
    }
}

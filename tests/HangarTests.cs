/*
 * Drives the example's hangar scene through its Manager and Notify scripts and checks panels,
 * slider and text values, saved PlayerPrefs and printed lines after each click. The constructor
 * wipes PlayerPrefs, so prefs a test sets before calling Start are what the scripts read on the
 * first frame. Start builds a fresh scene and runs one frame. Press sends a click through
 * Hangar.Click, fails if nothing matched, and runs another frame so Update sees the change.
 * Printed captures what an action writes to the console.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts from empty PlayerPrefs and runs the example's scene, frame and clicks.
/// </summary>
public class HangarTests
{
    /// <summary>
    /// Replaced by each Start call, so the helpers below read the latest scene.
    /// </summary>
    private Hangar scene;

    public HangarTests()
    {
        // xUnit makes a new instance for each test, so this runs before every test, clearing the
        // prefs in memory and deleting PlayerPrefs.txt.
        PlayerPrefs.DeleteAll();
    }

    private void Start()
    {
        scene = Hangar.Build();
        scene.Frame();
    }

    private void Press(string click)
    {
        // Click returns false for a line that names no method, so a misspelt click fails the test
        // instead of doing nothing.
        Assert.True(scene.Click(click));
        scene.Frame();
    }

    private bool Active(string name) => ((GameObject)scene.Named[name]).activeSelf;
    private string Text(string name) => ((Text)scene.Named[name]).text;
    private float Slider(string name) => ((Slider)scene.Named[name]).value;
    /// <summary>
    /// Gives null while no paint is applied, since the stub's Renderer.material starts null.
    /// </summary>
    private string Material(string plane) => ((GameObject)scene.Named[plane]).GetComponent<Renderer>().material?.name;

    private static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            action();
        }
        finally
        {
            // Restored in finally so that an action which throws still leaves later output going
            // to the real console.
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    [Fact]
    public void LaunchOwnsFirstPlaneShowsBannerAndRestoresSavedState()
    {
        Assert.Contains("Banner shown", Printed(Start));
        Assert.Equal(1, PlayerPrefs.GetInt("PlaneBuy0"));
        Assert.True(Active("Plane0"));
        Assert.True(Active("Play1"));
        Assert.False(Active("BuyButton1"));
        Assert.True(Active("MainMenu"));
        Assert.False(Active("Garrage"));

        PlayerPrefs.SetInt("Player", 3);
        PlayerPrefs.SetFloat("Volume", 0.4f);
        PlayerPrefs.SetFloat("Music", 0.6f);
        // A second Build on the same saved prefs acts as a relaunch: its new started set makes
        // every active object run Start again.
        Start();
        Assert.True(Active("Plane3"));
        Assert.False(Active("Plane0"));
        Assert.Equal(0.4f, Slider("Volume"));
        Assert.Equal(0.6f, Slider("Music"));
    }

    [Fact]
    public void MenuButtonsShowAndHideTheirPanels()
    {
        Start();
        Assert.Contains("Banner hidden", Printed(() => Press("Manager.ShowGarrage")));
        Assert.True(Active("Garrage"));
        Assert.False(Active("MainMenu"));
        Press("Manager.Back");
        Assert.False(Active("Garrage"));
        Assert.True(Active("MainMenu"));

        Press("Manager.ShowOptions");
        Assert.True(Active("Options"));
        Assert.False(Active("MainMenu"));
        Press("Manager.Back");
        Assert.False(Active("Options"));

        Press("Manager.ShowUpgrade");
        Assert.True(Active("Upgrade"));
        Press("Manager.AddCoins");
        Assert.True(Active("InApp"));
        Assert.False(Active("MainMenu"));
        Press("Manager.Back");
        Assert.False(Active("Upgrade"));
        Assert.False(Active("InApp"));
        Assert.True(Active("MainMenu"));

        Press("Manager.SetPaint");
        Assert.True(Active("PaintBox"));
        Press("Manager.SetPaint");
        Assert.False(Active("PaintBox"));
    }

    [Fact]
    public void SlidersSaveTheirValuesAndMusicSetsBackgroundVolume()
    {
        Start();
        Press("Volume=0.25");
        Press("Music=0.75");
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("Volume"));
        Assert.Equal(0.75f, PlayerPrefs.GetFloat("Music"));
        Assert.Equal(0.75f, ((AudioSource)scene.Named["bg"]).volume);
    }

    [Theory]
    [InlineData("HelthIncrease", "HP", 100f, 1000f)]
    [InlineData("SpeedIncrease", "SPD", 10f, 100f)]
    [InlineData("GunIncrease", "GUN", 50f, 500f)]
    [InlineData("MissileIncrease", "MISSILE", 0.5f, 5f)]
    public void UpgradeBoughtThroughYesCostsByTierAndStopsAtTop(string click, string level, float step, float top)
    {
        PlayerPrefs.SetFloat("Coins", 1000);
        Start();
        // Running total: 1000 - 50 = 950, then - 100 = 850, then - 300 = 550, compared against the
        // Coins text after each YES. Three steps end at 3 * step, for example 300 for HP.
        float coins = 1000;
        foreach (float cost in new[] { 50f, 100f, 300f })
        {
            Press("Manager." + click);
            Assert.True(Active("TransactionPoUP"));
            Assert.Equal(cost.ToString(), Text("Coin"));
            Press("Notify.YES");
            coins -= cost;
            Assert.False(Active("TransactionPoUP"));
            Assert.Equal(coins.ToString(), Text("Coins"));
        }
        Assert.Equal(3 * step, Slider(level));

        // The test expects this saved top level to block the next click, which then opens neither
        // popup.
        PlayerPrefs.SetFloat(level, top);
        Press("Manager." + click);
        Assert.False(Active("TransactionPoUP"));
        Assert.False(Active("NotEnough"));
    }

    [Fact]
    public void NotEnoughCoinsOffersTheStoreOrCloses()
    {
        Start();
        Press("Manager.ShowUpgrade");
        // No Coins key was saved, so GetFloat("Coins") gives its default 0 and even the first
        // 50-coin tier is expected to fail.
        Press("Manager.HelthIncrease");
        Assert.True(Active("NotEnough"));
        Assert.False(Active("TransactionPoUP"));
        Press("Manager.Yes");
        Assert.False(Active("NotEnough"));
        Assert.False(Active("Upgrade"));
        Assert.True(Active("InApp"));

        Press("Manager.SpeedIncrease");
        Press("Manager.No");
        Assert.False(Active("NotEnough"));
        Assert.True(Active("InApp"));
        Assert.Equal(0, PlayerPrefs.GetFloat("SPD"));
    }

    [Fact]
    public void BrowsingWrapsAndShowsLockedPlanePrice()
    {
        Start();
        // From Plane0, previous wraps to Plane8, whose expected price is 80000 and whose index is
        // saved as Player.
        Press("Manager.showPreviousPlane");
        Assert.True(Active("Plane8"));
        Assert.False(Active("Plane0"));
        Assert.Equal(8, PlayerPrefs.GetInt("Player"));
        Assert.True(Active("PriceTage"));
        Assert.True(Active("Locker"));
        Assert.True(Active("BuyButton2"));
        Assert.False(Active("Play1"));
        Assert.Equal("80000", Text("Pricetxt"));

        Press("Manager.showNextPlane");
        Assert.True(Active("Plane0"));
        Assert.False(Active("Plane8"));
        Assert.True(Active("Play2"));
        Assert.False(Active("PriceTage"));
    }

    [Fact]
    public void BuyingAPlaneUnlocksItForCoins()
    {
        // With 15000 coins, Plane2 is expected to cost more than that, while Plane1 costs 10000
        // and leaves 5000.
        PlayerPrefs.SetFloat("Coins", 15000);
        Start();
        Press("Manager.showNextPlane");
        Press("Manager.showNextPlane");
        Press("Manager.Buy");
        Assert.True(Active("NotEnough"));
        Press("Manager.No");

        Press("Manager.showPreviousPlane");
        Press("Manager.Buy");
        Assert.True(Active("TransactionPoUP"));
        Assert.Equal("10000", Text("Coin"));
        Press("Notify.YES");
        Assert.Equal(1, PlayerPrefs.GetInt("PlaneBuy1"));
        Assert.Equal("5000", Text("Coins"));
        Assert.True(Active("Play1"));
        Assert.False(Active("Locker"));
    }

    [Fact]
    public void PlayLoadsTheGameScene()
    {
        Start();
        Assert.Contains("Scene loaded: Game", Printed(() => Press("Manager.Play")));
    }

    [Fact]
    public void NotifyNoAndRepeatedYesChangeNothing()
    {
        PlayerPrefs.SetFloat("Coins", 1000);
        Start();
        Press("Manager.GunIncrease");
        Press("Notify.NO");
        Assert.False(Active("TransactionPoUP"));
        Press("Notify.YES");
        Assert.Equal(0, PlayerPrefs.GetFloat("GUN"));
        Assert.Equal("1000", Text("Coins"));

        Press("Manager.GunIncrease");
        Press("Notify.YES");
        // A second YES with no pending transaction is expected to change nothing: GUN stays at 50
        // and coins at 1000 - 50 = 950.
        Press("Notify.YES");
        Assert.Equal(50, PlayerPrefs.GetFloat("GUN"));
        Assert.Equal("950", Text("Coins"));
    }

    [Fact]
    public void MessagePopUpShowsAppliesUpgradesAndIgnoresUnknownTypes()
    {
        PlayerPrefs.SetFloat("Coins", 100);
        Start();
        // Made outside Build, so Load never fills its fields and they are set by hand. Adding it
        // to Objects makes the next Frame run its Start, because the popup is new to the started
        // set.
        GameObject popup = new GameObject("Message");
        Message message = popup.AddComponent<Message>();
        message.MessageUI = popup.AddComponent<Text>();
        message.Coin = popup.AddComponent<Text>();
        Message.TxtMessage = "Confirm";
        Message.amount = 50;
        Message.transactionType = Message.MISSILETransaction;
        scene.Objects.Add(popup);
        scene.Frame();
        Assert.Equal("Confirm", message.MessageUI.text);
        Assert.Equal("50", message.Coin.text);

        // Called directly because Click only routes lines to Manager and Notify.
        message.YES();
        Assert.False(popup.activeSelf);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("MISSILE"));
        Assert.Equal(50, PlayerPrefs.GetFloat("Coins"));

        popup.SetActive(true);
        // An unknown transaction type is expected to keep the popup open and leave coins at 50.
        Message.transactionType = "Color";
        message.YES();
        Assert.True(popup.activeSelf);
        Assert.Equal(50, PlayerPrefs.GetFloat("Coins"));
        message.NO();
        Assert.False(popup.activeSelf);
    }

    [Fact]
    public void PaintBoughtThenAppliedStaysWithItsPlane()
    {
        PlayerPrefs.SetFloat("Coins", 1000);
        Start();
        Press("Manager.SetBlack");
        Assert.True(Active("TransactionPoUP"));
        Assert.Equal("200", Text("Coin"));
        Press("Notify.YES");
        Assert.Equal(1, PlayerPrefs.GetInt("Black"));
        // Buying saves Black=1 but is expected to leave the plane unpainted; the second SetBlack
        // applies the paint.
        Assert.Null(Material("Plane0"));

        Press("Manager.SetBlack");
        // The name comes from the stub's Resources.Load, which returns a material only when the
        // matching .mat file exists under Resources in the output directory, and names it after
        // the path's last part.
        Assert.Equal("Black", Material("Plane0"));
        Press("Manager.showNextPlane");
        Press("Manager.showPreviousPlane");
        Assert.Equal("Black", Material("Plane0"));

        // A rebuilt scene reads the saved paint back, so the plane keeps it across a relaunch.
        Start();
        Assert.Equal("Black", Material("Plane0"));
    }
}

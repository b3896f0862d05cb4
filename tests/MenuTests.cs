/*
 * Tests of the main menu that each start a fresh host through Player.Play with chosen saved
 * preferences, type a scripted run of clicks and waits, and check the printed state. Play splits
 * the output at each "look", so index 0 holds what was printed before the first look, such as the
 * banner ad, and each later index holds one look. Words pulls the space-separated words from a
 * labelled line like "panels:" or "shown:" so assertions can compare panels, buttons and
 * preferences. Waits such as 2.9 and 3.1 seconds bracket the loading overlay that a mode choice
 * raises.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Player;

/// <summary>What a player does in the main menu, scene 1.</summary>
public class MenuTests
{
    [Fact]
    public void MenuOpensOnTheSavedState()
    {
        // Only Truck1 and Car2 are saved, yet the expected preferences also hold Car0 and Truck0,
        // so the first vehicle of each kind counts as owned. The expected line is in key order.
        var looks = Play("look", "coins=650 level=2 sound=1 Truck1=1 Car2=1");
        Assert.Contains("ad: banner at top", looks[0]);
        Assert.Equal(new[] { "mainPanel" }, Words(looks[1], "panels"));
        Assert.Contains("texts: ScoreText=650 CarScoreText=650\n", looks[1]);
        Assert.Contains("prefs: Car0=1 Car2=1 Truck0=1 Truck1=1 coins=650 level=2 sound=1\n", looks[1]);
        Assert.Contains("audio paused True", looks[1]);
        var shown = Words(looks[1], "shown");
        // Assert.Subset takes the superset first, so every listed name must be among the shown
        // words. With level=2, level4 is expected as "[off]".
        Assert.Subset(shown.ToHashSet(), new[] { "lockButton2", "CarlockButton1", "level1", "level3", "level4[off]", "soundBtn[soundOFF]" }.ToHashSet());
        Assert.DoesNotContain("lockButton1", shown);
        Assert.DoesNotContain("CarlockButton2", shown);
    }

    [Fact]
    public void MenuOpensWhenTheLastLevelIsCompleted()
    {
        // The run must still open without printing "Exception", and no level button may be shown
        // with the "[off]" mark.
        var looks = Play("look", "level=10");
        Assert.DoesNotContain("Exception", looks[0]);
        Assert.Contains("ad: banner at top", looks[0]);
        Assert.DoesNotContain("[off]", looks[1]);
    }

    [Fact]
    public void BackStepsBackToTheQuitPanelAndQuitEndsTheGame()
    {
        // The 3.1-second wait outlasts the loading overlay, so Truckselection acts on a bare
        // carousel. The final back reopens the quit panel so that quitYes can be clicked.
        var looks = Play("click mainmenu Buttons play; look; click mainmenu Buttons JeepMode; wait 3.1; click mainmenu Truckselection; look; "
            + "click mainmenu Buttons back; look; click mainmenu Buttons back; look; click mainmenu Buttons back; look; click mainmenu Buttons back; look; "
            + "click mainmenu Buttons quitNo; look; click mainmenu Buttons back; click mainmenu Buttons quitYes; look");
        // Skip(1) drops the text before the first look, which leaves seven looks compared in order
        // against seven panel names.
        Assert.Equal(new[] { "ModeSelectionPanel", "LevelSelectionPanel", "TruckSelectionPanel", "ModeSelectionPanel", "mainPanel", "quitPanel", "mainPanel" },
            looks.Skip(1).Select(l => string.Join(" ", Words(l, "panels"))));
        // looks[^1] is the text after the last look, so it must end with the quit message.
        Assert.EndsWith("Application.Quit: the game closes\n", looks[^1]);
    }

    [Fact]
    public void SettingsOpensAndBackClosesIt()
    {
        var looks = Play("click mainmenu Buttons setting; look; click mainmenu Buttons back; look");
        Assert.Equal(new[] { "settingPanel" }, Words(looks[1], "panels"));
        Assert.Equal(new[] { "mainPanel" }, Words(looks[2], "panels"));
    }

    [Fact]
    public void ModesOpenTheirCarouselBehindTheLoadingOverlay()
    {
        // The overlay is still listed after 2.9 seconds and gone after 3.1 seconds, so it closes
        // somewhere between the two.
        var looks = Play("click mainmenu Buttons play; click mainmenu Buttons JeepMode; wait 2.9; look; wait 0.2; look; "
            + "click mainmenu Buttons back; click mainmenu Buttons CarMode; look");
        Assert.Equal(new[] { "TruckSelectionPanel", "LoadingScreenPanel" }, Words(looks[1], "panels"));
        Assert.Contains("selected: mode 1,", looks[1]);
        Assert.Equal(new[] { "TruckSelectionPanel" }, Words(looks[2], "panels"));
        Assert.Equal(new[] { "CarSelectionPanel", "LoadingScreenPanel" }, Words(looks[3], "panels"));
        Assert.Contains("selected: mode 2,", looks[3]);
    }

    [Fact]
    public void CarouselWrapsAndOffersPlayOrBuy()
    {
        var looks = Play("click mainmenu Buttons JeepMode; click mainmenu leftRight right; look; click mainmenu leftRight right; look; "
            + "click mainmenu leftRight right; look; click mainmenu leftRight left; look; click mainmenu Buttons CarMode; click mainmenu leftRight left; look", "Truck2=1");
        // Showing keeps a kind's vehicle names of one digit, its play button and its buy button,
        // which is "BuyButton" for trucks and "BuyButtonCar" for cars.
        string Showing(string look, string kind) => string.Join(" ", Words(look, "shown").Where(w =>
            Regex.IsMatch(w, $"^{kind}[0-9]$") || w == "playButton" + kind || w == (kind == "Truck" ? "BuyButton" : "BuyButtonCar")));
        // With only Truck2 saved, the carousel steps right from Truck0 to the locked Truck1, then
        // to Truck2, then wraps to Truck0, and left goes back to Truck2.
        Assert.Equal(new[] { "Truck1 BuyButton", "Truck2 playButtonTruck", "Truck0 playButtonTruck", "Truck2 playButtonTruck" },
            looks.Skip(1).Take(4).Select(l => Showing(l, "Truck")));
        // Stepping left from Car0 wraps to Car2, which is not saved, so it offers the buy button.
        Assert.Equal("Car2 BuyButtonCar", Showing(looks[5], "Car"));
    }

    [Fact]
    public void BuyTakesThePriceOrSaysTheCoinsAreTooFew()
    {
        // Buying Truck1 with 600 coins leaves 100, so it costs 500. Truck2 then can't be bought,
        // and the coins stay at 100.
        var looks = Play("click mainmenu Buttons JeepMode; click mainmenu leftRight right; click mainmenu Buttons Buy; look; "
            + "click mainmenu leftRight right; click mainmenu Buttons Buy; look; click mainmenu Buttons Ok; look", "coins=600");
        Assert.Contains("prefs: Car0=1 Truck0=1 Truck1=1 coins=100\n", looks[1]);
        Assert.Contains("texts: ScoreText=100 CarScoreText=100\n", looks[1]);
        var shown = Words(looks[1], "shown");
        Assert.DoesNotContain("lockButton1", shown);
        Assert.Contains("playButtonTruck", shown);
        Assert.DoesNotContain("BuyButton", shown);
        Assert.Contains("notEnoughCoinsPanel", Words(looks[2], "panels"));
        Assert.Contains("prefs: Car0=1 Truck0=1 Truck1=1 coins=100\n", looks[2]);
        Assert.DoesNotContain("notEnoughCoinsPanel", Words(looks[3], "panels"));
    }

    [Fact]
    public void PlayOnTheCarouselKeepsTheVehicleAndOpensLevels()
    {
        // The saved Car1 lets play on the second car open the levels while the truck selection
        // stays at 0.
        var looks = Play("click mainmenu Buttons play; click mainmenu Buttons CarMode; wait 3.1; click mainmenu leftRight right; click mainmenu Truckselection; look", "Car1=1");
        Assert.Equal(new[] { "LevelSelectionPanel" }, Words(looks[1], "panels"));
        Assert.Contains("selected: mode 2, truck 0, car 1,", looks[1]);
    }

    [Fact]
    public void LevelButtonLoadsThatLevel()
    {
        // A wait of 0.1 seconds after the level click is enough for scene 2 to be loaded with
        // Level4 shown.
        var looks = Play("click mainmenu Buttons JeepMode; click mainmenu Truckselection; click mainmenu levelselection 4; wait 0.1; look");
        Assert.StartsWith("scene 2,", looks[1]);
        Assert.Contains("selected: mode 1, truck 0, car 0, level 4\n", looks[1]);
        Assert.Contains("Level4", Words(looks[1], "shown"));
    }

    [Fact]
    public void SoundTogglesAndLinksOpenTheStore()
    {
        var looks = Play("click mainmenu Buttons sound; look; click mainmenu Buttons sound; look; click mainmenu Buttons rateUs; click mainmenu Buttons more");
        Assert.Contains("soundBtn[soundOFF]", Words(looks[1], "shown"));
        Assert.Contains("audio paused True", looks[1]);
        Assert.Contains("sound=1", Words(looks[1], "prefs"));
        Assert.Contains("soundBtn[soundON]", Words(looks[2], "shown"));
        Assert.Contains("audio paused False", looks[2]);
        Assert.Contains("sound=0", Words(looks[2], "prefs"));
        // Splitting at the store address and subtracting one counts its occurrences: rateUs and
        // more open it once each.
        Assert.Equal(2, looks[2].Split("Application.OpenURL: https://play.google.com/store/apps/details?id=").Length - 1);
    }

    [Fact]
    public void NextReturnsToLevelSelectionOnce()
    {
        // After Next returns to level selection, back leads to the truck carousel. The later
        // MainMenu click lands on the main panel instead of level selection.
        var looks = Play("click mainmenu Buttons JeepMode; click mainmenu Truckselection; click mainmenu levelselection 1; wait 0.1; "
            + "click GamePlay NextButton; look; click mainmenu Buttons back; look; click mainmenu levelselection 1; wait 0.1; click GamePlay MainMenu; look");
        Assert.StartsWith("scene 1,", looks[1]);
        Assert.Equal(new[] { "LevelSelectionPanel" }, Words(looks[1], "panels"));
        Assert.Equal(new[] { "TruckSelectionPanel" }, Words(looks[2], "panels"));
        Assert.Equal(new[] { "mainPanel" }, Words(looks[3], "panels"));
    }
}

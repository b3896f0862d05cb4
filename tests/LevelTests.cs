/*
 * Plays scene 2 through the host's line language and checks what the look line prints. Each test
 * hands Play or PlayLevel, from Player, a script of lines split by semicolons and sometimes saved
 * preferences such as "coins=100 level=1". The assertions treat the result as pieces: piece 0 is
 * all output before the first look, and each later piece is one look's output together with what
 * the lines after it print before the next look. Words and Position read a labelled list or an
 * object's coordinates out of one piece.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Player;

/// <summary>What a player does in a level, scene 2, reached from the menu.</summary>
public class LevelTests
{
    /// <summary>
    /// Its nonzero x and z parts are the ramp's tilt; matching it shows the vehicle has been
    /// neither turned nor stood up.
    /// </summary>
    const string Start = "(-0.06, 0.70, 0.06, 0.70)"; // every level starts on a ramp facing +X

    [Fact]
    public void LevelStartsWithTheChosenVehicleAtItsStart()
    {
        var looks = Play("click mainmenu Buttons CarMode; click mainmenu leftRight right; click mainmenu Truckselection; click mainmenu levelselection 2; wait 0.1; look; "
            + "stay RollPoint4; wait 1.5; look; wait 1; look", "Car1=1");
        var shown = Words(looks[1], "shown");
        Assert.Subset(shown.ToHashSet(), new[] { "Car1", "Level2", "Camera4" }.ToHashSet());
        Assert.Empty(shown.Intersect(new[] { "Car0", "Car2", "Truck0", "Truck1", "Truck2", "Level1", "completeLight" }));
        Assert.Contains($"vehicle Car1 at (10.00, 0.00, -20.00) rotation {Start}, parent none,", looks[1]);
        Assert.Contains("ad: banner hidden", looks[0]);
        // The rollers are found 2 seconds in: until then the roll point has none to push.
        Assert.Contains("NullReferenceException in PlayerScript.FixedUpdate", looks[2]);
        // The stay comes about 0.1 s after the load, so the second look is near 1.6 s, before the
        // rollers are found, and b4 has not moved; the third, near 2.6 s, is after it.
        Assert.Equal(Position(looks[1], "b4"), Position(looks[2], "b4"));
        Assert.NotEqual(Position(looks[2], "b4"), Position(looks[3], "b4"));
    }

    [Fact]
    public void CameraButtonCyclesThePoses()
    {
        var looks = PlayLevel(1, string.Concat(Enumerable.Repeat("click GamePlay buttonsArgs cam; wait 0.1; look; ", 4)));
        // The fourth press leaves the camera at the third pose and only turns the chase camera on,
        // since RCCCarCamera does not move it.
        Assert.Equal(new[] { "(0.00, 20.00, -30.00), chase off", "(30.00, 20.00, 0.00), chase off", "(0.00, 40.00, 0.00), chase off", "(0.00, 40.00, 0.00), chase on" },
            looks.Skip(1).Select(l => l.Split("camera at ")[1].Split('\n')[0]));
    }

    [Fact]
    public void ControlsSetTheSteeringAndAreKeptAcrossReloads()
    {
        // The fourth look follows Restart's reload and Tilt is still off, so the accelerometer
        // choice outlived the rebuilt scene.
        var looks = PlayLevel(1, "click GamePlay controlButton; look; click GamePlay tilt; look; click GamePlay Restart; wait 0.1; click GamePlay controlButton; look; "
            + "click GamePlay Steer; look; click GamePlay controlButton; click GamePlay Accelerometer; look");
        Assert.Contains("controlPanel", Words(looks[1], "panels"));
        Assert.Contains("AccelerometeButton[off]", Words(looks[1], "shown"));
        Assert.DoesNotContain("cntrlButton", Words(looks[1], "shown"));
        Assert.DoesNotContain("controlPanel", Words(looks[2], "panels"));
        Assert.Contains("cntrlButton", Words(looks[2], "shown"));
        Assert.Contains("steeringWheelControl False, useAccelerometerForSteer True", looks[2]);
        Assert.Contains("TiltButton[off]", Words(looks[3], "shown"));
        Assert.Contains("steeringWheelControl True, useAccelerometerForSteer False", looks[4]);
        Assert.Contains("steeringWheelControl False, useAccelerometerForSteer False", looks[5]);
    }

    [Fact]
    public void PauseStopsTimeAndResumeRestoresIt()
    {
        var looks = PlayLevel(1, "click GamePlay GamePauseButton; look; click GamePlay resumeButton; look");
        Assert.Contains("ad: pause interstitial", looks[0]);
        Assert.StartsWith("scene 2, time scale 0,", looks[1]);
        Assert.Equal(new[] { "PausePannel" }, Words(looks[1], "panels"));
        Assert.StartsWith("scene 2, time scale 1,", looks[2]);
        Assert.Equal(new[] { "GamePlayPannel" }, Words(looks[2], "panels"));
    }

    [Fact]
    public void FinishLineCompletesTheLevel()
    {
        // With coins=100 and level=1 saved, finishing level 2 leaves coins=400 and level=2, shows
        // 400 in ScoreText, and holds the vehicle with drag 5 and both brakes at 1; time scale is
        // still 1 at 3.9 s and 0 by 4.1 s.
        var looks = PlayLevel(2, "hit FinishLine; look; wait 3.9; look; wait 0.2; look; leave FinishLine; look", "coins=100 level=1");
        Assert.Contains("ad: level complete interstitial", looks[0]);
        Assert.Equal(new[] { "LevelCompletePanel" }, Words(looks[1], "panels"));
        Assert.Subset(Words(looks[1], "shown").ToHashSet(), new[] { "completeLight", "finishAnimation" }.ToHashSet());
        Assert.Contains("prefs: Car0=1 Truck0=1 coins=400 level=2\n", looks[1]);
        Assert.Contains("texts: ScoreText=400\n", looks[1]);
        Assert.Contains("drag 5, constraints None, steeringWheelControl False, useAccelerometerForSteer False, brakeInput 1, handbrakeInput 1", looks[1]);
        Assert.StartsWith("scene 2, time scale 1,", looks[2]);
        Assert.StartsWith("scene 2, time scale 0,", looks[3]);
        Assert.Contains("Animator of finishFlag: trigger outFinish", looks[3]);
        Assert.DoesNotContain("finishAnimation", Words(looks[4], "shown"));
        // Replaying an earlier level keeps the saved level.
        Assert.Contains("level=5", Words(PlayLevel(2, "hit FinishLine; look", "level=5")[1], "prefs"));
    }

    [Fact]
    public void RateUsOnLevelThree()
    {
        // The store link is printed by Application.OpenURL and lands in the first look's piece
        // because YES is clicked after that look.
        var looks = PlayLevel(3, "hit FinishLine; look; click GamePlay YesButton; click GamePlay NOButton; look");
        Assert.Equal(new[] { "RateusPanel" }, Words(looks[1], "panels"));
        Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details?id=", looks[1]);
        Assert.Equal(new[] { "LevelCompletePanel" }, Words(looks[2], "panels"));
    }

    [Fact]
    public void OnlyTheLastCheckpointStaysSet()
    {
        // The vehicle ends where the last hit, ReSpawn2, puts it; ReSpawn1 gives (0, 0, 25) in the
        // next test, so the order of hits decides, not the highest number.
        var looks = PlayLevel(1, "hit ReSpawn3; hit ReSpawn1; hit ReSpawn2; hit FailPoint; wait 1.1; look");
        Assert.Contains("vehicle Truck0 at (0.00, 0.00, 50.00) rotation (0.00, 0.71, 0.00, 0.71),", looks[1]);
    }

    [Fact]
    public void FirstFailAfterACheckpointGivesTheSecondChance()
    {
        // The first fail freezes the vehicle where it is; 1.1 s later it stands at the checkpoint
        // with constraints None, and only the second fail pauses the game and shows the fail
        // panel.
        var looks = PlayLevel(1, "hit ReSpawn1; hit FailPoint; look; wait 1.1; look; hit FailPoint; look");
        Assert.Contains($"vehicle Truck0 at (5.00, 0.00, -20.00) rotation {Start}, parent none, drag 0, constraints FreezeAll,", looks[1]);
        Assert.Contains("vehicle Truck0 at (0.00, 0.00, 25.00) rotation (0.00, 0.38, 0.00, 0.92), parent none, drag 0, constraints None,", looks[2]);
        Assert.StartsWith("scene 2, time scale 0,", looks[3]);
        Assert.Equal(new[] { "FailPannel" }, Words(looks[3], "panels"));
        Assert.Contains("ad: level fail interstitial", looks[2]);
    }

    [Fact]
    public void FailBeforeAnyCheckpointDoesNothing()
    {
        var looks = PlayLevel(1, "hit FailPoint; wait 1.1; look");
        Assert.StartsWith("scene 2, time scale 1,", looks[1]);
        Assert.Equal(new[] { "GamePlayPannel" }, Words(looks[1], "panels"));
        Assert.Contains($"vehicle Truck0 at (5.00, 0.00, -20.00) rotation {Start}, parent none, drag 0, constraints None,", looks[1]);
    }

    [Fact]
    public void RestartReloadsTheLevelAndMainMenuLoadsTheMenu()
    {
        var looks = PlayLevel(1, "click GamePlay GamePauseButton; click GamePlay Restart; wait 0.1; look; click GamePlay MainMenu; wait 0.1; look");
        Assert.StartsWith("scene 2, time scale 1,", looks[1]);
        Assert.Equal(new[] { "GamePlayPannel" }, Words(looks[1], "panels"));
        Assert.StartsWith("scene 1,", looks[2]);
        Assert.Equal(new[] { "mainPanel" }, Words(looks[2], "panels"));
        // Going back to the menu requests one interstitial, and none once ads are removed.
        Assert.Single(Regex.Matches(looks[1], "ad: interstitial"));
        Assert.DoesNotContain("ad: interstitial", PlayLevel(1, "look; click GamePlay MainMenu; look", "removeads=1")[1]);
    }

    [Fact]
    public void HelpPanelsStopTimeUntilClosed()
    {
        var looks = PlayLevel(1, "hit MineHelpTag; look; click GamePlay OkMine; look; hit fantrigger; look; click GamePlay OKFAn; look");
        // l.Split(", ")[1] is "time scale N", and its third word is N.
        Assert.Equal(new[] { "0 GamePlayPannel MineInfoPanel", "1 GamePlayPannel", "0 GamePlayPannel FaninfoPanel", "1 GamePlayPannel" },
            looks.Skip(1).Select(l => l.Split(", ")[1].Split(' ')[2] + " " + string.Join(" ", Words(l, "panels"))));
    }

    [Fact]
    public void SlowAndFastTriggersScaleTime()
    {
        var looks = PlayLevel(1, "hit SlowTrigger; look; hit FastTrigger; look");
        // The physics step is scaled with time: 0.02 × 0.2 = 0.004.
        Assert.StartsWith("scene 2, time scale 0.2, physics step 0.004,", looks[1]);
        Assert.StartsWith("scene 2, time scale 1, physics step 0.02,", looks[2]);
    }

    [Fact]
    public void ForceTagPushesTheVehicleBackAndSpinsIt()
    {
        var looks = PlayLevel(1, "hit ForceTag; wait 0.1; look");
        var at = Position(looks[1], "Truck0");
        // x stays at 5 while z passes -100 within 0.1 s, so the push is along -Z only; the changed
        // rotation shows the spin.
        Assert.Equal(5f, at[0]);
        Assert.True(at[2] < -100f);
        Assert.DoesNotContain($"rotation {Start}", looks[1]);
    }

    [Fact]
    public void RollPointsReleaseTheirRollers()
    {
        foreach (var (level, released) in new[] { (1, "b1"), (6, "b1 b2 b3") })
        {
            var looks = PlayLevel(level, "look; stay RollPoint1; wait 0.5; look; wait 0.5; look");
            // Rollers whose position differs between the first two looks are the released ones;
            // level 6 frees b1 to b3, level 1 only b1.
            var moved = new[] { "b1", "b2", "b3", "b4" }.Where(b => !Position(looks[1], b).SequenceEqual(Position(looks[2], b)));
            Assert.Equal(released, string.Join(" ", moved));
            // Pushed at every step: each half second takes it further than the one before.
            float Height(int look) => Position(looks[look], "b1")[1];
            Assert.True(Height(3) - Height(2) > Height(2) - Height(1));
        }
    }

    [Fact]
    public void ResetStandsTheVehicleUpright()
    {
        var looks = PlayLevel(1, "click GamePlay Reset; look");
        // Reset flattens the heading to +X, and LookRotation gives r = (0, 0, -1), u = (0, 1, 0),
        // trace 1 and s = 2√2, hence (0, 0.71, 0, 0.71): upright, in the same place.
        Assert.Contains("vehicle Truck0 at (5.00, 0.00, -20.00) rotation (0.00, 0.71, 0.00, 0.71),", looks[1]);
    }

    [Fact]
    public void ObstaclePatrolsItsWaypoints()
    {
        var looks = Play("click mainmenu Buttons JeepMode; click mainmenu Truckselection; click mainmenu levelselection 1; wait 0.5; look; wait 1; look; wait 6.5; look");
        var (toA, toB, backToA) = (Position(looks[1], "Obstacle"), Position(looks[2], "Obstacle"), Position(looks[3], "Obstacle"));
        Assert.True(toA[0] > 4f && toA[0] < 6f && toA[2] == 0f);
        Assert.DoesNotContain("Obstacle at (5.16, 0.00, 0.00) rotation (0.00, 0.00, 0.00, 1.00)", looks[1]);
        Assert.True(toB[0] > 9f && toB[2] > 0f && toB[2] < 10f);
        Assert.True(backToA[0] > 9f && backToA[2] > -10f && backToA[2] < 0f);
    }
}

/*
 * Each test boots scene 1 (or the menu, scene 0) through Support and feeds Support.Run step lines;
 * the tests use each line's leading number as the seconds the step covers, and the inputs after it
 * as what is held or clicked during it. Results are checked against the output lines that
 * Support.Lines returns, such as "sound X", "anim X Y" or "load N", and against live transforms
 * and component fields. Every Boot resets the data folder, the platform and the scene, so tests
 * depend only on their own steps. Setting Application.platform has to come after Boot, which
 * forces LinuxPlayer, and before the steps that read it.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Scene 1 booted directly: "Go!" comes 5 s after the load; the lines that reach each hazard start
// 5.7 s in, as when the level is opened from the menu and played after "Go!".
public class PlatformTests
{
    /// <summary>
    /// Looked up on every use, so after each Boot it points at the new scene's robot and never at a
    /// stale transform.
    /// </summary>
    static Transform Robot { get { return GameObject.Find("Character").transform; } }
    static bool Dead { get { return Support.Find<GotHit>("Character").Dead; } }

    /// <summary>
    /// Passes when the two points are less than 0.05 units apart; the failure message prints both
    /// vectors.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.05f, expected + " != " + actual);
    }

    /// <summary>
    /// Counts exact matches, so a test can prove a sound played once, or N times, rather than just
    /// appearing.
    /// </summary>
    static int Count(string line) { return Support.Lines().Count(l => l == line); }

    /// <summary>
    /// The 5.1 s step lands just past "Go!" at 5 s. Passing an earlier data path reuses that run's
    /// save file.
    /// </summary>
    static void Play(string dataPath = null)
    {
        Support.Boot(1, dataPath);
        Support.Run("5.1");
    }

    [Fact]
    public void LevelStartsWithTheCountdownAndTheRobotDropsInUntouched()
    {
        Support.Boot(1);
        Support.Run("1");
        // One second after loading, the robot is still dropping in at height 14.
        Near(new Vector3(0, 14, 0), Robot.position);
        Assert.False(Support.Find<Image>("AttackButton").enabled);
        // By 4.9 s the held jump, attack and stick inputs must have had no effect, because the
        // game has not started.
        Support.Run("3.9 Vertical=1 Joystick1Button0 JoystickButton2");
        string[] lines = Support.Lines();
        foreach (string line in new[] { "text StartText \"Level 1: Reach the star\"", "sound IntroSound", "sound Music1Sound",
            "anim StartText CountDown", "text CountDown \"2\"", "text CountDown \"1\"", "at Character (0.0, 1.0, 0.0)" })
            Assert.Contains(line, lines);
        foreach (string line in new[] { "text CountDown \"Go!\"", "sound JumpSound", "sound ActionSound" })
            Assert.DoesNotContain(line, lines);
        Assert.True(Support.Find<Image>("AttackButton").enabled);
        Support.Run("0.2");
        Assert.Contains("text CountDown \"Go!\"", Support.Lines());
        // By 5.1 s four countdown sounds have played, the last alongside "Go!".
        Assert.Equal(4, Count("sound CountDownSound"));
        Assert.True(Util.Game.Running);
        Near(new Vector3(0, 1, 0), Robot.position);
    }

    [Fact]
    public void TheStickMovesAndTurnsTheRobotFromAGamepadOrOnAndroidFromTouch()
    {
        Play();
        // Booting forces LinuxPlayer, which selects the gamepad.
        Assert.Equal(Util.ControlTypes.GameController, Support.Find<ControlSetter>("Controller").ControlType);
        RectTransform knob = Support.Find<RectTransform>("JoystickInside");
        Vector2 rest = knob.anchoredPosition;
        Support.Run("1 Vertical=1", "0.5 Horizontal=1");
        // At about 6 units/s, 1 s forward gives z of about 6 and 0.5 s sideways gives x of about
        // 3, with the robot turned to face +x (yaw 90).
        Assert.InRange(Robot.position.z, 5.9f, 6.1f);
        Assert.InRange(Robot.position.x, 2.8f, 3.1f);
        Assert.Equal(90, Robot.eulerAngles.y, 1);
        // Released, the stick recentres; a finger on it then moves the robot with the gamepad idle.
        Support.Run("0.1");
        Assert.Equal(rest, knob.anchoredPosition);
        Assert.Equal(0, Util.Joystick.Angle);
        Support.Run("1 touch=252,130");
        // The touch drags the stick backward for 1 s, taking z from about 6 back to about 0, the
        // same 6 units it gives on Android.
        Assert.InRange(Robot.position.z, -0.2f, 0.2f);

        Support.Boot(1);
        Application.platform = RuntimePlatform.Android;
        // Android is set after Boot and before the first step, so the controller picks touch
        // input.
        Support.Run("5.1");
        Assert.Equal(Util.ControlTypes.TouchInput, Support.Find<ControlSetter>("Controller").ControlType);
        Support.Run("1 Vertical=1");
        // In touch mode the gamepad stick is ignored, so z stays at 0.
        Assert.Equal(0, Robot.position.z, 1);
        Support.Run("1 touch=252,130");
        Assert.Equal(0, Robot.position.x, 1);
        Assert.InRange(Robot.position.z, -6.1f, -5.8f);
        Assert.Equal(180, Robot.eulerAngles.y, 0);

        // The menu keeps the gamepad even on Android.
        Support.Boot(0);
        Application.platform = RuntimePlatform.Android;
        Support.Run("0.1");
        Assert.Equal(Util.ControlTypes.GameController, Support.Find<ControlSetter>("Controller").ControlType);
    }

    [Fact]
    public void JumpRisesAboutThreeUnitsOnlyFromTheGroundAndAGroundObjectCarriesTheRobot()
    {
        Play();
        // Jump at once, then check 0.7 s later: from ground height 1 the robot is near 4, about
        // three units up.
        Support.Run("0.1 Joystick1Button0", "0.7");
        Assert.Contains("sound JumpSound", Support.Lines());
        Assert.Contains("anim Character JUMP", Support.Lines());
        Assert.InRange(Robot.position.y, 3.9f, 4.4f);
        // The second press comes while airborne and must not jump; one more second lands the robot
        // back at height 1.
        Support.Run("0.1 Joystick1Button0", "1");
        Assert.Equal(1, Count("sound JumpSound"));
        Assert.Equal(1, Robot.position.y, 2);
        Assert.True(Support.Find<CharJump>("Character").Grounded);

        // Onto MovingCube as it comes back, then out with it to its far end.
        Support.Boot(1);
        // The leftward walk times the step onto MovingCube on its return. Five idle seconds then
        // carry the robot, now parented to it, near the cube's far end at x -25.
        Support.Run("5.8", "2.75 Horizontal=-1", "5");
        Assert.Equal("MovingCube", Robot.parent.name);
        Assert.InRange(Robot.position.x, -24.5f, -22f);
        Assert.Equal(1, Robot.position.y, 1);
        Assert.False(Dead);
    }

    [Fact]
    public void SpeedBoostDoublesTheSpeedAndDecaysOverTwoSecondsBeforeTheNextOne()
    {
        Play();
        CharController controller = Support.Find<CharController>("Character");
        Image fill = Support.Find<Image>("AttackButton");
        Support.Run("0.1 JoystickButton2");
        Assert.Contains("sound ActionSound", Support.Lines());
        // A boost doubles the base speed of 6 to 12, and it has barely decayed after 0.1 s.
        Assert.InRange(controller.Speed, 11.4f, 12);
        Assert.InRange(fill.fillAmount, 0, 0.06f);
        Assert.True(Support.Find<TrailRenderer>("Trail").enabled);
        Assert.True(Support.Find<ParticleSystem>("TrailParticles").enableEmission);
        // The press at 1 s is ignored. Speed is halfway through its 2 s fall from 12 to 6, about
        // 9, and the fill is about 0.5.
        Support.Run("0.9", "0.1 JoystickButton2");
        Assert.Equal(1, Count("sound ActionSound"));
        Assert.InRange(controller.Speed, 8.5f, 9.5f);
        Assert.InRange(fill.fillAmount, 0.45f, 0.6f);
        Assert.DoesNotContain("sound SpeedReadySound", Support.Lines());
        // At 2.1 s the decay is over: speed is back to 6, the fill is full and the ready sound
        // plays, after which a press boosts again.
        Support.Run("1");
        Assert.Contains("sound SpeedReadySound", Support.Lines());
        Assert.Equal(6, controller.Speed);
        Assert.InRange(fill.fillAmount, 0.99f, 1.01f);
        Support.Run("0.1 JoystickButton2");
        Assert.Equal(2, Count("sound ActionSound"));
    }

    [Fact]
    public void TheBarEmptiesOverGameTimeLosingAStarAtEachStarsTimeThenTheRobotDies()
    {
        Play();
        Image bar = Support.Find<Image>("Fill");
        Support.Run("4.8");
        // The bar drains over 15 s of game time, so after about 4.7 s it reads about 0.69; the
        // one-decimal precision allows for timing drift.
        Assert.Equal(1 - 4.7f / 15, bar.fillAmount, 1);
        Assert.DoesNotContain("sound LoseStarSound", Support.Lines());
        Support.Run("0.4");
        Assert.Contains("anim Stars StarDisable1", Support.Lines());
        // Six more seconds take away stars 2 and 3, but the robot is still alive.
        Support.Run("3", "3");
        Assert.Contains("anim Stars StarDisable2", Support.Lines());
        Assert.Contains("anim Stars StarDisable3", Support.Lines());
        Assert.Equal(3, Count("sound LoseStarSound"));
        Assert.False(Dead);
        // Total play is now 0.1 + 4.8 + 0.4 + 6 + 3.9 = 15.2 s, past the 15 s bar, so the robot
        // dies.
        Support.Run("3.9");
        Assert.InRange(bar.fillAmount, -0.01f, 0.01f);
        Assert.True(Dead);
        Assert.Contains("sound Explosion", Support.Lines());
    }

    [Fact]
    public void ReachingTheStarWinsWithTheEndMenuWhoseButtonsLoadTheScenes()
    {
        Play();
        // At about 6 units/s, 3.5 s forward reaches the star; the extra 3 s let the end menu
        // finish.
        Support.Run("3.5 Vertical=1", "3");
        string[] lines = Support.Lines();
        foreach (string line in new[] { "sound StarSound", "emit StarParticles 50", "anim Character MainCharWin", "sound WinSound", "anim EndMenu EndMenu" })
            Assert.Contains(line, lines);
        Assert.Equal(3, Count("sound GUIStarSound"));
        Near(Vector3.one, GameObject.Find("EndMenuStar3").transform.localScale);
        // The best star count for the first level is stored at index 0 of StarsGot.
        Assert.Equal(3, Util.Saver.StarsGot[0]);

        foreach ((string button, int scene) in new[] { ("RetryButtonEnd", 1), ("NextLevelButtonEnd", 2), ("MainMenuButtonEnd", 0) })
        {
            Play();
            // The click is checked in two steps: right after it, scene 1 is still loaded; 0.2 s
            // later the target scene is.
            Support.Run("3.5 Vertical=1", "2", "0.9 click=" + button);
            Assert.Equal(1, Application.loadedLevel);
            Support.Run("0.2");
            Assert.Equal(scene, Application.loadedLevel);
        }
    }

    [Fact]
    public void FallingOffDiesScatteringThePartsAndTheDeathMenuReloadsOrGoesToTheMenu()
    {
        foreach ((string button, int scene) in new[] { ("RetryButtonDead", 1), ("MainMenuButtonDead", 0) })
        {
            Play();
            // Walking right for 4 s runs off the edge; the extra second lets the death play out.
            Support.Run("4 Horizontal=1", "1");
            Assert.True(Dead);
            Assert.Contains("sound Explosion", Support.Lines());
            Assert.Contains("emit DeathExplode 10", Support.Lines());
            Assert.NotNull(GameObject.Find("Part1").GetComponent<Rigidbody>());
            // The death sound and death menu follow one second after the fall.
            Support.Run("1");
            Assert.Contains("sound DeathSound", Support.Lines());
            Assert.Contains("anim DeathMenu DeathMenu", Support.Lines());
            Support.Run("0.1 click=" + button, "1");
            Assert.Contains("load " + scene, Support.Lines());
        }

        // Ads start in the menu; seed 19 draws the 16% chance and then the video, seed 0 no ad.
        Support.Boot(0);
        foreach ((int seed, int ads) in new[] { (19, 1), (0, 0) })
        {
            Support.Boot(1);
            // Seeding after Boot and before the steps makes this run's random draws, and so its
            // ad, repeatable.
            UnityEngine.Random.InitState(seed);
            Support.Run("5.1", "4 Horizontal=1", "3");
            Assert.Equal(ads, Count("ad video"));
            Assert.DoesNotContain("ad interstitial", Support.Lines());
        }
    }

    [Fact]
    public void EscapePausesEverythingAndThePauseButtonsResumeRetryOrLeave()
    {
        string data = Support.Boot(1);
        // Escape is pressed with the stick held, so the robot is moving when the pause starts.
        Support.Run("5.1", "0.5 Vertical=1", "0.1 Escape Vertical=1");
        Assert.Contains("anim PauseMenu PauseMenuOn", Support.Lines());
        Assert.Equal(0, Time.timeScale);
        // Snapshots taken while paused; the next steps must change none of them.
        float time = Time.time, z = Robot.position.z, fill = Support.Find<Image>("Fill").fillAmount;
        // Two seconds of stick input while paused, plus a slider drag and a music toggle on the
        // pause menu.
        Support.Run("2 Vertical=1", "0.1 slider=SliderButtons:30 click=MusicButton");
        Assert.Equal(time, Time.time);
        Assert.Equal(z, Robot.position.z);
        Assert.Equal(fill, Support.Find<Image>("Fill").fillAmount);
        // The shown size text (75) differs from the stored slider value (30).
        Assert.Contains("text ButtonSizeText \"Buttonsize: 75\"", Support.Lines());
        Assert.Equal(30, Util.Saver.ButtonSize);

        Support.Run("0.1 Escape");
        Assert.Contains("anim PauseMenu PauseMenuOff", Support.Lines());
        Assert.Equal(1, Time.timeScale);
        // By the time the pause closes, the music and button-size settings have been written to
        // the save file.
        string save = System.IO.File.ReadAllText(Support.SaveFile(data));
        Assert.Contains("<music>false</music>", save);
        Assert.Contains("<ButtonSize>30</ButtonSize>", save);
        Support.Run("0.5 Vertical=1");
        // At about 6 units/s, 0.5 s forward moves about 3 units, so more than 2 shows the robot
        // runs again.
        Assert.True(Robot.position.z > z + 2);

        Support.Run("0.1 Escape", "0.1 click=ResumeButtonPause");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(2, Count("anim PauseMenu PauseMenuOff"));
        foreach ((string button, int scene) in new[] { ("RetryButtonPause", 1), ("MainMenuButtonPause", 0) })
        {
            // Escape, a click, then a second for the load. Time scale must be back to 1 even
            // though the game was paused when the click came.
            Support.Run("0.1 Escape", "0.1 click=" + button, "1");
            Assert.Contains("load " + scene, Support.Lines());
            Assert.Equal(1, Time.timeScale);
        }
    }

    [Fact]
    public void EachHazardKillsTheRobot()
    {
        // Each run holds a hazard, the largest robot-to-hazard distance at death, and steps that
        // lead to it; only the last step may kill.
        var runs = new (string hazard, float reach, string[] lines)[]
        {
            ("Laser", 10.1f, new[] { "1.67 Horizontal=-1", "0.6", "0.2" }),
            ("Cannon", 8, new[] { "1.67 Horizontal=1", "0.5 Vertical=-1", "2" }),
            ("BombRobot", 2, new[] { "1 Horizontal=-1", "0.5 Vertical=-1", "2" }),
            ("PatrolRobot", 2, new[] { "1.33 Horizontal=1", "1.83 Vertical=1" }),
            ("Spikes", 2, new[] { "2.5 Vertical=1", "0.83 Horizontal=-1" }),
            ("CubeEater", 2, new[] { "0.83 Horizontal=1", "4.2 Vertical=1" }),
        };
        foreach ((string hazard, float reach, string[] lines) in runs)
        {
            Support.Boot(1);
            // The hazard transform is taken right after Boot, before any step runs.
            Transform target = GameObject.Find(hazard).transform;
            Support.Run("5.7");
            // C# ranges: every step but the last, which must leave the robot alive, then the last
            // step alone.
            Support.Run(lines[..^1]);
            Assert.False(Dead, hazard);
            Support.Run(lines[^1]);
            Assert.True(Dead, hazard);
            Assert.True(Vector3.Distance(Robot.position, target.position) < reach, hazard + " " + Robot.position);
            // One explosion per run, so a second contact does not kill again.
            Assert.Equal(1, Count("sound Explosion"));
        }
    }

    [Fact]
    public void MovingPartsTravelTurnFallAndOpen()
    {
        Support.Boot(1);
        Support.Run("1");
        Assert.Equal(90, Support.Find<Transform>("Spinner").eulerAngles.y, 0);
        Support.Run("3");
        // At 4 s MovingCube is at its far end, x -25; at 9 s it is back at x -17.
        Assert.Equal(-25, GameObject.Find("MovingCube").transform.position.x, 0);
        Near(new Vector3(0, 4, 30), GameObject.Find("RoundAbout").transform.position);
        Support.Run("5");
        Assert.Equal(-17, GameObject.Find("MovingCube").transform.position.x, 0);
        Transform roundAbout = GameObject.Find("RoundAbout").transform;
        Assert.Equal(36, roundAbout.position.z, 0);
        float turned = roundAbout.eulerAngles.y;
        Support.Run("1");
        // RoundAbout stops turning: its yaw is unchanged over the next second.
        Assert.Equal(turned, roundAbout.eulerAngles.y);

        // Across Pad, then onto FallingCube, which shakes for 1 s and falls with the robot.
        Support.Boot(1);
        Transform falling = GameObject.Find("FallingCube").transform;
        Support.Run("5.7", "0.83 Vertical=1", "2.8 Horizontal=1");
        Assert.Contains("sound TriggerSound", Support.Lines());
        // The robot has pressed the pad: PadTop sinks to local z -0.3 and Door moves 5.3 units
        // from x 5.
        Assert.Equal(-0.3f, GameObject.Find("PadTop").transform.localPosition.z, 3);
        Assert.Equal(5 - 5.3f, GameObject.Find("Door").transform.position.x, 0);
        Assert.Contains("sound FallingCubeShakeSound", Support.Lines());
        // During the shake the cube stays at y -0.5; after 1 s it falls, taking the robot below
        // 0.5.
        Assert.Equal(-0.5f, falling.position.y);
        Support.Run("1");
        Assert.Contains("sound FallingCubeFallSound", Support.Lines());
        Assert.True(falling.position.y < -1);
        Assert.True(Robot.position.y < 0.5f);
        // The cube is still there 9.5 s later and gone 0.5 s after that.
        Support.Run("9.5");
        Assert.NotNull(GameObject.Find("FallingCube"));
        Assert.InRange(GameObject.Find("FallingCubeMesh").transform.localPosition.z, -1.6f, -1.3f);
        Support.Run("0.5");
        Assert.Null(GameObject.Find("FallingCube"));
    }

    [Fact]
    public void TheCameraKeepsTheRobotInItsDeadZoneThenEasesTowardIt()
    {
        Play();
        Transform camera = GameObject.Find("Main Camera").transform;
        Support.Run("2 Horizontal=1");
        // Moving right, the robot leads the camera by 3 units in x, which is where the dead zone
        // keeps it.
        Assert.InRange(Robot.position.x - camera.position.x, 2.85f, 3.15f);
        Support.Run("1 Vertical=1");
        Assert.InRange(Robot.position.z - camera.position.z, 12.85f, 13.15f);
        Support.Run("1 Vertical=-1", "1 Vertical=-1");
        // Moving forward, the robot is held 13 units ahead of the camera in z; moving back, 7
        // units.
        Assert.InRange(Robot.position.z - camera.position.z, 6.85f, 7.15f);
        Support.Run("2 Horizontal=1", "3");
        Assert.True(Dead);
        // Once the robot is dead the camera eases to 8 units up and 10 units behind it.
        Near(new Vector3(Robot.position.x, 8, Robot.position.z - 10), camera.position);
    }

    // Each control's state over press, hold, release and idle frames, per input mode.
    [Fact]
    public void EachControlReportsItsStatesFromTouchGamepadKeyboardAndMouse()
    {
        // Getters for the five buttons, in the same order as the first five entries of each press
        // list; entry six moves the stick.
        Func<ButtonStates>[] states = { () => Util.AttackButton.currentState, () => Util.JumpButton.currentState,
            () => Util.DefendButton.currentState, () => Util.LeftButton.currentState, () => Util.RightButton.currentState };
        string[] touch = { "1000,300", "1000,100", "1200,100", "50,50", "250,50", "350,230" };
        var modes = new (string name, string[] press)[]
        {
            ("touch", touch.Select(p => "touch3=" + p).ToArray()),
            ("gamepad", new[] { "JoystickButton2", "Joystick1Button0", "JoystickButton0", "JoystickButton0", "JoystickButton0", "Horizontal=1" }),
            ("keyboard", new[] { "Space", "Space", "L", "A", "D", "D" }),
            ("mouse", touch.Select(p => "mouse=" + p).ToArray()),
        };
        foreach ((string mode, string[] press) in modes)
        {
            Support.Boot(1);
            Support.Run("0.1");
            foreach (MonoBehaviour control in new MonoBehaviour[] { Util.AttackButton, Util.JumpButton, Util.DefendButton, Util.LeftButton, Util.RightButton, Util.Joystick })
                foreach (string flag in new[] { "KeyboardTest", "GameController", "mouseTest", "keyboardTest", "mousetest" })
                    control.GetType().GetField(flag)?.SetValue(control, flag.ToLower() == mode + "test" || (flag == "GameController" && mode == "gamepad"));
            for (int i = 0; i < 5; i++)
            {
                // Zero-length steps: two pressed and two released, each read right after its step.
                // Select is lazy, so the steps only run when ToArray enumerates them once, in
                // order.
                var seen = new[] { "0 " + press[i], "0 " + press[i], "0", "0" }.Select(line => { Support.Run(line); return states[i](); });
                Assert.Equal(new[] { ButtonStates.FIRSTTOUCH, ButtonStates.STAY, ButtonStates.LEAVE, ButtonStates.NOTOUCH }, seen.ToArray());
            }
            Support.Run("0.1 " + press[5]);
            // Holding the stick input for 0.1 s pushes the stick almost fully right; released, it
            // returns to zero.
            Assert.True(Util.Joystick.Position.x > 0.9f, mode);
            Support.Run("0.1");
            Assert.Equal(Vector2.zero, Util.Joystick.Position);
        }
        // A mouse press beside the stick leaves it free of finger 0; in keyboard mode a finger drives it.
        Support.Run("0 mouse=1000,300", "0", "0.1 touch=1000,300");
        Assert.Equal(Vector2.zero, Util.Joystick.Position);
        Util.Joystick.mousetest = false;
        Util.Joystick.keyboardTest = true;
        Support.Run("0", "0.1 touch=350,230");
        Assert.True(Util.Joystick.Position.x > 0.9f);
    }

    [Fact]
    public void StarsAreCountedFromTheKeptOnesAndSavedOnlyWhenBetter()
    {
        string data = Support.Boot(1);
        // Waiting 7.5 s before the run loses one star, so the end menu shows two.
        Support.Run("7.5", "3.5 Vertical=1", "3");
        Assert.Equal(2, Count("sound GUIStarSound"));
        Near(Vector3.one, GameObject.Find("EndMenuStar2").transform.localScale);
        Assert.Equal(Vector3.zero, GameObject.Find("EndMenuStar3").transform.localScale);
        // Reusing the data folder proves the two stars were saved.
        Play(data);
        Assert.Equal(2, Util.Saver.StarsGot[0]);
        Support.Run("3.5 Vertical=1", "3");
        Support.Boot(1, data);
        Assert.Equal(3, Util.Saver.StarsGot[0]);
        // A later two-star win does not overwrite the saved three.
        Support.Run("7.5", "3.5 Vertical=1", "3");
        Support.Boot(1, data);
        Assert.Equal(3, Util.Saver.StarsGot[0]);
    }

    [Fact]
    public void PauseFreezesWaitForSeconds()
    {
        Support.Boot(1);
        // Pausing at 1.1 s for 5 s must hold back the music and the countdown, which wait on game
        // time.
        Support.Run("1", "0.1 Escape", "5");
        Assert.DoesNotContain("sound Music1Sound", Support.Lines());
        Assert.DoesNotContain("text CountDown \"2\"", Support.Lines());
        Support.Run("0.1 Escape", "0.5");
        Assert.Contains("sound Music1Sound", Support.Lines());
    }

    [Fact]
    public void AHazardKillsOnlyWhileTheGameRunsAndOnlyOnce()
    {
        Support.Boot(1);
        Support.Run("1");
        // Placed beside a hazard before "Go!"; five seconds later the game is running and the
        // robot is still alive.
        Robot.position = new Vector3(-5, 1, 15);
        Support.Run("5");
        Assert.True(Util.Game.Running);
        Assert.False(Dead);
        Support.Run("0.5 Horizontal=1", "0.5 Horizontal=-1");
        Assert.True(Dead);
        // Dropped below the level after dying, the robot must not trigger a second explosion or
        // death sound.
        Robot.position = new Vector3(-10, -8, 0);
        Support.Run("3");
        Assert.Equal(1, Count("sound Explosion"));
        Assert.Equal(1, Count("sound DeathSound"));
    }

    [Fact]
    public void ATouchThatBeginsOutsideAButtonNeverClaimsIt()
    {
        Support.Boot(1);
        Application.platform = RuntimePlatform.Android;
        // Steps without a gap continue one finger from the empty point across each button
        // position; none of the buttons may take it.
        Support.Run("0.1", "0.1 touch=640,600", "0.1 touch=1000,300", "0.1 touch=1000,100", "0.1 touch=1200,100", "0.1 touch=50,50", "0.1 touch=250,50");
        foreach (ButtonStates state in new[] { Util.AttackButton.currentState, Util.JumpButton.currentState, Util.DefendButton.currentState,
            Util.LeftButton.currentState, Util.RightButton.currentState })
            Assert.Equal(ButtonStates.NOTOUCH, state);
    }
}

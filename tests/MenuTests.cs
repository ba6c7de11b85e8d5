/*
 * Plays the menu scene 0 and checks the level map, level menu, settings, audio buttons, quit
 * prompt, cannon and save file. The checks read logged lines, object state and the XML written to
 * the save path. BootWithStars saves star counts through Util.Saver and boots again on the same
 * path, so a test can start with levels already earned.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Centre is half of the default 1280x720 screen, where the current level cube is hit. Sky is a
    /// lower point on the background, used to start drags.
    /// </summary>
    const string Sky = "mouse=640,600", Centre = "mouse=640,360";

    // Writes the stars earned through the game's own save, then starts scene 0 again on it.
    static string BootWithStars(params float[] stars)
    {
        // Stars are copied into StarsGot from index 0, so BootWithStars(3) gives level 1 three
        // stars; the first boot's path is reused so the second boot reads that save.
        string path = Support.Boot(0);
        stars.CopyTo(Util.Saver.StarsGot, 0);
        Util.Saver.Save();
        return Support.Boot(0, path);
    }

    /// <summary>
    /// Counts exact matches among the logged lines, for checks that something happened a given
    /// number of times.
    /// </summary>
    static int Count(string line) { return Support.Lines().Count(l => l == line); }

    static float CameraX() { return Camera.main.transform.position.x; }

    [Fact]
    public void LevelMapShowsTheStarsAndTheRobotWalksToTheCurrentLevel()
    {
        BootWithStars(3);
        Support.Run("0.1");
        LevelCube cube = Support.Find<LevelCube>("LevelCube1");
        Assert.True(cube.ThreeStars.gameObject.activeSelf);
        Assert.Same(cube.BlueMesh, cube.GetComponent<MeshFilter>().mesh);
        Assert.NotNull(GameObject.Find("LevelCube2"));
        // With level 1 won, the camera starts at x = 10 and the robot walks from x = 5 to x = 10
        // within 2 s.
        Assert.Equal(10, CameraX());
        Assert.Contains("at MenuRobot (5.0, 1.0, 0.0) rot (0.0, 90.0, 0.0)", Support.Lines());
        Support.Run("2");
        Assert.Contains("at MenuRobot (10.0, 1.0, 0.0)", Support.Lines());
    }

    [Fact]
    public void LockedLevelsStayHiddenAndOnlyEarnedStarsShow()
    {
        Support.Boot(0);
        Support.Run("0.1");
        // With no stars only level 1 exists: cube 2, its label and every star stay absent.
        Assert.Null(GameObject.Find("LevelCube2"));
        Assert.Null(GameObject.Find("LevelText2"));
        Assert.Null(GameObject.Find("Star1"));
        Assert.Equal("Tap a cube to play.", Support.Find<Text>("BottomTipp").text);

        BootWithStars(2);
        Support.Run("0.1");
        LevelCube cube = Support.Find<LevelCube>("LevelCube1");
        Assert.True(cube.TwoStars.gameObject.activeSelf);
        Assert.False(cube.ThreeStars.gameObject.activeSelf);
        // Two stars show TwoStars but not ThreeStars, and the cube keeps a mesh other than
        // BlueMesh, which it had with three.
        Assert.NotSame(cube.BlueMesh, cube.GetComponent<MeshFilter>().mesh);
        LevelMenu menu = Support.Find<LevelMenu>("LevelMenu");
        // A press left of centre opens level 1 with two of three stars lit; after closing, a press
        // on Centre opens level 2, which has none.
        Support.Run("0.1 mouse=328,360", "0.2");
        Assert.Contains("text LevelName \"1: Run\"", Support.Lines());
        Assert.True(menu.Star2.enabled && !menu.Star3.enabled);
        Support.Run("0.1 click=CloseButton", "0.2", "0.1 " + Centre, "0.2");
        Assert.Contains("text LevelName \"2: Fly\"", Support.Lines());
        Assert.False(menu.Star1.enabled);
    }

    [Fact]
    public void DraggingTheSkyScrollsWithinTheOpenLevels()
    {
        Support.Boot(0);
        Support.Run("0.1", "0.1 " + Sky, "0.1 mouse=680,600", "0.1");
        // With no level won the drag has no room and the camera stays at 5.
        Assert.Equal(5, CameraX());

        BootWithStars(1);
        Support.Run("0.1", "0.1 " + Sky, "0.1 mouse=680,600");
        // With two open levels the camera is kept between 5 and 10: a 40 px drag right moves it
        // from 10 to 8, a long drag left stops at 10 and a long drag right stops at 5.
        Assert.Equal(8, CameraX());
        Support.Run("0.1 mouse=400,600");
        Assert.Equal(10, CameraX());
        Support.Run("0.1 mouse=1000,600");
        Assert.Equal(5, CameraX());
    }

    [Fact]
    public void PressAndReleaseOnTheCubeOpensTheLevelMenuAndPlayLoadsTheLevel()
    {
        Support.Boot(0);
        Support.Run("0.1 " + Centre, "0.5");
        string[] lines = Support.Lines();
        Assert.Contains("text LevelName \"1: Run\"", lines);
        Assert.Contains("sound MenuClickSound", lines);
        // The load waits: it is absent 0.4 s after the Play click step began and present 0.2 s
        // later.
        Support.Run("0.1 click=PlayButton", "0.3");
        Assert.DoesNotContain("load 1", Support.Lines());
        Support.Run("0.2");
        Assert.Contains("load 1", Support.Lines());
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void OnlyAPressAndReleaseOnTheSameCubeOpensTheMenu()
    {
        BootWithStars(1);
        string open = "anim LevelMenu LevelMenuStart";
        // A press on cube 1 released on the centre cube opens nothing; two press-and-release pairs
        // on Centre yield exactly one opening.
        Support.Run("0.1 mouse=328,360", "0.1 " + Centre, "0.2");
        Assert.Equal(0, Count(open));
        Support.Run("0.1 " + Centre, "0.2", "0.1 " + Centre, "0.2");
        Assert.Equal(1, Count(open));
        Support.Run("0.1 click=CloseButton", "0.2");
        Assert.False(Support.Find<LevelMenu>("LevelMenu").On);
        // A drag from the sky that ends on the cube opened last.
        Support.Run("0.1 " + Sky, "0.1 " + Centre, "0.2");
        Assert.Equal(1, Count(open));
    }

    [Fact]
    public void SettingsResizeTheControlsAndSwitchTheResolution()
    {
        string path = Support.Boot(0);
        RectTransform joystick = (RectTransform)GameObject.Find("JoystickOutside").transform;
        RectTransform jump = (RectTransform)GameObject.Find("JumpButton").transform;
        Support.Run("0.1", "0.01 click=SettingsButton");
        // Opening the settings moves JoystickOutside right by 300 over the next second and shows
        // its image.
        float off = joystick.anchoredPosition.x;
        Support.Run("1");
        Assert.Equal(off + 300, joystick.anchoredPosition.x, 1);
        Assert.True(joystick.GetComponent<Image>().enabled);
        Assert.Contains("text ButtonSizeText \"Buttonsize: 57\"", Support.Lines());
        float jumpSize = jump.sizeDelta.x;
        // Setting SliderButtons to 30 shows "Buttonsize: 75" and makes the joystick 384 wide.
        // ResoButton switches to 640x360 and labels it LD. SaveButton closes the pause menu and
        // writes ButtonSize to the save file.
        Support.Run("0.1 slider=SliderButtons:30", "0.1 click=ResoButton", "0.1 click=SaveButton");
        string[] lines = Support.Lines();
        Assert.Contains("text ButtonSizeText \"Buttonsize: 75\"", lines);
        Assert.Equal(384, joystick.sizeDelta.x);
        Assert.True(jump.sizeDelta.x > jumpSize);
        Assert.Contains("resolution 640x360", lines);
        Assert.Equal("LD", Support.Find<Text>("TextHD").text);
        Assert.Equal("anim PauseMenu PauseMenuOff", lines.Last(l => l.StartsWith("anim PauseMenu")));
        Assert.Contains("<ButtonSize>30</ButtonSize>", File.ReadAllText(Support.SaveFile(path)));
        // Two more clicks open and close the settings again, so the last pause animation is Off
        // once more.
        Support.Run("0.1 click=SettingsButton", "0.1 click=SettingsButton");
        Assert.Equal("anim PauseMenu PauseMenuOff", Support.Lines().Last(l => l.StartsWith("anim PauseMenu")));

        // A new boot on the same path reapplies the saved resolution and its label.
        Support.Boot(0, path);
        Support.Run("0.1");
        Assert.Contains("resolution 640x360", Support.Lines());
        Assert.Equal("LD", Support.Find<Text>("TextHD").text);
    }

    [Fact]
    public void MusicAndSoundButtonsMuteAndTheChoiceIsSaved()
    {
        string path = Support.Boot(0);
        Image music = Support.Find<Image>("MusicButton");
        Support.Run("0.1", "0.1 click=MusicButton");
        Assert.Contains("volume Music1Sound 0", Support.Lines());
        // Muting music logs volume 0 and dims the button to alpha 0.3; a second click restores
        // volume and alpha 1.
        Assert.Equal(0.3f, music.color.a);
        Support.Run("0.1 click=MusicButton");
        Assert.Contains("volume Music1Sound 1", Support.Lines());
        Assert.Equal(1, music.color.a);
        Support.Run("0.1 click=SoundButton", "0.5", "0.1 click=SaveButton");
        // After SoundButton, the cannon shot in the next 0.5 s is logged as muted, and saving
        // stores sound as false.
        Assert.Contains("sound CannonSound (muted)", Support.Lines());
        Assert.Contains("<sound>false</sound>", File.ReadAllText(Support.SaveFile(path)));
    }

    [Fact]
    public void MenuTextsShowPercentTipAndARandomBackground()
    {
        BootWithStars(3);
        // Seeding after boot but before the first frame makes the background and tip picked in
        // that frame repeatable. The picked colour must be one of BackGround.Colors and also the
        // camera background.
        Random.InitState(3);
        Support.Run("0.1");
        Assert.Contains("text ProzentText \"50%\"", Support.Lines());
        Assert.Contains(Support.Lines(), l => l.StartsWith("text BottomTipp"));
        BackGround background = Support.Find<BackGround>("BackGround");
        Color color = background.rend.material.color;
        Assert.Equal(color, Camera.main.backgroundColor);
        Assert.Contains(color, background.Colors);
    }

    [Fact]
    public void EscapeShowsTheQuitPromptAndSavesWhichStartsOverAfterTwoSeconds()
    {
        string path = Support.Boot(0);
        Support.Run("0.1 Escape");
        Assert.Contains("anim QuitText QuitText", Support.Lines());
        Assert.Contains("sound MenuClickSound", Support.Lines());
        Assert.True(File.Exists(Support.SaveFile(path)));
        // Escape again within 2 s would end the process; after them it shows the prompt again.
        Support.Run("2.1", "0.1 Escape");
        Assert.Equal(2, Count("anim QuitText QuitText"));
    }

    [Fact]
    public void StartButtonLoadsTheFirstLevel()
    {
        Support.Boot(0);
        Support.Run("0.1", "0.1 click=StartButton");
        Assert.Contains("load 1", Support.Lines());
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void TheCannonFiresPooledBallsUpThatExplodeAfterFiveSeconds()
    {
        Support.Boot(0);
        // Over 12 s the cannon fires six times, each with smoke. Four balls have exploded, and the
        // muzzle's pool holds four objects. Every logged ball position has x = 0.
        Support.Run("12");
        string[] lines = Support.Lines();
        Assert.Equal(6, Count("sound CannonSound"));
        Assert.Equal(6, Count("emit Smoke 2"));
        Assert.Equal(4, Count("emit Explosion 2"));
        // Player.Output keeps the game-time prefix Player.Log adds, so this pins an explosion at
        // 5.52 s.
        Assert.Contains("5.52 emit Explosion 2", Player.Output);
        Assert.All(lines.Where(l => l.StartsWith("at CannonBall")), l => Assert.StartsWith("at CannonBall (0.0, ", l));
        Assert.Equal(4, Support.Find<GameObjectPool>("Muzzle").Objects.Length);
        Assert.DoesNotContain(lines, l => l.StartsWith("exception"));
    }

    [Fact]
    public void SaveKeepsDefaultsWritesXmlAndIsAppliedAtTheNextStart()
    {
        string path = Support.Boot(0);
        SaveLoad saver = Util.Saver;
        // A fresh save has music and sound on, ButtonSize 23 and ResoX 1280, and its XML root is
        // SaveData.
        Assert.True(saver.Music && saver.Sound);
        Assert.Equal(23, saver.ButtonSize);
        Assert.Equal(1280, saver.ResoX);
        saver.Music = false;
        saver.StarsGot[0] = 2;
        saver.Save();
        Assert.Equal("SaveData", XDocument.Load(Support.SaveFile(path)).Root.Name);

        // Booting again on the same path turns only Music1Sound down to 0, leaves MenuClickSound
        // at 1 and keeps the saved stars.
        Support.Boot(0, path);
        Assert.Equal(0, Support.Find<AudioSource>("Music1Sound").volume);
        Assert.Equal(1, Support.Find<AudioSource>("MenuClickSound").volume);
        Assert.Equal(2, Util.Saver.StarsGot[0]);
    }
}

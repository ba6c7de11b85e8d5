/*
 * Controls one level. Awake hides the menus, caps the frame rate, registers this instance and the
 * sound manager in Util, spawns the ad object and starts the StartGame coroutine. StartGame plays
 * the intro, counts down 3-2-1-Go and then sets Running, which the other scripts check before
 * acting. Play ends through Dead (time ran out or a hit) or GameWon (star pickup). Each path
 * clears Running, slides the GUI off, swaps the music and shows its menu. The button handlers play
 * a menu-off animation and load a scene after one second. Escape toggles pause through
 * Time.timeScale.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Game : MonoBehaviour
{

    /// <summary>
    /// Seconds allowed for the level. StarGUI calls Dead once this much running time has passed.
    /// </summary>
    public float GameTime = 15f;
    public enum GameTypes { PlatForm, Copter, TwoD };
    public GameTypes GameType;


    public GameObject Character;
    /// <summary>
    /// Seconds of running time after which StarGUI removes star i.
    /// </summary>
    public float[] StarsTimes = new float[3];
    /// <summary>
    /// Every star starts as earned. StarGUI clears entries as their times pass, and GameWonCo
    /// counts the ones left.
    /// </summary>
    public bool[] StarsGot = new bool[3] { true, true, true };

    /// <summary>
    /// Set only at "Go!" and cleared at the start of Die and GameWonCo. EndStar, StarGUI and other
    /// scripts read it through Util.Game.
    /// </summary>
    public bool Running = false;

    public Animator EndMenuAnim;
    public Animator DeathMenuAnim;
    public SoundManager soundManager;


    public Animator PauseMenuAnim;
    private bool Pause = false;

    public EndMenuStar[] EndMenuStars = new EndMenuStar[3];
    public UnityAdvertizer UnityAds;

    private bool adShown = false;
    private Animator CountDown;
    private Text CountDownText;

    private string countDownState = "CountDown";
    void Awake()
    {
        // The pause menu is found before it is deactivated, because GameObject.Find cannot locate
        // inactive objects.
        PauseMenuAnim = GameObject.Find("PauseMenu").GetComponent<Animator>();
        PauseMenuAnim.gameObject.SetActive(false);
        // The end and death menus are not looked up by name, so they must be assigned in the
        // Inspector.
        EndMenuAnim.gameObject.SetActive(false);
        DeathMenuAnim.gameObject.SetActive(false);
        Application.targetFrameRate = 60;

        // Set in Awake so that Start methods elsewhere, such as StarGUI's, can already read
        // Util.Game.
        Util.Game = this;

        Util.SoundManager = soundManager;
        // The AdsUnity prefab loaded from Resources must carry a UnityAdvertizer component.
        GameObject uni = (GameObject)(GameObject.Instantiate(Resources.Load("AdsUnity")));
        UnityAds = uni.GetComponent<UnityAdvertizer>();
        StartCoroutine(StartGame());
    }

    void Update()
    {
        // Update still runs while timeScale is 0, so Escape can close the pause menu too.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Pause)
            {
                ClosePauseMenu();
            }
            else
            {
                StartPauseMenu();
            }
        }
    }
    public void Dead()
    {
        StartCoroutine(Die());
    }

    private IEnumerator Die()
    {
        // Cleared first so that StarGUI stops counting and EndStar ignores pickups during the
        // death sequence.
        Running = false;
        GotHit gh = Character.GetComponent<GotHit>();
        // The character may already be dead from a hit. In that case Die is not called a second
        // time.
        if (!gh.Dead)
        {
            gh.Die();
        }
        // Detaches the character from any parent so it no longer follows that transform.
        Character.transform.parent = null;
        yield return new WaitForSeconds(.5f);
        Util.GuiOnOff.StartLerpToOffPos();
        yield return new WaitForSeconds(.5f);
        Util.SoundManager.StopSound(SoundManager.Sounds.Music1);
        Util.SoundManager.PlaySound(SoundManager.Sounds.Death);
        DeathMenuAnim.gameObject.SetActive(true);
        DeathMenuAnim.Play("DeathMenu", 0, 0);

        yield return new WaitForSeconds(.77f);
        // Random.Range with integers excludes the upper bound, so values run from 0 to 99. The
        // first test passes for 84 to 99 (16 percent). Inside that, 67 to 99 (33 percent) shows a
        // video, so about 5 percent of deaths show a video and about 11 percent show an
        // interstitial.
        if (Random.Range(0, 100) > 83)
        {
            if (Random.Range(0, 100) > 66)
            {
                UnityAds.ShowAdVideo();
            }
            else
            {
                UnityAds.ShowAdInter();
            }
        }
    }

    private IEnumerator StartGame()
    {
        // PlatForm starts Music1 before the countdown. Copter waits the same two seconds in
        // silence and starts Music1 at "Go!".
        if (GameType == GameTypes.PlatForm)
        {
            CountDown = GameObject.Find("StartText").GetComponent<Animator>();
            CountDownText = GameObject.Find("CountDown").GetComponent<Text>();
            Util.SoundManager.PlaySound(SoundManager.Sounds.Intro);
            yield return new WaitForSeconds(1.5f);
            Util.SoundManager.PlaySound(SoundManager.Sounds.Music1);
            yield return new WaitForSeconds(.5f);
        }
        if (GameType == GameTypes.Copter)
        {
            CountDown = GameObject.Find("StartText").GetComponent<Animator>();
            CountDownText = GameObject.Find("CountDown").GetComponent<Text>();
            Util.SoundManager.PlaySound(SoundManager.Sounds.Intro);
            yield return new WaitForSeconds(1.5f);

            yield return new WaitForSeconds(.5f);
        }

        // The controls slide in during the countdown. Running stays false until the end, so the
        // player cannot act yet.
        Util.GuiOnOff.Init();
        Util.SoundManager.PlaySound(SoundManager.Sounds.CountDown);
        // The first beat shows whatever text CountDownText already holds. Only 2, 1 and "Go!" are
        // written by this code.
        CountDown.CrossFade(countDownState, .3f, 0, 0);
        yield return new WaitForSeconds(1f);

        Util.SoundManager.PlaySound(SoundManager.Sounds.CountDown);
        CountDownText.text = "2";
        CountDown.Play(countDownState, 0, 0);
        yield return new WaitForSeconds(1f);

        Util.SoundManager.PlaySound(SoundManager.Sounds.CountDown);
        CountDownText.text = "1";
        CountDown.Play(countDownState, 0, 0);
        yield return new WaitForSeconds(1f);

        Util.SoundManager.PlaySound(SoundManager.Sounds.CountDown);
        CountDownText.text = "Go!";
        if (GameType == GameTypes.Copter)
        {
            Util.SoundManager.PlaySound(SoundManager.Sounds.Music1);
        }
        CountDown.Play(countDownState, 0, 0);
        // Play begins only here, about three seconds after Init.
        Running = true;
    }

    public void GameWon()
    {
        StartCoroutine(GameWonCo());
    }

    private IEnumerator GameWonCo()
    {
        Running = false;
        // Velocity is zeroed so the character stops where it touched the star. Copter also becomes
        // kinematic, so physics stops moving it.
        Character.GetComponent<Rigidbody>().velocity = Vector3.zero;
        if (GameType == GameTypes.Copter)
        {
            Character.GetComponent<Rigidbody>().isKinematic = true;
        }
        Character.GetComponent<Animator>().Play("MainCharWin", 0, 0);
        Character.GetComponent<Animator>().SetFloat("speed", 0);
        EndMenuAnim.gameObject.SetActive(true);
        yield return new WaitForSeconds(.5f);
        Util.GuiOnOff.StartLerpToOffPos();
        yield return new WaitForSeconds(.5f);
        Util.SoundManager.StopSound(SoundManager.Sounds.Music1);
        Util.SoundManager.PlaySound(SoundManager.Sounds.Win);
        EndMenuAnim.Play("EndMenu");
        int stars = 0;
        // StarsGot is counted backwards here, but the order does not change the total.
        for (int i = 0; i < 3; i++)
        {
            if (StarsGot[2 - i])
            {
                stars++;
            }
        }
        // Scene 0 is not a level, so scene N saves into slot N - 1. A new count is written only if
        // it beats the stored one. Example: scene 3 with 2 stars over a stored 1 sets slot 2 to 2
        // and saves.
        if (Util.Saver.StarsGot[Application.loadedLevel - 1] < stars)
        {
            Util.Saver.StarsGot[Application.loadedLevel - 1] = stars;
            Util.Saver.Save();
        }
        // End-menu star i shows StarsGot[2 - i]. Example: with {false, true, true}, stars 0 and 1
        // grow, half a second apart, and star 2 stays small.
        for (int i = 0; i < 3; i++)
        {
            if (StarsGot[2 - i])
            {
                yield return new WaitForSeconds(.5f);
                Util.SoundManager.PlaySound(SoundManager.Sounds.GUIStar);
                EndMenuStars[i].Grow();
            }
        }
        yield return new WaitForSeconds(.5f);

    }

    private void StartPauseMenu()
    {
        PauseMenuAnim.gameObject.SetActive(true);
        Pause = true;
        // timeScale 0 stops deltaTime-driven motion and scaled WaitForSeconds.
        Time.timeScale = 0;
        Util.SoundManager.PlaySound(SoundManager.Sounds.MenuClick);
        PauseMenuAnim.Play("PauseMenuOn", 0, 0f);
    }


    private void ClosePauseMenu()
    {
        // The object is kept active so the PauseMenuOff animation can play.
        PauseMenuAnim.gameObject.SetActive(true);
        Pause = false;
        Time.timeScale = 1;
        // Writes whatever Saver currently holds, so settings changed while paused are stored.
        Util.Saver.Save();
        Util.SoundManager.PlaySound(SoundManager.Sounds.MenuClick);
        PauseMenuAnim.Play("PauseMenuOff", 0, 0f);
    }

    private IEnumerator Restart()
    {

        yield return new WaitForSeconds(1f);
        // Reloads the current scene index.
        Application.LoadLevel(Application.loadedLevel);

    }

    private IEnumerator MainMenu()
    {

        yield return new WaitForSeconds(1f);
        Application.LoadLevel(0);

    }


    private IEnumerator NextLevel()
    {
        print("NEXt leVEL");
        yield return new WaitForSeconds(1f);

        // After the last scene in the build, this returns to scene 0. Example: with levelCount 6
        // and scene 5 loaded, it loads 0.
        if ((Application.loadedLevel + 1) == Application.levelCount)
        {
            Application.LoadLevel(0);
            yield break;
        }

        Application.LoadLevel((Application.loadedLevel + 1));

    }


    //******************//
    //Button clicks
    public void MainMenuButtonDead()
    {
        DeathMenuAnim.Play("DeathMenuEnd", 0, 0f);
        Util.SoundManager.PlaySound(SoundManager.Sounds.MenuClick);
        StartCoroutine(MainMenu());
    }

    public void RetryButtonDead()
    {
        DeathMenuAnim.Play("DeathMenuEnd", 0, 0f);
        Util.SoundManager.PlaySound(SoundManager.Sounds.MenuClick);
        StartCoroutine(Restart());
    }

    // End menu
    public void RetryButtonEnd()
    {
        EndMenuAnim.Play("EndMenuOff", 0, 0f);
        Util.SoundManager.PlaySound(SoundManager.Sounds.MenuClick);
        StartCoroutine(Restart());
    }

    // Pause menu
    public void RetryButtonPause()
    {
        PauseMenuAnim.Play("PauseMenuOff", 0, 0f);
        Util.SoundManager.PlaySound(SoundManager.Sounds.MenuClick);
        // timeScale is restored before the coroutine starts, because the scaled one-second wait in
        // Restart would never finish at timeScale 0.
        Time.timeScale = 1;
        StartCoroutine(Restart());
    }

    public void MainMenuButtonPause()
    {
        PauseMenuAnim.Play("PauseMenuOff", 0, 0f);
        Util.SoundManager.PlaySound(SoundManager.Sounds.MenuClick);
        Time.timeScale = 1;
        StartCoroutine(MainMenu());
    }

    public void ResumeButtonPause()
    {
        ClosePauseMenu();
    }


    // End menu only
    public void NextLevelButtonEnd()
    {
        EndMenuAnim.Play("EndMenuOff", 0, 0f);
        Util.SoundManager.PlaySound(SoundManager.Sounds.MenuClick);
        StartCoroutine(NextLevel());
    }

    public void MainMenuButtonEnd()
    {
        EndMenuAnim.Play("EndMenuOff", 0, 0f);
        Util.SoundManager.PlaySound(SoundManager.Sounds.MenuClick);
        StartCoroutine(MainMenu());
    }
}

/*
 * Shows a time bar with three star markers. Start places each marker along the bar and copies the
 * star deadlines from Game. While the game is running, Update drains FillImage over GameTime
 * seconds. CheckStars adds up elapsed time, calls Dead when time runs out, and removes at most one
 * star per frame.
 */
using UnityEngine;
using UnityEngine.UI;
public class StarGUI : MonoBehaviour {
    Game game;
    public Image[] StarImages = new Image[3];
    public Image FillImage;
    float[] StarTimes = new float[3];
    float TimeSinceStart = 0;
    Animator anim;
	void Start () {
        anim = GetComponent<Animator>();
        game = Util.Game;
        SetStarPos();
        MakeStarTimes();
	}
    void Update()
    {

        // Nothing counts before "Go!", after death or after a win.
        if(!Util.Game.Running)
        {
            return;
        }
        FillImage.fillAmount -= Time.deltaTime/ game.GameTime;
        CheckStars();

    }
    void CheckStars()
    {
        TimeSinceStart += Time.deltaTime;
        // Dead clears Running before its first yield, so from the next frame Update returns early
        // and Dead is called once.
        if (TimeSinceStart > Util.Game.GameTime && Util.Game.Running)
        {
            Util.Game.Dead();
            return;
        }
        for (int i = 0; i < 3; i++)
        {
            // After the first star removed, the method returns, and StarsGot[i] is now false, so
            // each star is removed once and only one per frame.
            if (game.StarsGot[i] && TimeSinceStart > StarTimes[i])
            {
                DisableStar(i);
                return;
            }
        }
    }
    void DisableStar(int i)
    {
        Util.SoundManager.PlaySound(SoundManager.Sounds.LoseStar);
        game.StarsGot[i] = false;
        // Plays the states StarDisable1 to StarDisable3.
        anim.Play("StarDisable" + (i + 1), 0, 0f);
    }

    void SetStarPos()
    {
        float width = GetComponent<RectTransform>().sizeDelta.x;
        for (int i = 0; i < 3; i++)
        {
            RectTransform trans = StarImages[i].GetComponent<RectTransform>();

            float Timepercent = (game.StarsTimes[i] / game.GameTime);
            // Each marker's x is width times the share of time left at that star's deadline.
            // Example: width 400, GameTime 15 and a 5-second star give x = 400 - 133.3 = 266.7.
            trans.anchoredPosition = new Vector2(width - (width * Timepercent), trans.anchoredPosition.y);
        }
    }

    void MakeStarTimes()
    {
        for (int i = 0; i < 3; i++)
        {
            StarTimes[i] = game.StarsTimes[i];
        }
    }
}

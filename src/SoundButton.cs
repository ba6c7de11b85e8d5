/*
 * A toggle button for either music or sound effects, chosen by the music field. Start reads the
 * saved flag from the SaveLoad object and applies it. TurnSound plays a click and flips the flag.
 * Each change sets the flag on the saver, reapplies all volumes through setAudios, and dims the
 * icon to 30 percent alpha when off. Nothing is written to disk here; that happens when Saver.Save
 * is called elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButton : MonoBehaviour
{

    bool SoundOn = false;
    public SaveLoad saver;

    public Image SoundImage;

    public bool music;

   
    void Start()
    {
        // SaveLoad sets up its values in Awake, which runs before this Start, so saver's flags are
        // already loaded or defaulted.
        saver = GameObject.Find("SaveLoad").GetComponent<SaveLoad>();
        SoundAtStart();

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Applies the saved state through the same Turn methods, so the volumes and the icon both
    /// match it.
    /// </summary>
    private void SoundAtStart()
    {
        if (music)
        {
            if (saver.Music)
            {
                TurnMusicOn();

            }
            else
            {
                TurnMusicOff();
            }
        }
        else
        {
            if (saver.Sound)
            {
                TurnSoundOn();
                
            }
            else
            {
                TurnSoundOff();
            }
        }
    }
    public void TurnSound()
    {
        // The click plays before the toggle, so its volume follows the state before the change.
        Util.SoundManager.PlaySound(SoundManager.Sounds.MenuClick);
        if (!music)
        {
            
            if (!saver.Sound)
            {
                

                TurnSoundOn();
             
            }
            else
            {
                TurnSoundOff();
            }
        }
        else
        {
            if (!saver.Music)
            {
                TurnMusicOn();

            }
            else
            {
                TurnMusicOff();
            }
        }
    }

    void TurnSoundOn()
    {
        saver.Sound = true;
        saver.setAudios();
        ImageNormal();
    }

    void TurnSoundOff()
    {
        saver.Sound = false;
        saver.setAudios();
        ImageTrans();
    }
    void TurnMusicOn()
    {
        saver.Music = true;
        saver.setAudios();
        ImageNormal();
    }

    void TurnMusicOff()
    {
        saver.Music = false;
        saver.setAudios();
        ImageTrans();
    }

    /// <summary>
    /// Only the alpha changes, so the icon keeps its color.
    /// </summary>
    private void ImageTrans()
    {
        Color color = SoundImage.color;
        color.a = 0.3f;
        SoundImage.color = color;
    }

    private void ImageNormal()
    {
        Color color = SoundImage.color;
        color.a = 1f;
        SoundImage.color = color;
    }
}

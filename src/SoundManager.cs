/*
 * Plays and stops game audio clips on request, keyed by the Sounds enum. Each enum value maps to
 * one AudioSource field assigned in the editor. Start publishes this instance through
 * Util.SoundManager, which is how the enemy and other scripts reach it. Calls made before this
 * Start has run cannot go through that path.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    // Sounds
    public AudioSource JumpSound;
    public AudioSource FootStepSound1;
    public AudioSource FootStepSound2;
    public AudioSource WinSound;
    public AudioSource DeathSound;
    public AudioSource Explosion;
    public AudioSource StarSound;
    public AudioSource GUIStarSound;
    public AudioSource Music1Sound;
    public AudioSource IntroSound;
    public AudioSource CountDownSound;
    public AudioSource ActionSound;
    public AudioSource LoseStarSound;
    public AudioSource MenuClickSound;
    public AudioSource RedRobotSound;
    public AudioSource FallingCubeShakeSound;
    public AudioSource FallingCubeFallSound;
    public AudioSource CannonSound;
    public AudioSource TriggerSound;
    public AudioSource SpeedReadySound;
	// Other
	
	private SaveLoad Saver;

    /// <summary>
    /// The order of these values does not matter, because PlaySound compares them one by one rather
    /// than indexing by them.
    /// </summary>
    public enum Sounds { Jump, Win, Death, Action, FootStep1, FootStep2, Explosion, Star, Cannon, GUIStar, Music1, Intro, CountDown, LoseStar, MenuClick, RedRobot, FallingCubeFall, FallingCubeShake, Trigger, SpeedReady };

	private void Start () {
		// Requires an active scene object named SaveLoad that carries a SaveLoad component.
		// Otherwise GameObject.Find returns null and the GetComponent call throws.
		Saver = GameObject.Find ("SaveLoad").GetComponent<SaveLoad>();
        Util.SoundManager = this;
	}
	/// <summary>
	/// Checks each value in turn, plays the matching source and returns at the first match; every
	/// one of the twenty values has a branch. Calling Play on a source that is already playing
	/// restarts it from the beginning, so rapid repeats cut each other off. The field for the
	/// requested sound must be assigned.
	/// </summary>
	public void PlaySound(Sounds s)
    {
        if (s == Sounds.FootStep1)
        {
            FootStepSound1.Play();
            return;
        }
        if (s == Sounds.FootStep2)
        {
            FootStepSound2.Play();
            return;
        }
        if (s == Sounds.Jump)
        {
            JumpSound.Play();
            return;
        }
        if (s == Sounds.Win)
        {
            WinSound.Play();
            return;
        }
        if (s == Sounds.SpeedReady)
        {
            SpeedReadySound.Play();
            return;
        }
        if (s == Sounds.Action)
        {
            ActionSound.Play();
            return;
        }
        if (s == Sounds.Explosion)
        {
            Explosion.Play();
            return;
        }
        if (s == Sounds.Death)
        {
            DeathSound.Play();
            return;
        }
        if (s == Sounds.Star)
        {
            StarSound.Play();
            return;
        }
        if (s == Sounds.Cannon)
        {
            CannonSound.Play();
            return;
        }
        if (s == Sounds.LoseStar)
        {
            LoseStarSound.Play();
            return;
        }
        if (s == Sounds.GUIStar)
        {
            GUIStarSound.Play();
            return;
        }
        if (s == Sounds.Music1)
        {
            Music1Sound.Play();
            return;
        }
        if (s == Sounds.Intro)
        {
            IntroSound.Play();
            return;
        }
        if (s == Sounds.CountDown)
        {
            CountDownSound.Play();
            return;
        }
        if (s == Sounds.MenuClick)
        {
            MenuClickSound.Play();
            return;
        }
        if (s == Sounds.RedRobot)
        {
            RedRobotSound.Play();
            return;
        }
        if (s == Sounds.FallingCubeFall)
        {
            FallingCubeFallSound.Play();
            return;
        }
        if (s == Sounds.FallingCubeShake)
        {
            FallingCubeShakeSound.Play();
            return;
        }
        if (s == Sounds.Trigger)
        {
            TriggerSound.Play();
            return;
        }
	}
    /// <summary>
    /// Only Music1 can be stopped, and any other value is ignored.
    /// </summary>
    public void StopSound(Sounds s)
    {
        if (s == Sounds.Music1)
            Music1Sound.Stop();
    }
}

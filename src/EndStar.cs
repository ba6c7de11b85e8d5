/*
 * Star pickup that ends the level: while the game is running, the first Player-tagged collider to
 * enter the trigger plays the gather animation, sound and particles, then tells Game the level is
 * won.
 */
using UnityEngine;

public class EndStar : MonoBehaviour
{
    Animator anim;
    ParticleSystem particle;
    bool got = false;
    string player = "Player";
    string gatherState = "StarGather";
    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
        particle = transform.GetComponentInChildren<ParticleSystem>();
    }

    void OnTriggerEnter(Collider col)
    {
        
        // Running is checked so a touch after death or before the countdown finishes does nothing.
        if (Util.Game.Running && !got && col.tag == player)
        {
            Gather();
            // Setting got after Gather means any later trigger entry is ignored, so GameWon fires
            // once.
            got = true;
        }
    }

    void Gather()
    {
        anim.Play(gatherState, 0, 0f);
        Util.SoundManager.PlaySound(SoundManager.Sounds.Star);
        particle.Emit(50);
        Util.Game.GameWon();
    }
}

/*
 * Fires pooled cannonballs on a timer after a start delay. Start caches components and launches
 * the Shoot coroutine, which fires every Intervall for Stay, or checks every Intervall for Follow
 * and fires only while the character is within FollowDistance. For Follow, Update turns the cannon
 * toward the character each frame, and each ball takes the cannon's up axis as its direction, so
 * aiming and firing stay linked.
 */
using UnityEngine;
using System.Collections;

public class CubeCannon : MonoBehaviour {

    public enum CannonTypes
    {
        Stay, Follow, LeftRight
    }

    public CannonTypes Type;
    public GameObjectPool CannonBalls;
    public float Intervall;
    public float StartDelay;
    public float FollowDistance;

    private Transform myTransform;
    private ParticleSystem particle;
    private Renderer rend;
    /// <summary>
    /// Applied after LookAt: LookAt points forward at the character, and this 90-degree turn about
    /// local X brings the up axis onto that line, the axis the ball is fired along.
    /// </summary>
    private Vector3 axis = new Vector3(90, 0, 0);
    private CannonBall cannonBall;

    void Start()
    {
        particle = GetComponentInChildren<ParticleSystem>();
        rend = GetComponentInChildren<Renderer>();
        myTransform = transform;
        StartCoroutine(Shoot());
    }

    IEnumerator Shoot()
    {
        yield return new WaitForSeconds(StartDelay);

        while (true)
        {
            // LeftRight has no firing rule here; looping on it would never yield.
            if (Type == CannonTypes.LeftRight)
                yield break;

            if (Type == CannonTypes.Stay)
            {
                ShootCannonball();
                yield return new WaitForSeconds(Intervall);
            }

            if (Type == CannonTypes.Follow)
            {
                if (Vector3.Distance(Util.Game.Character.transform.position, myTransform.position) < FollowDistance)
                {
                    ShootCannonball();
                }
                yield return new WaitForSeconds(Intervall);
            }
        }
    }

    void ShootCannonball()
    {
        // Fires only in scene index 0 or while the game is running; otherwise the timer keeps
        // ticking with no shot.
        if (Application.loadedLevel == 0 || Util.Game.Running)
        {
            cannonBall = CannonBalls.Give().GetComponent<CannonBall>();
            // The ball starts at the pool object's position, not at the cannon's.
            cannonBall.transform.position = CannonBalls.transform.position;
            cannonBall.Activate();
            // The sound plays only while the cannon's renderer is on screen; the particles are
            // emitted either way.
            if (rend.isVisible)
                Util.SoundManager.PlaySound(SoundManager.Sounds.Cannon);
            particle.Emit(2);
            // Set after Activate, from the cannon's current up axis.
            cannonBall.direction = myTransform.up;
        }
    }

    void Update()
    {
        if (Type == CannonTypes.Follow)
        {
            myTransform.LookAt(Util.Game.Character.transform.position);
            myTransform.Rotate(axis);
        }
    }
}

/*
 * Controls an enemy that walks a closed loop of waypoints, chases the player while in range, or
 * stands still, as chosen by Type. Start builds the waypoints and starts the StartDelay timer, and
 * the waiting flag halts movement until it ends. Update then moves the enemy each frame until it
 * dies. Explode runs only once, guarded by Dead, whether it was started by touching the player or
 * by falling below DieY. It frees the body parts as physics objects and removes the enemy five
 * seconds later.
 */
using UnityEngine;
using System.Collections;

public class CubeBombAI : MonoBehaviour
{
    public Renderer[] parts;

    public enum Types { Waypoints, Follow, Stay }
    public Types Type;
    public float Speed;
    public float WaitTime;

    public Vector3[] Movements = new Vector3[2];

    /// <summary>
    /// Index of the target waypoint. It starts at 1 because waypoint 0 is the spawn position.
    /// </summary>
    private int currentMove = 1;
    private Transform myTransform;
    public Vector3[] Waypoints;
    private bool waiting;
    public float StartDelay;
    private Animator anim;
    private bool Dead;
    private ParticleSystem DeathParticle;
    public ParticleSystem FireParticle;
    private string walk = "walk";
    private Transform Character;
    private CharJump CharacterJump;
    public float DieY = -10;
    public float Distance = 8;
    private string player = "Player";
    private bool active;
    private GotHit gh;

    void Start()
    {
        myTransform = transform;

        anim = GetComponent<Animator>();
        anim.SetBool(walk, false);

        // Needs a child named DeathExplode that has a ParticleSystem, or Start throws.
        DeathParticle = transform.FindChild("DeathExplode").GetComponent<ParticleSystem>();
        if (Type == Types.Waypoints)
        {
            MakeWaypoints();
            StartCoroutine(Delay());
        }
        if (Type == Types.Follow)
        {
            Character = Util.Game.Character.transform;
            CharacterJump = Character.gameObject.GetComponent<CharJump>();
            StartCoroutine(Delay());            
        }
    }
    void Update()
    {
        // Follow enemies freeze while the game is not running. Stay enemies never move and never
        // check DieY.
        if (Dead || (Type == Types.Follow && !Util.Game.Running) || Type == Types.Stay)
            return;

        if (Type == Types.Waypoints)
            MoveWaypoint();
        else
            MoveFollow();

        // The explosion sound plays only while this object's renderer is visible to a camera.
        if (myTransform.position.y < DieY)
        {
            if(GetComponent<Renderer>() != null)
            {
                if(GetComponent<Renderer>().isVisible)
                    Util.SoundManager.PlaySound(SoundManager.Sounds.Explosion);
            }
            StartCoroutine(Explode());
        }
    }
    void MakeWaypoints()
    {
        // Waypoints are cumulative offsets from the spawn point, one per Movements entry, so the
        // last Movements entry is not used. Example: spawn (0,0,0) and Movements {(5,0,0),(0,0,5)}
        // give Waypoints {(0,0,0),(5,0,0)}, and the enemy walks back and forth between these two
        // points.
        Waypoints = new Vector3[Movements.Length];

        for (int i = 0; i < Waypoints.Length; i++)
        {
            if (i == 0)
                Waypoints[i] = myTransform.position;
            else
                Waypoints[i] = Waypoints[i - 1] + Movements[i - 1];
        }
    }


    void MoveWaypoint()
    {
        if (!waiting)
        {
            myTransform.position = Vector3.MoveTowards(
                myTransform.position,
                Waypoints[currentMove],
                Time.deltaTime * Speed);

            // WaypointReached sets waiting before its first yield, so the pause begins in this
            // same frame. Because of that, the coroutine is not started again on the following
            // frames.
            if (Vector3.Distance(myTransform.position, Waypoints[currentMove]) <= 0.1f && !waiting)
                StartCoroutine(WaypointReached());
        }
    }
    void MoveFollow()
    {
        if (!waiting)
        {
            // While the player is grounded, the enemy steers toward it. While the player is in the
            // air, an enemy that is already active and in range keeps walking straight along its
            // current facing.
            if (CharacterJump.Grounded)
            {
                if (Vector3.Distance(Character.position, myTransform.position) < Distance)
                {
                    // Nothing clears active, so the RedRobot sound plays only the first time the
                    // player comes within Distance.
                    if (!active)
                    {
                        Util.SoundManager.PlaySound(SoundManager.Sounds.RedRobot);
                    }
                    active = true;
                    if (active)
                    {
                        anim.SetBool(walk, true);
                        myTransform.position = Vector3.MoveTowards(
                            myTransform.position,
                            Character.position,
                            Time.deltaTime * Speed);
                        myTransform.LookAt(Character.position);
                        // Keeps only the yaw, so the enemy stays upright when the player is higher
                        // or lower than it.
                        Vector3 eule = myTransform.eulerAngles;
                        eule.z = 0;
                        eule.x = 0;
                        myTransform.eulerAngles = eule;
                    }
                }
                if (Vector3.Distance(Character.position, myTransform.position) > Distance)
                    StartCoroutine(DistanceHigh());
            }
            else if (Vector3.Distance(Character.position, myTransform.position) < Distance && active)
            {
                anim.SetBool(walk, true);
                myTransform.Translate(Vector3.forward * Time.deltaTime * Speed);
            }
        }
    }

    private IEnumerator DistanceHigh()
    {
        anim.SetBool(walk, false);
        yield break;
    }

    IEnumerator WaypointReached()
    {
        waiting = true;
        anim.SetBool(walk, false);
        yield return new WaitForSeconds(WaitTime);
        CurrentWaypointPlus();

        myTransform.LookAt(Waypoints[currentMove]);
        Vector3 eule = myTransform.eulerAngles;
        eule.z = 0;
        eule.x = 0;
        myTransform.eulerAngles = eule;

        waiting = false;
        anim.SetBool(walk, true);
    }
    IEnumerator Delay()
    {
        waiting = true;
        yield return new WaitForSeconds(StartDelay);
        waiting = false;
        if(Type == Types.Waypoints)
            anim.SetBool(walk, true);
    }

    /// <summary>
    /// Wraps back to the first waypoint. With two waypoints the target goes 1, 0, 1, 0.
    /// </summary>
    void CurrentWaypointPlus()
    {
        currentMove++;

        if (currentMove >= Waypoints.Length)
            currentMove = 0;
    }

    IEnumerator Explode()
    {
        if (Dead)
            yield break;

        Dead = true;
        GetComponent<Collider>().enabled = false;
        GetComponent<Rigidbody>().isKinematic = true;
        DeathParticle.Emit(10);
        GetComponent<Animator>().enabled = false;
        FireParticle.enableEmission = false;

        // parts must hold at least three entries. The first three get explosion pushes from
        // different points, and every part gets its own Rigidbody and a random spin.
        parts[0].gameObject.AddComponent<Rigidbody>();
        parts[0].GetComponent<Rigidbody>().AddExplosionForce(500, myTransform.position, 10);

        parts[1].gameObject.AddComponent<Rigidbody>();
        parts[1].GetComponent<Rigidbody>().AddExplosionForce(550, myTransform.position - myTransform.right - myTransform.forward, 10);

        parts[2].gameObject.AddComponent<Rigidbody>();
        parts[2].GetComponent<Rigidbody>().AddExplosionForce(500, myTransform.position - myTransform.right, 10);

        for (int i = 3; i < parts.Length; i++)
        {
            parts[i].gameObject.AddComponent<Rigidbody>();
        }

        for (int i = 0; i < parts.Length; i++)
        {
            parts[i].GetComponent<Rigidbody>().AddTorque(new Vector3(
                Random.Range(0, 500),
                Random.Range(0, 500),
                Random.Range(0, 500)
            ));
        }

        yield return new WaitForSeconds(0.15f);

        for (int i = 0; i < parts.Length; i++)
        {
            parts[i].gameObject.AddComponent<BoxCollider>();
            // Each part gets a box collider shrunk to a third of the size it starts with, added
            // 0.15 seconds after the pieces start flying.
            parts[i].GetComponent<BoxCollider>().size = parts[i].GetComponent<BoxCollider>().size / 3;
        }

        yield return new WaitForSeconds(5);

        // The pieces are left in place if the game has stopped running by then.
        if (Util.Game.Running)
            Destroy(gameObject);
    }
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == player)
        {
            if (Util.Game.Running)
            {
                StartCoroutine(Explode());
                gh = col.gameObject.GetComponent<GotHit>();
                gh.Die();
            }
        }
    }


}

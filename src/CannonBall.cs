/*
 * Drives a projectile at a fixed velocity and spin, and blows it up on its first trigger contact
 * or five seconds after Activate, whichever comes first. Activate must run before either of those,
 * because only it fetches the renderer and particle system. It also clears both flags, so a ball
 * that Explode deactivated can be launched again.
 */
using UnityEngine;
using System.Collections;

public class CannonBall : MonoBehaviour
{
    public Vector3 direction;
    public float Speed;
    public Vector3 rotate = new Vector3(300, 300, 100);

    private string player = "Player";
    private Rigidbody rigid;
    /// <summary>
    /// Set on the first trigger contact, so later contacts neither emit particles nor start another
    /// explosion.
    /// </summary>
    private bool got;
    private ParticleSystem explosion;
    private Renderer rend;
    private bool exploded;
    private GotHit gh;


	// Use this for initialization
	void Start ()
    {
        got = false;
        rigid = GetComponent<Rigidbody>();
	}
	
    public void Activate()
    {
        exploded = false;
        got = false;
        StartCoroutine(ExplodeAfter());

        rend = GetComponent<Renderer>();
        rend.enabled = true;
        explosion = GetComponentInChildren<ParticleSystem>();
        rigid = GetComponent<Rigidbody>();
        rigid.isKinematic = false;
    }
	
	// Update is called once per frame
	void Update ()
    {
        rigid.velocity = direction * Speed;
        rigid.angularVelocity = rotate;
	}
    private IEnumerator Explode()
    {
        // Stops the five-second timer and a contact from both exploding the same ball.
        if (exploded)
            yield break;
        exploded = true;
        explosion.Emit(2);
        rend.enabled = false;
        yield return new WaitForSeconds(1f);
        gameObject.SetActive(false);
    }
    private IEnumerator ExplodeAfter()
    {
        yield return new WaitForSeconds(5f);
        // Skips the explosion if the ball has already been deactivated.
        if (gameObject.activeSelf)
            StartCoroutine(Explode());
    }
    void OnTriggerEnter(Collider col)
    {

        if (!got)
        {
            rigid.isKinematic = true;
            explosion.Emit(1);
            if (col.tag == player && Util.Game.Running)
            {
                gh = col.GetComponent<GotHit>();
                gh.Die();
                StartCoroutine(Explode());
                got = true;
            }
            else
            {
                StartCoroutine(Explode());
                got = true;
            }
        }
    }
}

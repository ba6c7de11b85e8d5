/*
 * Makes a cube shake and then drop once the player first touches its trigger. OnTriggerEnter
 * starts Fall only once; Fall flips movingUp and movingDown, which Update uses to slide Mesh back
 * and forth along its forward axis. After the shake, Fall hands the body to physics and destroys
 * the object ten seconds later.
 */
using UnityEngine;
using System.Collections;

public class FallingCube : MonoBehaviour {

    private Rigidbody rigid;
    public float Delay;
    public Transform Mesh;
    private bool movingUp;
    private bool movingDown;
    private bool got;
    private string player = "Player";

    void Start()
    {
        rigid = GetComponent<Rigidbody>();
    }

    void Update()
    {
        if (movingUp)
        {
            Mesh.Translate(Vector3.forward * Time.deltaTime * 7f);
        }
        if (movingDown)
        {
            Mesh.Translate(-Vector3.forward * Time.deltaTime * 7f);
        }
    }

    IEnumerator Fall()
    {
        movingUp = false;
        movingDown = true;
        Util.SoundManager.PlaySound(SoundManager.Sounds.FallingCubeShake);
        // Five phases of Delay/5 each, so the shake lasts Delay in total; with Delay 1 each phase
        // lasts 0.2 seconds and the mesh moves 1.4 units per phase at 7 units per second.
        yield return new WaitForSeconds(Delay / 5);
        movingDown = false;
        movingUp = true;
        yield return new WaitForSeconds(Delay / 5);
        movingUp = false;
        movingDown = true;
        yield return new WaitForSeconds(Delay / 5);
        movingDown = false;
        movingUp = true;
        yield return new WaitForSeconds(Delay / 5);
        movingUp = false;
        movingDown = true;
        yield return new WaitForSeconds(Delay / 5);
        movingDown = false;
        Util.SoundManager.PlaySound(SoundManager.Sounds.FallingCubeFall);
        // Turning on gravity and clearing isKinematic lets the rigidbody fall freely.
        rigid.useGravity = true;
        rigid.isKinematic = false;

        yield return new WaitForSeconds(10f);
        Destroy(gameObject);
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == player)
        {
            if (!got)
            {
                StartCoroutine(Fall());
                got = true;
            }
        }
    }
}

/*
 * Plays the bite animation from its first frame in a loop after StartDelay; each cycle waits a
 * fixed 1.5 seconds plus Intervall, so with Intervall 1 a bite starts every 2.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class CubeEater : MonoBehaviour {

    public float StartDelay;
    private Animator anim;
    public float Intervall = 1f;
    private string biteState = "CubeEater";

    void Start()
    {
        anim = GetComponent<Animator>();
        StartCoroutine(Run());
    }

    IEnumerator Run()
    {
        yield return new WaitForSeconds(StartDelay);

        while (true)
        {
            anim.Play(biteState, 0, 0f);
            yield return new WaitForSeconds(1.5f);
            yield return new WaitForSeconds(Intervall);
        }
    }
}

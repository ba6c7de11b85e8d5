using UnityEngine;
using System.Collections;

/// <summary>
/// After a fixed five-second wait, slides toward Destination at Speed units per second; within 0.1
/// units it stops and sets the sibling Rotator's Speed to zero, ending the spin too.
/// </summary>
public class RoundAbout : MonoBehaviour {

    public float Speed;
    public Transform Destination;
    private bool running;
    private Transform myTransform;
    private Rotator rotator;

	void Start () 
    {
        myTransform = transform;
        // A Rotator is needed on the same object; it is used only on arrival.
        rotator = GetComponent<Rotator>();
        StartCoroutine(Wait());
    }

    void Update()
    {
        if (running)
        {
            myTransform.position = Vector3.MoveTowards(myTransform.position, Destination.position, Speed * Time.deltaTime);

			if(Vector3.Distance(myTransform.position,Destination.position) < 0.1f)
			{
				running = false;
				rotator.Speed = 0f;
			}
		}
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(5f);
        running = true;
    }
}

/*
 * Draws a laser from LineTrans along its forward axis to whatever the ray hits, redrawing it each
 * frame, and kills the first Player it touches while switched on. A nonzero Intervall makes it
 * blink: after StartDelay it toggles on and off every Intervall seconds.
 */
using UnityEngine;
using System.Collections;

public class Laser : MonoBehaviour {
	LineRenderer Line;
	Transform myTransform;
	RaycastHit hit;
	public float Intervall;
	public Transform LineTrans;
	public float StartDelay;
	bool On = true;
	bool got;
	GotHit gh;
	string player = "Player";

	// Use this for initialization
	void Start () {
		Line = GetComponentInChildren<LineRenderer> ();
		Line.SetPosition (0, transform.position);
		Physics.Raycast (transform.position,LineTrans.forward, out hit);
		Line.SetPosition (1, hit.point);
		myTransform = transform;
		if (Intervall != 0) {
			StartCoroutine(Change());
		}
	}

	IEnumerator Change()
	{
		yield return new WaitForSeconds (StartDelay);
		while (true) {
			yield return new WaitForSeconds (Intervall);
			OnOff ();
		}
	}

	void OnOff()
	{
		On = !On;
		if (On) {
			Line.enabled = true;
		} else {
			Line.enabled = false;
		}
	}

	// Update is called once per frame
	void Update () {
		Physics.Raycast (myTransform.position,LineTrans.forward, out hit);
		if (hit.collider != null) {

			Line.SetPosition (0, LineTrans.position);
			Line.SetPosition (1, hit.point);
			// got keeps Die from being called more than once by this laser.
			if (hit.collider.tag == player && !got && Util.Game.Running && On) {
				gh = hit.collider.GetComponent<GotHit> ();		
				gh.Die ();
				got = true;
			}
		}
			
	}
}

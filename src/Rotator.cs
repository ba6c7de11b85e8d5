using UnityEngine;
using System.Collections;

/// <summary>
/// Spins the object every frame by Axis times Speed times frame time, holding still for StartDelay
/// first when it is nonzero.
/// </summary>
public class Rotator : MonoBehaviour {

	public Vector3 Axis;
	public float Speed;
	private Transform myTransform;
	private bool rotating = true;
	public float StartDelay;

	void Start()
	{
		myTransform = transform;
		StartCoroutine (Wait ());
	}

	void Update()
	{
		if(rotating)
		myTransform.Rotate (Axis*Speed*Time.deltaTime);
	}

	IEnumerator Wait()
	{
		if(StartDelay != 0f)
		{
		rotating = false;
		yield return new WaitForSeconds(StartDelay);
		rotating = true;
		}
	}
}

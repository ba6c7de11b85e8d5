using UnityEngine;
using System.Collections;

public class Door : MonoBehaviour {

	public Transform ToOpen;
	bool opening;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Moves along ToOpen's local -Z, about 5.3 units over the 1 s that opening stays true.
		if (opening) {
			ToOpen.Translate(-Vector3.forward * Time.deltaTime * 5.3f);
		}
	}

	public void Open()
	{
		StartCoroutine (OpenCo ());
	}

	IEnumerator OpenCo()
	{
		opening = true;
		Util.SoundManager.PlaySound (SoundManager.Sounds.Trigger);
		yield return new WaitForSeconds (1);
		opening = false;
	}
}

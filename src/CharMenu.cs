/*
 * Plays a short walk in the level menu. The character starts on the last level's cube, or keeps
 * its placed position on level 1, and turns to face the current level's cube. A timed coroutine
 * then walks it there and swings it toward world +X before stopping. The two footstep methods only
 * play sounds.
 */
using UnityEngine;
using System.Collections;

public class CharMenu : MonoBehaviour {
	public MainCamMenu mainMenu;
	Transform lastCube;
	Transform currentCube;
	Transform myTransform;
	Animator anim;
	bool walking;
	bool lerping;

	// Use this for initialization
	void Start () {
		lastCube = mainMenu.LastLevelCube;
		currentCube = mainMenu.CurrentLevelCube;
		myTransform = transform;
		anim = GetComponent<Animator> ();
		if (mainMenu.Level == 1) {
			myTransform.position = myTransform.position;
		} else {
			myTransform.position = lastCube.position + Vector3.up;
		}
		myTransform.LookAt (currentCube.position);

		// Only yaw is kept, so looking at a cube at another height does not tilt the character.
		Vector3 rot = myTransform.eulerAngles;
		rot.x = 0;
		rot.z = 0;
		myTransform.eulerAngles = rot;
		StartCoroutine (StartMove ());
	}
	
	// Update is called once per frame
	void Update () {
		if (walking) {
			myTransform.position = Vector3.MoveTowards (myTransform.position, currentCube.position + Vector3.up, Time.deltaTime * 6f);
		}
		if (lerping) {
			myTransform.rotation = Quaternion.Lerp(myTransform.rotation, Quaternion.LookRotation(Vector3.right), Time.deltaTime * 15);
		}
	}

	/// <summary>
	/// Timeline: idle for 1 s, walk for 0.8 s at up to 6 units per second, then walk and turn for a
	/// final 0.2 s, so at most about 6 units are covered.
	/// </summary>
	IEnumerator StartMove()
	{
		yield return new WaitForSeconds (1);
		anim.SetFloat("speed",1);
		walking = true;
		yield return new WaitForSeconds (0.8f);
		lerping = true;
		yield return new WaitForSeconds (0.2f);
		lerping = false;
		walking = false;
		anim.SetFloat("speed",0);
	}

	void FootStep1()
	{
		Util.SoundManager.PlaySound (SoundManager.Sounds.FootStep1);
	}

	void FootStep2()
	{
		Util.SoundManager.PlaySound (SoundManager.Sounds.FootStep2);
	}
}

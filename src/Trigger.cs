using UnityEngine;

/// <summary>
/// On the first player contact while the game runs, pushes Cube 0.3 units back along its forward
/// axis and opens the door, once only.
/// </summary>
public class Trigger : MonoBehaviour {

	public Door door;
	public Transform Cube;
	private bool got;
    private string Player = "Player";
    

	void Start () {
	    
	}
	
	void Update () {
	    
	}

	void OnTriggerEnter(Collider col)
	{
        if (Util.Game.Running && !got && col.tag == Player)
		{
			Cube.Translate(-Vector3.forward*0.3f);
			door.Open();
			got = true;
		}
	}
}

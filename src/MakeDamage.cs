/*
 * Kills the player on the first trigger contact while the game is running; later contacts do
 * nothing.
 */
using UnityEngine;

public class MakeDamage : MonoBehaviour {

	private bool got;
	private GotHit gh;
    private string player = "Player";

	void OnTriggerEnter(Collider col)
	{
		if (col.tag == player)	
		{
			if (!got && Util.Game.Running)
			{
				gh = col.GetComponent<GotHit>();
				gh.Die ();
				got = true;
			}
		}
	}
}

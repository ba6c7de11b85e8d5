/*
 * Spins the copter rotor and kills the player on contact. While the game is not running, speed
 * ramps by a fifth of MaxRotorSpeed per second up to that cap. Any trigger not named Star calls
 * Die unless the player is already dead.
 */
using UnityEngine;
public class Rotor : MonoBehaviour {
	public Vector3 RotateAxis;
	private float RotorSpeed;
	public float MaxRotorSpeed=720;
	private Transform myTransform;
	public bool rotating=true;
	private GotHit gotHit;
	private string star="Star";
	void Start () {
		myTransform=transform;
		gotHit=transform.parent.parent.GetComponent<GotHit>();
	}
	void Update(){
		if(rotating){
			if(!Util.Game.Running){
				RotorSpeed+= Time.deltaTime*MaxRotorSpeed/5;
				if(RotorSpeed>=MaxRotorSpeed){
					RotorSpeed =MaxRotorSpeed;
				}
			}
		myTransform.Rotate(RotateAxis*RotorSpeed*Time.deltaTime);
		}
	}
	void OnTriggerEnter(Collider col){
		if(col.name==star){
			return;
		}
		if(!gotHit.Dead && Util.Game.Running){
			gotHit.Die();
			GetComponent<Collider>().isTrigger=false;
		}
	}
}

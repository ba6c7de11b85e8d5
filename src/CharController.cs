/*
 * Drives the player body from the shared joystick. On start it lifts the body 13 units and holds
 * it kinematic; after 1.7 s physics drops it, and 0.3 s later the jump animation plays. While the
 * game runs, each frame sets horizontal velocity from the joystick and passes its magnitude to the
 * animator.
 */
using UnityEngine;
using System.Collections;
public class CharController : MonoBehaviour {
	public float Speed;
	private Animator anim;
	private Rigidbody rigid;
	private Transform myTransform;
	private GotHit gotHit;
	private CharJump charJump;
	private string speedParam="speed";
	void Start () {
		myTransform=transform;
		rigid=GetComponent<Rigidbody>();
		anim=GetComponent<Animator>();
		gotHit=GetComponent<GotHit>();
		charJump=GetComponent<CharJump>();
		Vector3 p=myTransform.position;
		p.y+=13;
		myTransform.position=p;
		rigid.isKinematic=true;
		StartCoroutine(StartFall());
	}
	IEnumerator StartFall(){
		yield return new WaitForSeconds(1.7f);
		rigid.isKinematic=false;
		yield return new WaitForSeconds(0.3f);
		anim.Play("JUMP",0,0);
	}
	void Update () {
		if(!Util.Game.Running)
			return;
		Move();
		SetAnimator();
	}
	void Move(){
		Vector2 vec=Util.Joystick.Position;
		// Vertical velocity is kept, so gravity and the jump velocity set by CharJump are not
		// overwritten.
		rigid.velocity=new Vector3(vec.x*Speed,rigid.velocity.y,vec.y*Speed);
		if(Util.Joystick.IsFingerDown()){
			Vector3 ang=myTransform.eulerAngles;
			ang.y=Util.Joystick.Angle;
			myTransform.eulerAngles=ang;
		}
	}
	void SetAnimator(){
		anim.SetFloat(speedParam,Util.Joystick.Magnitude);
	}
		/// animator
	 public void FootStep1(){
		if(charJump.Grounded){
			Util.SoundManager.PlaySound(SoundManager.Sounds.FootStep1);
		}		
	}
	 public void FootStep2(){
		if(charJump.Grounded){
			Util.SoundManager.PlaySound(SoundManager.Sounds.FootStep2);
		}		
	}
}

using UnityEngine;
using System.Collections;
/// <summary>
/// Ground check and jump; standing on ground parents the character to it so moving platforms carry
/// it.
/// </summary>
public class CharJump : MonoBehaviour {
	public float JumpForce;
	public bool Grounded;
	public PhysicMaterial Normal;
	public PhysicMaterial Ice;
	public Transform[] GroundCheck;
	RaycastHit hit=new RaycastHit();
	private string ground="Ground";
	private Rigidbody rigid;
	private Collider col;
	private bool jumped;
	private Animator anim;
	private string jumpState="JUMP";
	Transform myTransform;
	void Start () {
		rigid=GetComponent<Rigidbody>();
		col=GetComponent<Collider>();
		anim=GetComponent<Animator>();
		myTransform=transform;
	}
	
	void LateUpdate () {
		if(!Util.Game.Running)
			return;
		// Skipping the ground check for 0.2 s after a jump stops the still-close ground from
		// resetting Grounded.
		if(!jumped)
			CheckGrounded();
		Jump();
	}
	void Jump(){
		// Jump, only when grounded
		if(!jumped && Grounded && Util.JumpButton.currentState==ButtonStates.FIRSTTOUCH){
			//SOUND
			Util.SoundManager.PlaySound(SoundManager.Sounds.Jump);
			//UNPARENT PLAYER FROM TRANSFORMS
			myTransform.parent=null;
			// DO JUMP
			Vector3 vel=rigid.velocity;
			vel.y=JumpForce;
			rigid.velocity=vel;
			Grounded=false;
			jumped=true;
			StartCoroutine(JumpFalse());
			// IF USING FRICTION WHILE JUMPING, CHANGE IT
			col.material=Ice;
			//ANIMATOR
			anim.Play(jumpState,0,0);
		}
	}
	IEnumerator JumpFalse(){
		yield return new WaitForSeconds(0.2f);
		jumped=false;
	}
	void CheckGrounded(){
		Util.CamMove=false;
		// Each check starts airborne, unparented and on ice; only a hit on a "Ground" tag restores
		// them.
		Grounded=false;
		myTransform.parent=null;
		col.material=Ice;
		// CHECK WITH RAYS IF STANDING ON AN MOVING OBJECT
		float MaxDist=0.5f;
		// Four rays of 0.5 units; the first that hits is used, so hit holds that ray's result.
		if( Physics.Raycast(GroundCheck[0].position, Vector3.down,out hit,MaxDist)
		   || Physics.Raycast(GroundCheck[1].position, Vector3.down,out hit,MaxDist)
		   || Physics.Raycast(GroundCheck[2].position, Vector3.down,out hit,MaxDist)
		   || Physics.Raycast(GroundCheck[3].position, Vector3.down,out hit,MaxDist)){
			if(hit.collider.gameObject.tag==ground){
				Grounded=true;
				//FRICTION
				col.material=Normal;
				// IF MOVING OBJECT, PARENT PLAYER, IF THIS OBJECT IS MOVING TOO, HE WILL MOVE
				myTransform.parent=hit.collider.transform;
			}
		}
	}
}

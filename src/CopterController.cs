/*
 * Flies a Rigidbody by force from the shared on-screen buttons. Each physics step it pushes along
 * its local up axis and adds climb or dive force for the jump or attack button. The left or right
 * button spins it about world Z, and when neither is held it eases back to its starting rotation.
 * Nothing happens unless the game is running.
 */
using UnityEngine;

public class CopterController : MonoBehaviour {
	public float AccellerationUp;
	public float AccellerationDown;
	public float AccellerationSteady;
	public float MaxVelocity;
	public float AccellerationSide;
	Rigidbody rigid;
	Transform myTransform;
	Vector3 RotAxis = new Vector3(0f,0f,1f);
	Quaternion standRot;

	// Use this for initialization
	void Start () {	
		myTransform = transform;
		standRot = myTransform.rotation;
		rigid = GetComponent<Rigidbody> ();
	}
	
	// Forces go in at each physics step, so thrust does not depend on the frame rate.
	void FixedUpdate () {
		MoveUpDown ();
		MoveLeftRight ();
	}

	void MoveUpDown()
	{
		if (Util.Game.Running) {
						rigid.AddForce (myTransform.up * AccellerationSteady);  //always add tick for tick
		
			// The steady push is applied even at top speed; only the button forces are capped by
			// MaxVelocity.
			if (rigid.velocity.magnitude >= MaxVelocity) {
								return;
						}
			// Jump is checked first, so holding both jump and attack climbs.
			if (Util.JumpButton.currentState == ButtonStates.FIRSTTOUCH || Util.JumpButton.currentState == ButtonStates.STAY) {
								rigid.AddForce (myTransform.up * AccellerationUp);
						} else if (Util.AttackButton.currentState == ButtonStates.FIRSTTOUCH || Util.AttackButton.currentState == ButtonStates.STAY) {
								rigid.AddForce (-myTransform.up * AccellerationDown);
						}
				}
	}

	void MoveLeftRight()
	{
		if (Util.Game.Running) {
			// Once speed reaches MaxVelocity, neither steering nor the return to the start
			// rotation runs.
			if (rigid.velocity.magnitude >= MaxVelocity) {
				return;
			}
			if (Util.LeftButton.currentState == ButtonStates.FIRSTTOUCH || Util.LeftButton.currentState == ButtonStates.STAY) {
				// Setting angularVelocity replaces any current spin instead of adding to it.
				rigid.angularVelocity = RotAxis * AccellerationSide;
			} else if (Util.RightButton.currentState == ButtonStates.FIRSTTOUCH || Util.RightButton.currentState == ButtonStates.STAY) {
				rigid.angularVelocity = -RotAxis * AccellerationSide;
			} else {
				myTransform.rotation = Quaternion.Lerp(myTransform.rotation, standRot, Time.deltaTime * 4);
			}
		}
	}


}

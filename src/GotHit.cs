/*
 * Handles the player's death. Falling to DieY, or any call to Die, starts a coroutine that plays
 * an explosion, emits death particles, stops the animator, and reports Util.Game.Dead if the game
 * is still running. In Copter games the rotor is detached and dropped under physics. Otherwise the
 * body is frozen and made non-colliding, and its renderer parts become loose rigidbodies flung
 * apart by explosion forces.
 */
using UnityEngine;
using System.Collections;
public class GotHit : MonoBehaviour {
	public bool Dead;
	public Renderer[] parts;
	public float DieY=-7;
	private Transform myTransform;
	private Animator anim;
	private ParticleSystem DeathParticle;
	private ParticleSystem TrailParticle;
	private TrailRenderer Trail;
	private Projector blobShadow;
	public Transform Rotor;
	private Rotor RotorScript;
	void Start () {
		myTransform=transform;
		blobShadow=GetComponentInChildren<Projector>();
		DeathParticle=transform.FindChild("DeathExplode").GetComponent<ParticleSystem>();
		if(Util.Game.GameType==Game.GameTypes.Copter){
			RotorScript=Rotor.GetComponent<Rotor>();
		}
		anim=GetComponent<Animator>();
	}
	void Update () {
		// Die is called every frame while the body stays at or below DieY.
		if(myTransform.position.y<=DieY){
			Die();
		}
	}
	public void Die(){
			StartCoroutine(DieCo());
	}
	IEnumerator DieCo(){
		// Dead is set before the first yield in both branches, so every repeated call ends here.
		if(Dead)
			yield break;
		// RotorScript is only looked up in Copter games, so this branch relies on that Start
		// setup.
		if(Util.Game.GameType==Game.GameTypes.Copter){
			Rotor.parent=null;
			Util.SoundManager.PlaySound(SoundManager.Sounds.Explosion);
			DeathParticle.Emit(10);
			anim.enabled=false;
			Dead=true;
			RotorScript.rotating=false;
			RotorScript.gameObject.AddComponent<Rigidbody>();
			if(Util.Game.Running){
				Util.Game.Dead();
			}
			yield break;
		}
		else{
			CharSpeed cs=GetComponent<CharSpeed>();
			blobShadow.enabled=false;
			TrailParticle=cs.particles;
			Trail=cs.trail;
			Util.SoundManager.PlaySound(SoundManager.Sounds.Explosion);
			Dead=true;
			GetComponent<Collider>().enabled=false;
			GetComponent<Rigidbody>().isKinematic=true;
			DeathParticle.Emit(10);
			anim.enabled=false;
			Trail.enabled=false;
			TrailParticle.enableEmission=false;
			// Parts are indexed directly, so at least five are needed. Each of the first five is
			// pushed from a different point around the body, left, right, behind-left and
			// front-right, so they scatter apart.
			parts[0].gameObject.AddComponent<Rigidbody>();
			parts[0].GetComponent<Rigidbody>().AddExplosionForce(200,myTransform.position,10);
			parts[1].gameObject.AddComponent<Rigidbody>();
			parts[1].GetComponent<Rigidbody>().AddExplosionForce(150,myTransform.position-myTransform.right-myTransform.forward,10);
			parts[2].gameObject.AddComponent<Rigidbody>();
			parts[2].GetComponent<Rigidbody>().AddExplosionForce(200,myTransform.position-myTransform.right,10);
			parts[3].gameObject.AddComponent<Rigidbody>();
			parts[3].GetComponent<Rigidbody>().AddExplosionForce(300,myTransform.position+myTransform.right+myTransform.forward,10);
			parts[4].gameObject.AddComponent<Rigidbody>();
			parts[4].GetComponent<Rigidbody>().AddExplosionForce(200,myTransform.position+myTransform.right,10);
			for(int i=5;i<parts.Length;i++){
				parts[i].gameObject.AddComponent<Rigidbody>();
			}
			for(int i=0;i<parts.Length;i++){
				parts[i].GetComponent<Rigidbody>().AddTorque(new Vector3(Random.Range(0,500),Random.Range(0,500),Random.Range(0,500)));
			}
			// Colliders are added only after 0.15 s and shrunk to a third of their fitted size.
			// Until then the pieces fall without colliding.
			yield return new WaitForSeconds(0.15f);
			for(int i=0;i<parts.Length;i++){
				parts[i].gameObject.AddComponent<BoxCollider>();
				parts[i].GetComponent<BoxCollider>().size=parts[i].GetComponent<BoxCollider>().size/3;
			}
			if(Util.Game.Running){
				Util.Game.Dead();
			}
		}
	}
}

/*
 * Gives a timed speed boost from the attack button. A first touch sets CharController.Speed to
 * Speed times SpeedMulti, turns on the trail and particles, and empties the button image. Each
 * later frame the extra speed and trail time drain away while the image refills, all over two
 * seconds, ending with a ready sound.
 */
using UnityEngine;
using UnityEngine.UI;
public class CharSpeed : MonoBehaviour {
	private bool speeding;
	private float NormalSpeed;
	public float SpeedMulti;
	private float FastSpeed;
	private CharController charController;
	public TrailRenderer trail;
	public float MaxTrail;
	public ParticleSystem particles;
	private Image ButtonImage;
	private Animator anim;
	private string speedUpState="MainCharSpeedUp";
	void Start () {
		charController=GetComponent<CharController>();
		NormalSpeed=charController.Speed;
		anim=GetComponent<Animator>();
		FastSpeed=NormalSpeed*SpeedMulti;
		trail=transform.GetComponentInChildren<TrailRenderer>();
		particles=trail.transform.GetComponentInChildren<ParticleSystem>();
		trail.enabled=false;
		particles.enableEmission=false;
		ButtonImage=GameObject.Find("AttackButton").GetComponent<Image>();
	}
	void LateUpdate () {
		if(!Util.Game.Running)
			return;
		if(speeding){
			// Example: normal 10 and multiplier 2 give a fast speed of 20. Losing 10*dt/2 each
			// frame brings the speed back to 10 after 2 s, and particles stop once it is within 1
			// of normal.
			charController.Speed -=(FastSpeed-NormalSpeed)*Time.deltaTime/2; 
			trail.time-=MaxTrail*Time.deltaTime/2;
			ButtonImage.fillAmount+=Time.deltaTime/2;
			if(charController.Speed<=NormalSpeed+1)
				particles.enableEmission=false;
			if(charController.Speed<=NormalSpeed){
				charController.Speed=NormalSpeed;
				speeding=false;
				Util.SoundManager.PlaySound(SoundManager.Sounds.SpeedReady);
			}
		}
		StartSpeed();
	}
	void StartSpeed(){
		if(speeding)
			return;
		if(Util.AttackButton.currentState==ButtonStates.FIRSTTOUCH){
			speeding=true;
			anim.Play(speedUpState,0,0);
			ButtonImage.fillAmount=0;
			Util.SoundManager.PlaySound(SoundManager.Sounds.Action);
			trail.enabled=true;
			particles.enableEmission=true;
			trail.time=MaxTrail;
			charController.Speed=FastSpeed;
		}
	}
}

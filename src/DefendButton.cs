/*
 * Reads touches, the mouse, the L key or joystick button 0 into a per-frame currentState for a
 * defend button, in the same way the attack button does. It differs in layout: the size divides
 * ButtonSize by 120, and paddingRight and paddingBot are percentages of the screen or canvas size.
 * Its touch check never restarts a press for a finger already held, and its controller path plays
 * no animations.
 */
using UnityEngine;
using UnityEngine.UI;

public class DefendButton : MonoBehaviour {
	public float SizeInPercent;
	Rect ButtonRect;
	/// <summary>
	/// 11 marks the button as free; otherwise this holds the touch fingerId, 1 for the mouse, or 0
	/// for the key and controller.
	/// </summary>
	private int fingerID = 11;
	public ButtonStates currentState;
	public bool KeyboardTest;
	public bool GameController;
	public bool mouseTest;
	private SaveLoad saver;
	private Image ButtonImage;
	RectTransform CanvasTransform;
	RectTransform ButtonTransform;
	private Animator anim;
	public bool Interactable;
	public float paddingRight;
	public float paddingBot;

	void Start () {
		Util.DefendButton = this;
		saver = Util.Saver;
		ButtonImage = GameObject.Find("DefendButton").GetComponent<Image>();
		ButtonTransform = ButtonImage.GetComponent<RectTransform>();
		CanvasTransform = GameObject.Find("Canvas").GetComponent<RectTransform>();
		
		anim = ButtonImage.GetComponent<Animator>();
		Interactable = true;
		
		SetSize();
	}
	
	public void SetSize(){
		if (saver == null)
			return;
		// Example: a 1920 by 1080 screen, ButtonSize 24 and 5 percent for each padding give a
		// 216-pixel button, padbot 54 and padright 96.
		float sizeInPixels = Screen.height * saver.ButtonSize/120;
		float sizeInCanvas = ((CanvasTransform.sizeDelta.y) * saver.ButtonSize/120);
		float padbot = Screen.height * paddingBot / 100;
		float padright = Screen.width * paddingRight / 100;
		// The hit rect runs from the button out to the screen corner: x 1608, y 810, width 312 and
		// height 270 in the example, ending at 1920 and 1080.
		ButtonRect = new Rect(Screen.width - sizeInPixels - padright, Screen.height - sizeInPixels - padbot , sizeInPixels + padright, sizeInPixels + padbot);

		ButtonTransform.sizeDelta = new Vector2(sizeInCanvas,sizeInCanvas);
		// The padding is recomputed in canvas units because anchoredPosition works in canvas
		// space, not pixels.
		padbot = CanvasTransform.sizeDelta.y * paddingBot / 100;
		padright = CanvasTransform.sizeDelta.x * paddingRight / 100;
		ButtonTransform.anchoredPosition = new Vector2(0 - padright,0 + padbot);

	}
	
	void checkState(){
		if (fingerID == 11){
			currentState = ButtonStates.NOTOUCH;
			for (int i = 0; i < Input.touchCount; i++ ){
				if (Input.touches[i].phase == TouchPhase.Began){
					Vector2 TouchPos = MousePos(Input.touches[i].position);
					if (IsTouchInside(TouchPos)){

						anim.Play ("ButtonPress",0,0);
						currentState = ButtonStates.FIRSTTOUCH;
						fingerID = Input.touches[i].fingerId;
						return;
					}
				}
			}
		}
		else{
			// A held finger that moves or rests reports STAY even after sliding off the hit rect,
			// since no bounds test is made here.
			for (int i = 0; i < Input.touchCount; i++ ){
				if (Input.touches[i].fingerId == fingerID){
					if (Input.touches[i].phase == TouchPhase.Moved || Input.touches[i].phase == TouchPhase.Stationary){
						currentState = ButtonStates.STAY;
						return;
					}
					
				}
			}
			for (int i = 0; i < Input.touchCount; i++ ){
				if (Input.touches[i].fingerId == fingerID && (Input.touches[i].phase == TouchPhase.Ended || Input.touches[i].phase == TouchPhase.Canceled)){
					currentState = ButtonStates.LEAVE;
					anim.Play("ButtonPress2",0, 0);
					fingerID = 11;
					return;
				}
			}
		}
		
	}
	void MouseTest(){
		if (fingerID == 11){
			currentState = ButtonStates.NOTOUCH;
			if (Input.GetMouseButtonDown(0)){
				Vector2 TouchPos = MousePos(Input.mousePosition);
				if (IsTouchInside(TouchPos)){
					anim.Play ("ButtonPress",0,0);
					currentState = ButtonStates.FIRSTTOUCH;
					fingerID = 1;
					return;
				}
			}
		}
		else{
			if (Input.GetMouseButton(0)){
				currentState = ButtonStates.STAY;
				return;
			}
			if (Input.GetMouseButtonUp(0)){
				currentState = ButtonStates.LEAVE;
				anim.Play ("ButtonPress2",0, 0);
				fingerID = 11;
				return;
			}
		}
	}
	void Update () {
		checkState();
		if (KeyboardTest){
			KeyTest();
		}
		if (GameController){
			GameControllerTest();
		}
		if (mouseTest){
			MouseTest();
		}
	}
	
	void FixedUpdate () {
		
	}
	
	/// <summary>
	/// Converts to a top-left origin to match ButtonRect.
	/// </summary>
	Vector2 MousePos(Vector3 mouspos){
		return new Vector2 (mouspos.x, Screen.height - mouspos.y);
	}
	bool IsTouchInside(Vector2 mousepos){
		return ButtonRect.Contains(mousepos);
	}
	
	void GameControllerTest(){
		// Release first, then press, then hold, so the broader checks cannot mask the release
		// frame or the first frame.
		if (Input.GetKeyUp(KeyCode.JoystickButton0)){
			currentState = ButtonStates.LEAVE;
			fingerID = 11;
			return;
		}
		if (!Input.GetKey(KeyCode.JoystickButton0)){
			currentState = ButtonStates.NOTOUCH;
			return;
		}
		if (Input.GetKeyDown(KeyCode.JoystickButton0)){
			currentState = ButtonStates.FIRSTTOUCH;
			fingerID = 0;
			return;
		}
		if (Input.GetKey(KeyCode.JoystickButton0)){
			
			currentState = ButtonStates.STAY;
			return;
		}
	}
	
	/// <summary>
	/// Keyboard path, bound to the L key.
	/// </summary>
	void KeyTest(){
		// Plays the release animation here, unlike the controller path.
		if (Input.GetKeyUp(KeyCode.L)){
			
			anim.Play ("ButtonPress2",0, 0);
			currentState = ButtonStates.LEAVE;
			fingerID = 11;
			return;
		}
		if (!Input.GetKey(KeyCode.L)){
			currentState = ButtonStates.NOTOUCH;
			return;
		}
		if (Input.GetKeyDown(KeyCode.L)){
			anim.speed = 1;
			anim.Play ("ButtonPress",0,0);
			currentState = ButtonStates.FIRSTTOUCH;
			fingerID = 0;
			return;
		}
		if (Input.GetKey(KeyCode.L)){
			
			currentState = ButtonStates.STAY;
			return;
		}
	}
}

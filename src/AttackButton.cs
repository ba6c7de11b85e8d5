/*
 * Turns touches, mouse clicks, the Space key or joystick button 2 into a per-frame ButtonStates
 * value for an on-screen attack button, and plays its press and release animations. SetSize sizes
 * the image from the saved ButtonSize and builds ButtonRect, the hit area that the touch and mouse
 * checks use. Update runs the touch check first and then whichever of the keyboard, controller and
 * mouse checks are switched on, so a later check overwrites the state an earlier one set.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttackButton : MonoBehaviour {
	public float SizeInPercent;
	Rect ButtonRect;
	/// <summary>
	/// 11 marks the button as free; any other value is the holder: a touch fingerId, 1 for the
	/// mouse, or 0 for the keyboard and controller.
	/// </summary>
	private int fingerID = 11;
	public ButtonStates currentState;
	public bool KeyboardTest;
	public bool GameController;
	public bool mouseTest;
	private SaveLoad saver;
	public Image ButtonImage;
	RectTransform CanvasTransform;
	RectTransform ButtonTransform;
	private Animator anim;
	public bool Interactable;
	public float paddingRight;
	public float paddingBot;

	private string BTNPress = "ButtonPress";
	private string BTNPress2 = "ButtonPress2";

	public float PaddingRightTemp;
	public float PaddingBotTemp;

	void Start () {
		Util.AttackButton = this;
		saver = Util.Saver;
		ButtonImage = GameObject.Find("AttackButton").GetComponent<Image>();
		ButtonTransform = ButtonImage.GetComponent<RectTransform>();
		CanvasTransform = GameObject.Find("Canvas").GetComponent<RectTransform>();

		anim = ButtonImage.GetComponent<Animator>();
		Interactable = true;

		SetSize();
	}

	public void SetSize(){
		if (saver == null) {
			return;
		}

		// Example: Screen.height 1080, ButtonSize 20 and a canvas 600 units high give 216 pixels
		// and 120 canvas units.
		float sizeInPixels = Screen.height * saver.ButtonSize/100;
		float sizeInCanvas = (CanvasTransform.sizeDelta.y * saver.ButtonSize/100);

		PaddingBotTemp = Util.Saver.ButtonSize * 2.4f;
		PaddingRightTemp = Util.Saver.ButtonSize * 2.5f;


		// Bottom padding as a fraction of canvas height, 48/600 = 0.08 in the example, so the hit
		// rect below can rescale it to pixels.
		float padbot = (PaddingBotTemp/CanvasTransform.sizeDelta.y);
		Debug.Log (CanvasTransform.sizeDelta.y);
		ButtonTransform.sizeDelta = new Vector2(sizeInCanvas,sizeInCanvas);
		// In the example this anchors at (-50, 168), offset by the padding plus one button height.
		ButtonTransform.anchoredPosition = new Vector2(0 - PaddingRightTemp,0 + PaddingBotTemp + sizeInCanvas);
		Debug.Log (padbot);
		PaddingBotTemp = Util.Saver.ButtonSize * 2f;
		// Hit rect in top-left-origin pixels; in the example y = 1080 - 86.4 - 453.6 = 540, width
		// 648 and height about 253.
		ButtonRect = new Rect(Screen.width - (sizeInPixels*2.5f), Screen.height - (Screen.height*padbot) - sizeInPixels*2.1f, sizeInPixels*3f, sizeInPixels*1.17f);
	}
	
	void checkState(){
		if (fingerID == 11){
			currentState = ButtonStates.NOTOUCH;
			for (int i = 0; i < Input.touchCount; i++ ){
				if (Input.touches[i].phase == TouchPhase.Began){
					Vector2 TouchPos = MousePos(Input.touches[i].position);
					if (IsTouchInside(TouchPos)){
						anim.Play (BTNPress,0,0);
						currentState = ButtonStates.FIRSTTOUCH;
						fingerID = Input.touches[i].fingerId;
					return;
					}
				}
			}
			
		}
		else{
			for (int i = 0; i < Input.touchCount; i++ ){
				if (Input.touches[i].fingerId == fingerID){
					// Any other phase of the held finger falls through to the release loop.
					if (Input.touches[i].phase == TouchPhase.Moved || Input.touches[i].phase == TouchPhase.Stationary){
						Vector2 TouchPos = MousePos(Input.touches[i].position);
						// Restarts a press only if another input check reset the state to NOTOUCH
						// while this finger stayed down over the button.
						if (currentState == ButtonStates.NOTOUCH && IsTouchInside(TouchPos)){
						anim.Play (BTNPress,0,0);
							currentState = ButtonStates.FIRSTTOUCH;
							fingerID = Input.touches[i].fingerId;
							return;
						}
						currentState = ButtonStates.STAY;
						return;
					}
					
				}
			}
			for (int i = 0; i < Input.touchCount; i++ ){
				if (Input.touches[i].fingerId == fingerID && (Input.touches[i].phase == TouchPhase.Ended || Input.touches[i].phase == TouchPhase.Canceled)){
					currentState = ButtonStates.LEAVE;
						anim.Play (BTNPress2,0,0);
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
					if (ButtonImage.fillAmount >= 1){
						anim.Play (BTNPress,0,0);
					}		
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
				anim.Play (BTNPress2,0,0);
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
	/// Flips y because Input positions start at the bottom-left while ButtonRect is measured from
	/// the top; with height 1080, y 100 becomes 980.
	/// </summary>
	Vector2 MousePos(Vector3 mouspos){
		return new Vector2 (mouspos.x, Screen.height - mouspos.y);
	}
	bool IsTouchInside(Vector2 mousepos){
		return ButtonRect.Contains(mousepos);
	}

	void GameControllerTest(){
		// Release is tested first because GetKey is already false on the release frame, so the
		// NOTOUCH branch would hide LEAVE; GetKeyDown precedes GetKey so the first frame reports
		// FIRSTTOUCH, not STAY.
		if (Input.GetKeyUp(KeyCode.JoystickButton2)){
			currentState = ButtonStates.LEAVE;
			anim.Play (BTNPress2,0,0);
			fingerID = 11;
			return;
		}
		if (!Input.GetKey(KeyCode.JoystickButton2)){
			currentState = ButtonStates.NOTOUCH;
			return;
		}
		if (Input.GetKeyDown(KeyCode.JoystickButton2)){
			currentState = ButtonStates.FIRSTTOUCH;
			fingerID = 0;
			anim.Play (BTNPress,0,0);
			return;
		}
		if (Input.GetKey(KeyCode.JoystickButton2)){
			
			currentState = ButtonStates.STAY;
			return;
		}
	}
	
	void KeyTest(){
		// Same check order as the controller path, on the Space key.
		if (Input.GetKeyUp(KeyCode.Space)){
			
			anim.Play (BTNPress2,0,0);
			currentState = ButtonStates.LEAVE;
			fingerID = 11;
			return;
		}
		if (!Input.GetKey(KeyCode.Space)){
			currentState = ButtonStates.NOTOUCH;
			return;
		}
		if (Input.GetKeyDown(KeyCode.Space)){
			anim.speed = 1;
			if (ButtonImage.fillAmount >= 1){
				anim.Play (BTNPress,0,0);
			}		
			currentState = ButtonStates.FIRSTTOUCH;
			fingerID = 0;
			return;
		}
		if (Input.GetKey(KeyCode.Space)){
			
			currentState = ButtonStates.STAY;
			return;
		}
	}
}

/*
 * Turns touch, mouse, keyboard or gamepad input into a per-frame button state that other scripts
 * read through Util.LeftButton: NOTOUCH, FIRSTTOUCH on the press frame, STAY while held and LEAVE
 * on release. Start registers the instance, finds the button image and canvas, and calls SetSize,
 * which places the image at the bottom left and builds the screen-space hit rectangle. Update runs
 * touch tracking and then each enabled test mode; they share currentState and fingerID, so the
 * last enabled mode that writes decides the state.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeftButton : MonoBehaviour {

	/// <summary>
	/// 11 means no finger is tracked; the touch, mouse, key and gamepad paths all set or compare
	/// against it.
	/// </summary>
	int fingerID = 11; //NULLVALUE
	public float SizeInPercent; 
	Rect ButtonRect;
	public ButtonStates currentState;
	public bool KeyboardTest;
	public bool GameController;
	public bool mouseTest;
	SaveLoad saver;
	Image ButtonImage;
	RectTransform CanvasTransform;
	RectTransform ButtonTransform;
	Animator anim;

	string BTNPress = "ButtonPress";
	string BTNPress2 = "ButtonPress2";

	public bool Interactable;

	public float paddingRight;
	public float paddingBot;

	// Use this for initialization
	void Start () {
		Util.LeftButton = this;
		saver = Util.Saver;
		ButtonImage = GameObject.Find ("LeftButton").GetComponent<Image> ();
		ButtonTransform = ButtonImage.GetComponent<RectTransform> ();
		CanvasTransform = GameObject.Find ("Canvas").GetComponent<RectTransform> ();
		anim = ButtonImage.GetComponent<Animator> ();
		Interactable = true;
		SetSize ();

	}

	/// <summary>
	/// Pixel sizes come from the screen size and the canvas sizes from the canvas sizeDelta, both
	/// as percentages. Example: height 1000, width 2000, ButtonSize 20, paddingBot 5 and
	/// paddingRight 2 give a 200 px button with 50 px and 40 px padding, and a hit rect at x 0, y
	/// 750, 240 wide and 250 tall that reaches the bottom-left corner.
	/// </summary>
	public void SetSize () {
		if (saver == null) {
				return;
		}


		float SizeInPix = Screen.height * saver.ButtonSize / 100;
		float SizeInPixCanvas = CanvasTransform.sizeDelta.y * saver.ButtonSize/100;
		float paddingb =Screen.height * paddingBot /100;
		float paddingr =Screen.width * paddingRight /100;

		// The rect uses a top-left origin, as MousePos produces, so its top is Screen.height minus
		// the button size and the padding.
		ButtonRect = new Rect (0f,Screen.height - SizeInPix - paddingb, SizeInPix + paddingr, SizeInPix + paddingb);
		ButtonTransform.sizeDelta = new Vector2 (SizeInPixCanvas, SizeInPixCanvas);

		paddingb = CanvasTransform.sizeDelta.y * paddingBot/100;
		paddingr = CanvasTransform.sizeDelta.x * paddingRight /100;

		ButtonTransform.anchoredPosition = new Vector2 (0 + paddingr,0 + paddingb); 
	}
	


	void checkState() {
				if (fingerID == 11) {
						currentState = ButtonStates.NOTOUCH;
						for (int i = 0; i< Input.touchCount; i++) {
								if (Input.touches [i].phase == TouchPhase.Began) {
										Vector2 touchpos = MousePos (Input.touches [i].position);
										if (IsTouchInside (touchpos))  {
												anim.Play(BTNPress,0,0);
												currentState = ButtonStates.FIRSTTOUCH;
												fingerID = Input.touches [i].fingerId;
												return;
										} 
								}
						}
				} else {
						for (int i = 0; i < Input.touchCount; i++) {
						// Once a finger is tracked it stays STAY even if it slides off the button;
						// only lifting it releases the button.
						if (Input.touches [i].fingerId == fingerID && (Input.touches [i].phase == TouchPhase.Stationary || Input.touches [i].phase == TouchPhase.Moved)) {
								Vector2 touchpos = MousePos (Input.touches [i].position);
								if (currentState == ButtonStates.NOTOUCH && IsTouchInside (touchpos)) {
										anim.Play(BTNPress,0,0);
										currentState = ButtonStates.FIRSTTOUCH;
										fingerID = Input.touches [i].fingerId;
										return;
								} else {
										currentState = ButtonStates.STAY;
										return;
								} 
				
						} 
						
		}
				// Ended or Canceled on the tracked finger frees the slot and reports LEAVE, and
				// the next frame falls back to NOTOUCH.
				for (int i = 0; i<Input.touchCount; i++) { 
			if (Input.touches[i].fingerId == fingerID && (Input.touches[i].phase == TouchPhase.Ended || Input.touches[i].phase == TouchPhase.Canceled)) {	 
				currentState = ButtonStates.LEAVE;
				anim.Play(BTNPress2,0,0);
				fingerID = 11;
				return;
			}
		}
				} 

	
	}

	void MouseTest()
	{
		if (fingerID == 11) {
			currentState = ButtonStates.NOTOUCH;
				if (Input.GetMouseButtonDown(0))
			{
				Vector2 touchpos = MousePos (Input.mousePosition);
				if (IsTouchInside (touchpos))  {
					// The press animation plays only while the image is fully filled, but the
					// press still counts.
					if (ButtonImage.fillAmount >= 1f) {
						anim.Play(BTNPress,0,0);
					}
					currentState = ButtonStates.FIRSTTOUCH;
					// 1 only marks that the mouse button is held; it is any value other than 11.
					fingerID = 1;
					return;
				} 
			}
			
		} else {
				if (Input.GetMouseButton (0)) {
						currentState = ButtonStates.STAY;
						return;
				} else if (Input.GetMouseButtonUp (0)) {
						currentState = ButtonStates.LEAVE;
						anim.Play(BTNPress2,0,0);
						fingerID = 11;
				return;
				}
		}
	}

	void Update()
	{
		checkState ();

		if (KeyboardTest) {
			KeyTest ();
		}
	
		if (GameController) {
			GameControllerTest ();
		}
		if (mouseTest) {
			MouseTest ();   //for editor
		}
	}

	void FixedUpdate() {
	}

	Vector2 MousePos (Vector3 mouspos) {
			return new Vector2 (mouspos.x, Screen.height - mouspos.y);
	}

	bool IsTouchInside (Vector2 mousepos) {
		return ButtonRect.Contains (mousepos);
	}

	void GameControllerTest()
	{ 
		// Release is checked before holding, so the release frame gives LEAVE; while the button is
		// held, GetKeyDown marks the press frame.
		if (Input.GetKeyUp(KeyCode.JoystickButton0)) {
			currentState = ButtonStates.LEAVE;
			fingerID = 11;
		}else if (Input.GetKey (KeyCode.JoystickButton0)) {
			if (Input.GetKeyDown (KeyCode.JoystickButton0)) {
					currentState = ButtonStates.FIRSTTOUCH;
					fingerID = 0;
					return;
			} else {
					currentState = ButtonStates.STAY;
					return;
			}
		} else {
						currentState = ButtonStates.NOTOUCH;
						return;
				}
	}

	void KeyTest()
	{ 
		if (Input.GetKeyUp(KeyCode.A)) {
			anim.Play(BTNPress2,0,0);
			currentState = ButtonStates.LEAVE;
			fingerID = 11;
		} else if (Input.GetKey (KeyCode.A)) {
			if (Input.GetKeyDown (KeyCode.A)) {
				anim.speed = 1;
				if (ButtonImage.fillAmount >= 1f) {
					anim.Play(BTNPress,0,0);
				}
				currentState = ButtonStates.FIRSTTOUCH;
				fingerID = 0;
				return;
			} else {
				currentState = ButtonStates.STAY;
				return;
			}
		} else {
			currentState = ButtonStates.NOTOUCH;
			return;
		}
	}



}

/*
 * Turns touches into a per-frame button state: NOTOUCH, FIRSTTOUCH, STAY or LEAVE. Mouse, keyboard
 * D or joystick button 0 can also drive it when their test flags are set. It registers itself as
 * Util.RightButton. SetSize places the on-screen image from the saved button size and padding
 * percentages, and it builds the screen rectangle used for hit tests. Each frame the touch check
 * runs first, then any enabled test modes, so the last one to write currentState wins.
 */
using UnityEngine;
using UnityEngine.UI;
public class RightButton : MonoBehaviour {
	public float SizeInPercent;
	private Rect ButtonRect;
	public ButtonStates currentState;
	/// <summary>
	/// 11 marks that no input is tracked. Touches store their finger id here, while the mouse, key
	/// and controller paths store 1 or 0.
	/// </summary>
	private int fingerID=11;
	private SaveLoad saver;
	private Image ButtonImage;
	private RectTransform CanvasTransform;
	private RectTransform ButtonTransform;
	private Animator anim;
	public bool KeyboardTest;
	public bool GameController;
	public bool mouseTest;
	public bool Interactable;
	public float paddingRight;
	public float paddingBot;
	private string BTNPress="ButtonPress";
	private string BTNPress2="ButtonPress2";
	void Start () {
		Util.RightButton=this;
		saver=Util.Saver;
		ButtonImage=GameObject.Find("RightButton").GetComponent<Image>();
		ButtonTransform=ButtonImage.GetComponent<RectTransform>();
		CanvasTransform=GameObject.Find("Canvas").GetComponent<RectTransform>();
		anim=ButtonImage.GetComponent<Animator>();
		Interactable=true;
		SetSize();
	}
	public void SetSize(){
		if(saver==null)
			return;
		// Example: with screen height 1000, ButtonSize 15 and paddingBot 5, the button is 150
		// pixels. The rectangle's top is 1000-150-50 = 800, in top-down y.
		float sizeInPixel=Screen.height*saver.ButtonSize/100;
		float size=CanvasTransform.sizeDelta.y*saver.ButtonSize/100;
		float padbot=Screen.height*paddingBot/100;
		float padright=Screen.width*paddingRight/100;
		ButtonRect=new Rect(sizeInPixel+padright,Screen.height-(sizeInPixel)-padbot,sizeInPixel+padright,sizeInPixel+padbot);
		
		// The image is sized from the canvas height, while the hit rectangle stays in screen
		// pixels.
		ButtonTransform.sizeDelta=new Vector2(size,size);
		padbot=CanvasTransform.sizeDelta.y*paddingBot/100;
		padright=CanvasTransform.sizeDelta.x*paddingRight/100;
		ButtonTransform.anchoredPosition=new Vector2(size+padright*1.5f,0+padbot);
	}
	void checkState(){
		// With nothing tracked, only a touch that begins inside the rectangle counts. It gives
		// FIRSTTOUCH for this frame, and its finger id is kept.
		if(fingerID==11){
			currentState=ButtonStates.NOTOUCH;
			for(int i=0;i<Input.touchCount;i++){
				if(Input.touches[i].phase==TouchPhase.Began){
					Vector2 mouspos= MousePos(Input.touches[i].position);
					if(IsTouchInside(mouspos)){
						anim.Play(BTNPress,0,0);
						currentState=ButtonStates.FIRSTTOUCH;
						fingerID=Input.touches[i].fingerId;
						return;
					}
				}
			}
		}
		else{
			for(int i=0;i<Input.touchCount;i++){
				// While the tracked finger stays down, the state is STAY. If currentState reads
				// NOTOUCH and the finger is inside, it is reported as FIRSTTOUCH again.
				if(Input.touches[i].fingerId==fingerID && (Input.touches[i].phase==TouchPhase.Stationary ||Input.touches[i].phase==TouchPhase.Moved)){
					Vector2 mouspos=MousePos(Input.touches[i].position);
					if(currentState==ButtonStates.NOTOUCH && IsTouchInside(mouspos)){
						anim.Play(BTNPress ,0,0);
						currentState=ButtonStates.FIRSTTOUCH;
						fingerID=Input.touches[i].fingerId;
						return;
					}
					currentState=ButtonStates.STAY;
					return;
				}			
			}
			// Only the end or cancel of the tracked finger gives LEAVE and frees the marker.
			// Otherwise last frame's state is left as it was.
			for(int i=0;i<Input.touchCount;i++){
				if(Input.touches[i].fingerId==fingerID && (Input.touches[i].phase==TouchPhase.Ended || Input.touches[i].phase==TouchPhase.Canceled)){
					currentState=ButtonStates.LEAVE;
					anim.Play(BTNPress2,0,0);
					fingerID=11;
					return;
				}
			}
		}
	}
	void MouseTest(){
		if(fingerID==11){
			currentState=ButtonStates.NOTOUCH;
			if(Input.GetMouseButtonDown(0)){
				Vector2 mouspos=MousePos(Input.mousePosition);
				if(IsTouchInside(mouspos)){
					// The press animation plays only when the image is full, but FIRSTTOUCH is
					// reported either way.
					if(ButtonImage.fillAmount>=1){
						anim.Play(BTNPress ,0,0);
					}
					currentState=ButtonStates.FIRSTTOUCH;
					fingerID=1;
				}
			}
		}
		else{
			if(Input.GetMouseButton(0)){
				currentState=ButtonStates.STAY;
			}
			else if(Input.GetMouseButtonUp(0)){
				currentState=ButtonStates.LEAVE;
				anim.Play(BTNPress2,0,0);
				fingerID=11;
			}
		}
	}
	void Update () {
		checkState();
			if(KeyboardTest)
				KeyTest();
			if(GameController)
				GameControllerTest();
			if(mouseTest){
				MouseTest();
			}
	}
	void FixedUpdate () {
	}

	Vector2 MousePos(Vector3 mouspos){
		// Input y counts up from the bottom; flipping it matches the top-down rectangle built in
		// SetSize.
		return new Vector2(mouspos.x,Screen.height-mouspos.y);
	}
	
	bool IsTouchInside(Vector2 mousepos){
		return ButtonRect.Contains(mousepos);
	}
	void GameControllerTest(){
		// A release gives LEAVE on that frame, and an unheld button gives NOTOUCH. The press frame
		// gives FIRSTTOUCH and later held frames give STAY.
		if(Input.GetKeyUp(KeyCode.JoystickButton0)){
			currentState=ButtonStates.LEAVE;
			fingerID=11;
		}
		else if(!Input.GetKey(KeyCode.JoystickButton0))
			currentState=ButtonStates.NOTOUCH;
		else if(Input.GetKeyDown(KeyCode.JoystickButton0)){
			currentState=ButtonStates.FIRSTTOUCH;
			fingerID=0;
		}
		else if(Input.GetKey(KeyCode.JoystickButton0)){
			currentState=ButtonStates.STAY;
		}
	}
	void KeyTest(){
		// Same order as the controller check, plus the press and release animations.
		if(Input.GetKeyUp(KeyCode.D)){
			anim.Play(BTNPress2 ,0,0);
			currentState=ButtonStates.LEAVE;
			fingerID=11;
		}
		else if(!Input.GetKey(KeyCode.D))
			currentState=ButtonStates.NOTOUCH;
		else if(Input.GetKeyDown(KeyCode.D)){
			anim.speed=1;
			if(ButtonImage.fillAmount>=1){
				anim.Play(BTNPress ,0,0);
			}
			currentState=ButtonStates.FIRSTTOUCH;
			fingerID=0;
		}
		else if(Input.GetKey(KeyCode.D)){
			currentState=ButtonStates.STAY;
		}
	}
}

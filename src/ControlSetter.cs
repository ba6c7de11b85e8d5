/*
 * Picks an input mode at start and switches on the matching input flags for the joystick, the
 * attack button and the jump button.
 */
using UnityEngine;

public class ControlSetter : MonoBehaviour {
	public Util.ControlTypes ControlType;

	public Joystick joystick;
	public AttackButton attackButton;
	public JumpButton jumpButton;
	public LeftButton leftButton;
	public RightButton rightButton;

	void Start () {
		// Touch input is used only on Android outside the scene at build index 0; every other
		// case, including that first scene, uses the game controller.
		if (Application.platform == RuntimePlatform.Android && Application.loadedLevel != 0)
		{ 
			ControlType = Util.ControlTypes.TouchInput;
		} 
		else
		{
			ControlType = Util.ControlTypes.GameController;
		}
		SetControlls();
	}

	void SetControlls(){
		// Each branch sets one flag per component and clears the other two; all branches test the
		// same field, so only one applies.
		if (ControlType == Util.ControlTypes.Keyboard){
			joystick.keyboardTest = true;
			joystick.mousetest = false;
			joystick.GameController = false;

			attackButton.KeyboardTest = true;
			attackButton.mouseTest = false;
			attackButton.GameController = false;

			jumpButton.KeyboardTest = true;
			jumpButton.mouseTest = false;
			jumpButton.GameController = false;
			
		}
		// All flags go off here because the attack button's touch check runs on every Update
		// regardless of these flags.
		if (ControlType == Util.ControlTypes.TouchInput){
			joystick.keyboardTest = false;
			joystick.mousetest = false;
			joystick.GameController = false;

			attackButton.KeyboardTest = false;
			attackButton.mouseTest = false;
			attackButton.GameController = false;

			jumpButton.KeyboardTest = false;
			jumpButton.mouseTest = false;
			jumpButton.GameController = false;
		}
		if (ControlType == Util.ControlTypes.Mouse){
			joystick.keyboardTest = false;
			joystick.mousetest = true;
			joystick.GameController = false;

			attackButton.KeyboardTest = false;
			attackButton.mouseTest = true;
			attackButton.GameController = false;

			jumpButton.KeyboardTest = false;
			jumpButton.mouseTest = true;
			jumpButton.GameController = false;
		}
		if (ControlType == Util.ControlTypes.GameController){
			joystick.keyboardTest = false;
			joystick.mousetest = false;
			joystick.GameController = true;

			attackButton.KeyboardTest = false;
			attackButton.mouseTest = false;
			attackButton.GameController = true;

			jumpButton.KeyboardTest = false;
			jumpButton.mouseTest = false;
			jumpButton.GameController = true;
		}
	}
}

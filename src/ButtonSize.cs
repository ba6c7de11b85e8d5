/*
 * Shows and edits the saved button size with a slider: Start loads Util.Saver.ButtonSize into the
 * slider, and ValueChange writes the slider value back and re-lays out the joystick, attack and
 * jump buttons.
 */
using UnityEngine;

using UnityEngine.UI;

public class ButtonSize : MonoBehaviour {

	public Text ButtonSizeText;
	private Slider slider;

	private Joystick joystick;
	private AttackButton attackButton;
	private JumpButton jumpButton;
	private LeftButton leftButton;
	private RightButton rightButton;

	public float MinValue = 10;
	public float MaxValue = 40;
	void Start () {
		slider = GetComponentInChildren<Slider>();

		GameObject controller = GameObject.Find ("Controller");

		joystick = controller.GetComponent<Joystick>();
		attackButton = controller.GetComponent<AttackButton>();
		jumpButton = controller.GetComponent<JumpButton>();
		leftButton = controller.GetComponent<LeftButton>();
		rightButton = controller.GetComponent<RightButton>();

		slider.value = Util.Saver.ButtonSize;
		SetText();
	}

	void SetText(){
		// Shown as a percentage of the slider maximum: value 20 with maximum 40 reads 50.
		ButtonSizeText.text = "Buttonsize: " + (int)((slider.value * 100/slider.maxValue));
	}

	void Update () {
	
	}

	public void ValueChange(){
		Util.Saver.ButtonSize = slider.value;
		joystick.SetSize();
		attackButton.SetSize();
		jumpButton.SetSize();
		SetText();
	}
}

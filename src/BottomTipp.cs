/*
 * Sets a UI label once at start: after the first level has any stars it shows a random tip from a
 * fixed list, and after the last level has stars it shows a fixed message instead; otherwise the
 * label keeps the text it already had.
 */
using UnityEngine ;
using UnityEngine.UI;

public class BottomTipp : MonoBehaviour {

	private Text text;
	string[] Tipps = new string[]{"If you are too slow, try another way!", //0
		"The shadow is your friend.", //1
		"If you are bad, at least you can die.", //2
		"Press B to speed up!", 		 //3
		"Press A to jump!", 		 //4
		"You get more stars, if you are faster!", 		 //5
		"The robot's name is Speedy", 		 //6
		"Beware of the Cube eaters!", 		 //7
		"Cannons will shoot you without negotiating.", 		 //8
		"Rotators require practice.", 		 //9
		"Pyramids are the worst.", 		 //10
		"This is the cube world.", 		 //11
		"Cubes were, Cubes are, Cubes will be.", 		 //12
		"Atoms are actually little cubes.", 		 //13
		"Lasers kill you.", 		 //14
		"Falling down will kill you.", 		//15
		"Sometimes you will need to wait.", 		//16
		"One person made this awesome game!" ,//17
		"Blueleaf Studio - Made with care",	  //18
		"Practice is the key to winning this game.", //19
		"Always jump on triggers!", //20
		"Ads might show, when you die.", //21
		"The story of Speedy is: Time Attack!", //22
		"It is possible to reach 100%", //23
		"The world is but one country." ,//24
		"The light of unity can illumine the earth!" ,//25
		"Open the pause menu with the back button.",//26
		"You hear a sound, when speed is ready",//27
		"You can adjust the buttons in the pause menu.",//28
	}; 

	// Use this for initialization
	void Start () {
		text = GetComponent<Text> ();
		// StarsGot holds one star count per level from index 0, so index 0 is the first level.
		if (Util.Saver.StarsGot[0] > 0)  //If you completed first level
		{
			Debug.Log(Tipps.Length);
			// The integer overload of Random.Range excludes its upper bound, so with 29 tips the
			// index runs 0 to 28 and every tip can appear.
			text.text = Tipps[Random.Range(0,Tipps.Length)];
		}

		// This runs after the tip is chosen, so finishing the last level replaces the tip.
		if (Util.Saver.StarsGot[Util.Saver.StarsGot.Length-1] > 0)
		{
			text.text = "More levels come with the next update!";
		}
	
	}

	void Update () {
	
	}
	
	 
}

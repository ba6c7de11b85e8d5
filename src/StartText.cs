/*
 * Rewrites the child Text at Start: everything from the first colon onward is kept, and "Level"
 * plus the scene index is put in front. The text must contain a colon.
 */
using UnityEngine;
using UnityEngine.UI;
public class StartText : MonoBehaviour {

    Text startText;
	// Use this for initialization
	void Start () {
        startText = GetComponentInChildren<Text>();
        MakeText();
	}
	
    void MakeText()
    {
        string text = startText.text;
        int index = text.IndexOf(":");
        // Example: "Stage: Ready" in scene 2 becomes ": Ready", and then "Level 2: Ready".
        string output = text.Substring(index);
      
        output = output.Insert(0,"Level " + Application.loadedLevel);
        startText.text = output;
    }

}

/*
 * Loads the scene with the given build index; buttons can call LoadScene directly.
 */
using UnityEngine;
using UnityEngine.UI;
public class MainMenu : MonoBehaviour {




    public void LoadScene(int Scene)
    {
       
        Application.LoadLevel(Scene);
    }
    // Use this for initialization
    void Start () {
       
	
	}

    
}

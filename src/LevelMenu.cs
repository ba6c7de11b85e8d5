/*
 * Popup for one level. Appear fills in the level number, name and earned stars and plays the open
 * animation. StartGame plays the close animation, saves progress and loads the scene whose build
 * index equals the level number, while CloseMenu only closes it. On tells whether the popup is
 * open.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelMenu : MonoBehaviour {
    public bool On;
    Animator anim;
    public int Level;
    Text levelText;
    public Image Star1;
    public Image Star2;
    public Image Star3;

	// Use this for initialization
	void Start () {
        anim = GetComponent<Animator>();
        levelText = GetComponentInChildren<Text>();
    }
	
    public void Appear(int level, string n)
    {
        Level = level;
        Star1.enabled = false;
        Star2.enabled = false;
        Star3.enabled = false;
        // level starts at 1 while StarsGot starts at 0, so level 3 reads StarsGot[2]; each extra
        // star needs a higher count.
        if (Util.Saver.StarsGot[level-1]>= 1f)
        {
            Star1.enabled = true;
        }
		if (Util.Saver.StarsGot[level-1]>= 2f)
		{
			Star2.enabled = true;
		}
		if (Util.Saver.StarsGot[level-1]>= 3f)
		{
			Star3.enabled = true;
		}
		Util.SoundManager.PlaySound (SoundManager.Sounds.MenuClick);
        levelText.text = Level.ToString() + ": " + n;
        anim.Play("LevelMenuStart", 0, 0f);
        On = true;
    }

    IEnumerator DisAppear()
    {
        anim.Play("LevelMenuEnd", 0, 0f);
        yield return new WaitForSeconds(0.1f);
        On = false;
    }

    public void StartGame()
    {
		Util.SoundManager.PlaySound (SoundManager.Sounds.MenuClick);
        StartCoroutine(StartLevel(Level));
    }

    IEnumerator StartLevel(int level)
    {
        StartCoroutine(DisAppear());
        // DisAppear runs alongside; the 0.5 s wait lets the close animation play before saving and
        // loading.
        yield return new WaitForSeconds(0.5f);
        Util.Saver.Save();
        Application.LoadLevel(level);
    }

	public void CloseMenu()
	{
		Util.SoundManager.PlaySound (SoundManager.Sounds.MenuClick);
		StartCoroutine (DisAppear ());
	}
}

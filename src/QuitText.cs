/*
 * Turns Escape into a two-press quit: the first press saves, plays a click and the QuitText
 * animation, and a second press within two seconds kills the process.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;

public class QuitText : MonoBehaviour
{
    bool quitting = false;

    Animator anim;

    void Start()
    {
        anim = GetComponent<Animator>();
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (quitting)
            {
                Process.GetCurrentProcess().Kill();
            }
            else
            {   
                StopCoroutine("Quit");

                quitting = true;

                anim.Play("QuitText", 0, 0);

                StartCoroutine("Quit");
            }
        }
    }

    IEnumerator Quit()
    {
        quitting = true;
        Util.Saver.Save();
        Util.SoundManager.PlaySound(SoundManager.Sounds.MenuClick);
        yield return new WaitForSeconds(2);
        // After two seconds the window closes, so the next Escape starts over.
        quitting = false;
    }
}

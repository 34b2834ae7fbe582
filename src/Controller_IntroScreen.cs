using UnityEngine;
using System.Collections;

/// <summary>
/// MonoBehaviour Controller class that displays the initial Intro Screen...
/// </summary>
public class Controller_IntroScreen : MonoBehaviour {

    // Use this for initialization
    void Start () {
        StartCoroutine(StartGame());
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// takes 1 seconds and then opens the Title screen...
    /// </summary>
    IEnumerator StartGame()
    {
        // Delay before the title scene loads; the intro scene does nothing else.
        yield return new WaitForSeconds(1f);
        Application.LoadLevel("Splash");
    }
}

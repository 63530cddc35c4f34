/*
 * Loads a StartApp ad at start and, when Escape is released, quits unless StartApp's back handler
 * reports handling it.
 */
using UnityEngine;
using StartApp;

public class StartAppBackPlugin : MonoBehaviour
{

	void Start ()
    {
        StartAppWrapper.loadAd();
	}

	void Update ()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (!StartAppWrapper.onBackPressed(gameObject.name))
                exit();
        }
    }

    private void exit()
    {
        Application.Quit();
    }

}

/*
 * Shows the guide panel from 7 to 11 seconds after start and then destroys it, and shows or hides
 * the game-over panel when asked.
 */
using UnityEngine;

public class GameMenu : MonoBehaviour {
    public GameObject guider;
    public GameObject gameOver;

	// Use this for initialization
	void Start () {
        Invoke("EnableGuider", 7f);
	}

    void EnableGuider()
    {
        guider.SetActive(true);
        Invoke("DisableGuider", 4f);
    }

    void DisableGuider()
    {
        guider.SetActive(false);
        // The guide is destroyed right away, so it can appear only once.
        DestroyImmediate(guider);
    }



    public void GameOver()
    {
        gameOver.SetActive(true);
    }


    public void GameContinue()
    {
        gameOver.SetActive(false);
    }
}

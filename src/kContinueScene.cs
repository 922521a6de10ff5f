/*
 * The continue scene shows the current score and gem count. From there the player either spends a
 * gem to retry or skips to the result screen.
 */
using UnityEngine;

public class kContinueScene : kScene {

	public kContinueScene(string size) : base(size){

	}

	/// <summary>
	/// The casts assume the controls at indexes 1 and 2 are labels. Score is shown as "N pt".
	/// </summary>
	public void setup() {
		string scoreText = kCommon.getScore().ToString() + " pt";
		((kLabelControl)_controls[1]).text = scoreText;
		((kLabelControl)_controls[2]).text = kCommon.getGem().ToString();
	}
	
	public void btnContinueRetry_Click(kButtonControl sender) {
		// Deducts one gem before restarting the game scene.
		kCommon.addGem(-1);
		kSceneManager.ChangeGameScene();
	}

	public void btnContinueSkip_Click(kButtonControl sender) {
		int score = kCommon.getScore();
		kSceneManager.ChangeResultScene(score);
	}

}

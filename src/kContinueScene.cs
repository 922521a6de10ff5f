using UnityEngine;

public class kContinueScene : kScene {

	public kContinueScene(string size) : base(size){

	}

	public void setup() {
	}
	
	public void btnContinueRetry_Click(kButtonControl sender) {
		kCommon.addGem(-1);
		kSceneManager.ChangeGameScene();
	}

	public void btnContinueSkip_Click(kButtonControl sender) {
		int score = kCommon.getScore();
		kSceneManager.ChangeResultScene(score);
	}

}

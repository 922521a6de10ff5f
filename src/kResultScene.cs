/*
 * The result screen. It shows the final and best scores, and its buttons restart or leave, open
 * native features and log analytics events.
 */
using UnityEngine;

class kResultScene : kScene {

	int _score;

	/// <summary>
	/// This reports the result view as soon as the scene is built, so the scene manager's ad
	/// manager must already exist.
	/// </summary>
	public kResultScene(string size) : base(size) {
		kAdvManager advController = kSceneManager.shareInstance().advManager;
		advController.GASendView(kGAViewType.result);
	}

	/// <summary>
	/// The score is kept for the share buttons, which put it into the message text.
	/// </summary>
	public void setScore(int score) {
		_score = score;
		string scoreText = score.ToString() + " pt";
		((kLabelControl)_controls[1]).text = scoreText;
		string bestScoreText = kCommon.getBestScore().ToString() + " pt";
		((kLabelControl)_controls[2]).text = bestScoreText;
	}

	public void btnRestart_Click(kButtonControl sender) {
		kSceneManager.ChangeGameScene();
	}

	/// <summary>
	/// The event is logged against the result view, and then the top view is reported.
	/// </summary>
	public void btnTop_Click(kButtonControl sender) {
		kSceneManager.ChangeTopScene();
		kAdvManager advController = kSceneManager.shareInstance().advManager;
		advController.GASendEvent(kGAViewType.result, kGALabelType.EventTopID);
		advController.GASendView(kGAViewType.top);
	}

	public void btnGamefeat_Click(kButtonControl sender) {
		kAdvManager advController = kSceneManager.shareInstance().advManager;
		advController.showGameFeat();
	}

	public void btnMiberixGame_Click(kButtonControl sender) {
		kAdvManager advController = kSceneManager.shareInstance().advManager;
		advController.showMiberixGame();
		advController.GASendEvent(kGAViewType.result, kGALabelType.EventMiberixID);
		advController.GASendView(kGAViewType.miberixgames);

	}

	public void btnTwitter_Click(kButtonControl sender) {
		kAdvManager advController = kSceneManager.shareInstance().advManager;
		advController.showTwitter(_score);
		advController.GASendEvent(kGAViewType.result, kGALabelType.EventTwitterID);
	}

	public void btnGameSelection_Click(kButtonControl sender) {
		kAdvManager advController = kSceneManager.shareInstance().advManager;
		advController.showGameSelection();
	}

	public void btnLine_Click(kButtonControl sender) {
		kAdvManager advController = kSceneManager.shareInstance().advManager;
		advController.showLine(_score);
	}

}

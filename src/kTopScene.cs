/*
 * Builds the top menu screen from XML. Its public _Click methods are called by name through the
 * base scene when a button whose method name matches is released. Most handlers open an external
 * screen through the ad manager and send an analytics event or view. The play and manual buttons
 * switch screens through kSceneManager instead.
 */
using UnityEngine;

using Mono.Xml;

internal class kTopScene : kScene
{
	public kTopScene(string size):base(size)
	{
		
	}
	
	public void setupSoundButton()
	{
		// Relies on the second control in the top screen's XML being the sound switch; called from
		// OnEndParsing after all controls are added.
		kSwitchButtonControl btn = (kSwitchButtonControl)_controls[1];
		btn.switchState(kSceneManager.GetSound());
	}
	
	public void btnSound_Click(kSwitchButtonControl sender)
	{
		// Toggles the switch first, then stores its new value, so the global mute follows the
		// button.
		sender.switchState();
		kSceneManager.SetSound(sender.isOn);
	}
	
	public void btnGameSelection_Click(kButtonControl sender)
	{
	    kSceneManager.shareInstance().advManager.showGameSelection();
	}
	public void btnMrdAstaWall_Click(kButtonControl sender)
	{
		kSceneManager.shareInstance().advManager.showMrdAstaWall();
	}
	public void btnManual_Click(kButtonControl sender)
	{
		// The screen switch runs before the analytics calls, which still work because they go
		// through the persistent manager rather than this scene.
		kSceneManager.ChangeManualScene();
		
		kAdvManager advManager = kSceneManager.shareInstance().advManager; 	
		advManager.GASendEvent(kGAViewType.top, kGALabelType.EventHowToID);
		
		advManager.GASendView(kGAViewType.howto);
	}
    public void btnReview_Click(kButtonControl sender)
   	{
   	    kAdvManager advManager = kSceneManager.shareInstance().advManager; 	
		advManager.showReview();
		advManager.GASendEvent(kGAViewType.top, kGALabelType.EventReviewID);
   	}
	public void btnTwitter_Click(kButtonControl sender)
	{
	 	kAdvManager advManager = kSceneManager.shareInstance().advManager; 	
		advManager.showTwitter();
		
		advManager.GASendEvent(kGAViewType.top, kGALabelType.EventTwitterID);
	}
	public void btnPlayGame_Click(kButtonControl sender)
	{
		kSceneManager.ChangeGameScene();
	}
	public void btnLeaderboard_Click(kButtonControl sender)
	{
	    kAdvManager advManager = kSceneManager.shareInstance().advManager; 	
		advManager.showLeaderboard();		
	    advManager.GASendEvent(kGAViewType.top, kGALabelType.EventLeaderBoard);	
	    advManager.GASendView(kGAViewType.ranking);
	}
	public void btnMiberixGame_Click(kButtonControl sender)
	{
	  kAdvManager advManager = kSceneManager.shareInstance().advManager;
	  advManager.showMiberixGame();
      advManager.GASendEvent(kGAViewType.top, kGALabelType.EventMiberixID);
      advManager.GASendView(kGAViewType.miberixgames);
	}
	public void btnGamefeat_Click(kButtonControl sender)
	{
	 	kAdvManager advManager = kSceneManager.shareInstance().advManager;
	  	advManager.showGameFeat();
	}
}

/*
 * A manual screen where lifting any touch returns to the top scene.
 */
using UnityEngine;

class kManualScene : kScene {
	
	public kManualScene(string size) : base(size){
		
	}

	public override void TouchEnded(Vector2 point) {
		kSceneManager.ChangeTopScene();
	}

}

// Each name builds the scene class ("k" + name) and its layout (Basecode/Datas/ + name).
public enum kSceneType {
	TopScene,
	GameScene,
	ResultScene,
	ManualScene,
	ContinueScene,
};

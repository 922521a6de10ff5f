/*
 * Drives the menu scenes through kSceneManager with taps at layout coordinates and checks what is
 * drawn and which plug-in calls are recorded. Event and View build the expected analytics call
 * strings, and Called matches them by their ending. Boot creates the manager with the top scene
 * current. Each Tap is two frames, Began then Ended, so a button's handler has already run when
 * Tap returns.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Helpers;

// The menu jobs, through kSceneManager as the example joins it.
public class MenuTests : EngineTest
{
	/// <summary>
	/// In the tests below, top-scene buttons send category 0 and result-scene buttons send category
	/// 2.
	/// </summary>
	static string Event(int category, int label) { return "kAdvManager_SendEventWithIndex(currentActivity, " + category + ", " + label + ")"; }
	static string View(int view) { return "kAdvManager_SendViewWithIndex(currentActivity, " + view + ")"; }

	[Fact]
	public void BootStartsThePlugInAndDrawsTop()
	{
		// The tracking ID given to Boot reaches kAdvManagerStart unchanged. Startup also sends
		// view 0 and shows the top ad.
		Boot("UA-1");
		Assert.True(Called("kAdvManagerStart(currentActivity, UA-1)"));
		Assert.True(Called(View(0)));
		Assert.True(Called("kAdvManager_ShowAdvTop(currentActivity)"));
		Scene<kTopScene>();
		// The top scene draws 11 items: the background first, then the sound switch in its off
		// image, since sound starts off.
		Assert.Equal(11, Host.drawn.Count);
		Assert.Equal(new[] { "top_bg", "btn_sound_off" }, Drawn().Take(2));
	}

	[Fact]
	public void SoundSwitchFlipsTheSettingAndTheGameAudio()
	{
		Boot();
		// Sound starts off, so the listener volume is 0 until the switch is tapped.
		Assert.Equal(0f, AudioListener.volume);
		Tap(100, 100);
		Assert.True(kSceneManager.GetSound());
		Assert.Equal("btn_sound_on", Drawn()[1]);
		Assert.Equal(1f, AudioListener.volume);
		// Opening the manual and touching anywhere to leave it must keep the switch showing on.
		Tap(384, 820);
		Tap(10, 10);
		Assert.Equal("btn_sound_on", Drawn()[1]);
		Tap(100, 100);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("btn_sound_off", Drawn()[1]);
	}

	[Theory]
	[InlineData(668, 100, "kAdvManager_ShowGameSelection(currentActivity)")]
	[InlineData(574, 1170, "kAdvManager_ShowMrdAstaWall(currentActivity)")]
	[InlineData(298, 990, "kAdvManager_ShowReview(currentActivity)", 3)]
	[InlineData(482, 990, "kAdvManager_ShowTwitter(currentActivity, # http://games.example/adlink/?t=)", 4)]
	[InlineData(114, 990, "kAdvManager_ShowLeaderboard(currentActivity)", 5, 4)]
	[InlineData(666, 990, "kAdvManager_ShowMiberixGame(currentActivity)", 6, 5)]
	[InlineData(214, 1170, "kAdvManager_ShowGamefeat(currentActivity)")]
	public void TopButtonsReachThePlugIn(float x, float y, string call, int label = -1, int view = -1)
	{
		Boot();
		// Boot has already sent view 0. Clearing the calls means only the tapped button's calls
		// are counted.
		Host.calls.Clear();
		Tap(x, y);
		Assert.True(Called(call));
		Assert.Equal(label >= 0, Called(Event(0, label)));
		Assert.Equal(view >= 0, Called(View(view)));
	}

	[Fact]
	public void ManualOpensFromTopAndAnyTouchReturns()
	{
		Boot();
		Tap(384, 820);
		Scene<kManualScene>();
		Assert.Equal(new[] { "manual" }, Drawn());
		Assert.True(Called(Event(0, 2)) && Called(View(3)) && Called("kAdvManager_ShowAdvManual(currentActivity)"));
		// Any touch on the manual, here near the bottom-right corner, goes back to top.
		Tap(700, 1200);
		Scene<kTopScene>();
	}

	[Fact]
	public void PlayOpensTheGameHudAndAsksForTheLevel()
	{
		Boot();
		Host.calls.Clear();
		Tap(384, 640);
		Scene<kGameScene>();
		Assert.Equal(new[] { "btn_pause" }, Drawn());
		Assert.True(Called("kAdvManager_ShowAdvPlay(currentActivity)") && Called(Event(0, 0)) && Called(View(1)));
		// The GameScene level itself loads one frame later.
		Host.Frame(0.1f);
		Assert.Equal(new[] { "GameScene" }, Host.levels);

		// From the result scene, (384, 700) goes back into the game with event 2/1 and view 1.
		kSceneManager.ChangeResultScene(5);
		Host.calls.Clear();
		Tap(384, 700);
		Scene<kGameScene>();
		Assert.True(Called(Event(2, 1)) && Called(View(1)));
	}

	[Fact]
	public void PauseMenuStopsTimeAndResumes()
	{
		Boot();
		Tap(384, 640);
		// (384, 940) is the resume button of the pause layout; before pausing, a tap there changes
		// nothing.
		Tap(384, 940);
		Assert.Equal(1f, Time.timeScale);
		// (698, 70) is the pause button. Pausing sets the time scale to 0 and swaps the HUD for
		// the pause layout.
		Tap(698, 70);
		Assert.Equal(0f, Time.timeScale);
		Assert.DoesNotContain("btn_pause", Drawn());
		Assert.Contains("btn_resume", Drawn());
		Tap(384, 940);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(new[] { "btn_pause" }, Drawn());

		Tap(698, 70);
		// From pause, (384, 1070) opens the manual, and any touch returns to pause. (384, 1190)
		// then leaves for top with time running again.
		Tap(384, 1070);
		Assert.Equal(new[] { "manual" }, Drawn());
		Tap(10, 10);
		Assert.Contains("btn_resume", Drawn());
		Tap(384, 1190);
		Assert.Equal(1f, Time.timeScale);
		Scene<kTopScene>();
	}

	[Fact]
	public void PauseIsRefusedWhileLockedOrPaused()
	{
		Boot();
		Tap(384, 640);
		kGameScene game = Scene<kGameScene>();
		// While touch is locked, the pause tap is ignored.
		game.setLockTouch(true);
		Tap(698, 70);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(new[] { "btn_pause" }, Drawn());
		game.setLockTouch(false);
		Tap(698, 70);
		// Pausing a second time while already paused must not stack: one resume tap brings the
		// time scale back to 1.
		game.btnPause_Click(null);
		Tap(384, 940);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void HudCallsFillTheStopSceneControls()
	{
		Boot();
		Tap(384, 640);
		kGameScene game = Scene<kGameScene>();
		// setScore drops the fraction: 12.7 shows as "12m".
		game.setScore(12.7f);
		game.setGems(3);
		Assert.Equal("12m", ((kLabelControl)game.viewAtIndex(1)).text);
		Assert.Equal("3", ((kLabelControl)game.viewAtIndex(3)).text);
		// The two take turns. At 0.3 s only the warning is drawn, with a negative width; at 0.6 s
		// only the tutorial, with a negative height. By 2.6 s both are gone.
		game.ShowWarning(true);
		game.ShowTutorial(true);
		Host.Run(0.3f);
		Assert.Equal(new Rect(170, 560, -150, 150), Host.drawn.Single(d => d.what.EndsWith("warning")).rect);
		Assert.DoesNotContain("tutorial", Drawn());
		Host.Run(0.3f);
		Assert.Equal(new Rect(184, 840, 400, -400), Host.drawn.Single(d => d.what.EndsWith("tutorial")).rect);
		Assert.DoesNotContain("warning", Drawn());
		Host.Run(2f);
		Assert.Equal(new[] { "btn_pause" }, Drawn());
	}

	[Fact]
	public void GameOverSavesScoresAndPicksContinueOrResult()
	{
		Boot();
		// With no gems the game over goes to result. A later 30 is saved as the last score and
		// leaves the best at 50. Once a gem is saved, continue is offered.
		kSceneManager.ChangeContinueScene(50);
		Scene<kResultScene>();
		kSceneManager.ChangeContinueScene(30);
		Assert.Equal(30, kCommon.getScore());
		Assert.Equal(50, kCommon.getBestScore());
		kCommon.addGem(1);
		kSceneManager.ChangeContinueScene(20);
		Scene<kContinueScene>();
	}

	[Fact]
	public void ContinueSceneRetriesWithAGemOrSkipsToResult()
	{
		Boot();
		Game game = null;
		Host.levelLoader = name => game = new Game();
		Tap(384, 640);
		// Eight seconds lets the intro finish, so the run is live when the game ends.
		Host.Run(8f);
		kCommon.addGem(2);
		kSceneManager.ChangeContinueScene(40);
		Host.Frame(0.1f);
		Assert.Equal(new[] { "continue_bg", "40 pt", "2" }, Drawn().Take(3));
		// (384, 780) spends one gem and restarts the run in the loaded level, with no second
		// GameScene load, and gives the man the burst.
		Tap(384, 780);
		Assert.Equal(1, kCommon.getGem());
		Host.Frame(0.1f);
		Assert.True(game.burst.activeSelf);
		Assert.Equal(new[] { "GameScene" }, Host.levels);

		kSceneManager.ChangeContinueScene(25);
		// (384, 960) skips to result, which lists this score (25) before the best (40).
		Tap(384, 960);
		Assert.Equal(new[] { "result_bg", "25 pt", "40 pt" }, Drawn().Take(3));
	}

	[Fact]
	public void ResultShowsScoresAndItsButtonsReachThePlugIn()
	{
		Boot();
		kSceneManager.ChangeContinueScene(70);
		// A first score is also the best, so both lines read "70 pt". The score is sent to the
		// plug-in along with view 2.
		Host.Frame(0.1f);
		Assert.Equal(new[] { "result_bg", "70 pt", "70 pt" }, Drawn().Take(3));
		Assert.True(Called("kAdvManager_SendScore(currentActivity, 70)") && Called(View(2)));
		Tap(144, 1030);
		Tap(384, 1030);
		Tap(214, 1170);
		Tap(574, 1170);
		Tap(624, 1030);
		// The share calls put the score in front of the shared text.
		Assert.True(Called("kAdvManager_ShowTwitter(currentActivity, 70# http://games.example/adlink/?t=)"));
		Assert.True(Called("kAdvManager_ShowLine(currentActivity, 70# http://games.example/adlink/?t=)"));
		Assert.True(Called(Event(2, 4)) && Called(Event(2, 6)) && Called(View(5)));
		Assert.True(Called("kAdvManager_ShowGamefeat(currentActivity)") && Called("kAdvManager_ShowGameSelection(currentActivity)"));
		// (384, 880) returns to top with event 2/7 and view 0.
		Tap(384, 880);
		Scene<kTopScene>();
		Assert.True(Called(Event(2, 7)) && Called(View(0)));
	}

	[Fact]
	public void BackKeyOpensTheExitDialogOnTopAndLeavesResult()
	{
		Boot();
		// On top, Escape asks the plug-in for the exit dialog; on result, it goes back to top.
		Host.Key(KeyCode.Escape);
		Host.Frame(0.1f);
		Assert.True(Called("kAdvManager_ShowExitPostUp(currentActivity)"));
		kSceneManager.ChangeResultScene(1);
		Host.Key(KeyCode.Escape);
		Host.Frame(0.1f);
		Scene<kTopScene>();
	}

	[Fact]
	public void ButtonsHighlightWhilePressedAndFireOnlyInsideTheEnlargedFrame()
	{
		Boot();
		// Draw index 7 is the play button, drawn with its "(Clone)" image while pressed.
		Touch(TouchPhase.Began, 384, 640);
		Assert.Equal("btn_play(Clone)", Drawn()[7]);
		Touch(TouchPhase.Moved, 384, 400);
		Assert.Equal("btn_play", Drawn()[7]);
		Touch(TouchPhase.Moved, 384, 540);
		Assert.Equal("btn_play(Clone)", Drawn()[7]);
		// Releasing at y 520, 120 above the press, is outside the frame, so the scene stays on
		// top. The sound switch below still fires when released 81 below its press point.
		Touch(TouchPhase.Moved, 384, 520);
		Touch(TouchPhase.Ended, 384, 520);
		Scene<kTopScene>();

		Touch(TouchPhase.Began, 100, 100);
		Assert.Equal("btn_sound_off(Clone)", Drawn()[1]);
		Touch(TouchPhase.Ended, 100, 181);
		Assert.True(kSceneManager.GetSound());
	}

	[Fact]
	public void HeightScreenFlipsTouches()
	{
		kSceneManager manager = Boot();
		// The height is passed as a string. With 1000, a raw touch at y 900 counts as 100 from the
		// top and hits the sound switch at (100, 100).
		manager.setHeightScreen("1000");
		Host.Touch(TouchPhase.Began, 100, 900);
		Host.Frame(0.1f);
		Host.Touch(TouchPhase.Ended, 100, 900);
		Host.Frame(0.1f);
		Assert.True(kSceneManager.GetSound());
	}

	[Fact]
	public void SceneChangesClearTheLevelExceptAroundTheGame()
	{
		Boot();
		GameObject left = new GameObject("left");
		// Going to the manual clears objects left in the level by the next frame. Going from the
		// game to continue keeps them, and result clears them again.
		kSceneManager.ChangeManualScene();
		Host.Frame(0.1f);
		Assert.True(left == null);
		kSceneManager.ChangeGameScene();
		left = new GameObject("left");
		kCommon.addGem(1);
		kSceneManager.ChangeContinueScene(3);
		Host.Frame(0.1f);
		Assert.False(left == null);
		kSceneManager.ChangeResultScene(3);
		Host.Frame(0.1f);
		Assert.True(left == null);
	}

	[Fact]
	public void EveryLayoutBuildsItsControlsWithHandlersAndImages()
	{
		Boot();
		// Each scene type is shown in turn. Every button's method name must exist on its scene,
		// every non-label control needs an image, and every switch needs an off image.
		foreach (kSceneType type in System.Enum.GetValues<kSceneType>())
		{
			kSceneManager.shareInstance().ShowScene(type);
			kScene scene = kSceneManager.GetCurrentScene();
			Assert.All(scene.controls, c => Assert.True(c is kLabelControl || Get<Texture>(c, "_image") != null));
			Assert.All(scene.controls.OfType<kButtonControl>(), b => Assert.True(scene.respondsToSelector(b.methodName)));
			Assert.All(scene.controls.OfType<kSwitchButtonControl>(), b => Assert.NotNull(Get<Texture>(b, "_offImage")));
			Assert.True(!(scene is kGameScene) || Get<Texture>(scene, "_manualTexture") != null);
		}
	}

	[Fact]
	public void LayoutLabelsScaleToTheScreenWithTheirFontColourAndAlignment()
	{
		Screen.width = 384;
		Screen.height = 800;
		Boot();
		kSceneManager.ChangeResultScene(9);
		Host.Frame(0.1f);
		// Draw index 2 on result is the best-score label; index 1 is this score, as the continue
		// test's 25 then 40 shows.
		Drawn best = Host.drawn[2];
		Assert.Equal(new Rect(4.5f, 287.5f, 375, 50), best.rect);
		Assert.Equal(("Fonts/main", 40, new Color(1, 1, 0, 1), TextAnchor.MiddleCenter), (best.style.font.name, best.style.fontSize, best.style.normal.textColor, best.style.alignment));
	}
}

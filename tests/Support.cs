/*
 * Holds the shared test setup and helpers. Before every test, EngineTest resets Host and clears
 * kSceneManager's private static s_Instance through reflection, so Boot creates a new manager.
 * Helpers builds objects and input in layout coordinates and reads Host's records of draws,
 * plug-in calls and played sounds. Game wires a whole GameScene level under an inactive root, then
 * activates it so every script wakes with its references set. Test parallelization is turned off
 * because tests share Host and static fields.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Helpers;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a fresh engine stand-in, with no scene manager left from another test.
public abstract class EngineTest
{
	protected EngineTest()
	{
		Host.Reset();
		// If it is not cleared, shareInstance and GetCurrentScene would keep returning the manager
		// from an earlier test.
		typeof(kSceneManager).GetField("s_Instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
	}
}

public static class Helpers
{
	public static void Set(object target, string field, object value)
	{
		// Set also finds public fields, but Get looks only at non-public ones. Naming a public
		// field in Get gives a null FieldInfo, and GetValue then throws NullReferenceException.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}

	public static T Get<T>(object target, string field)
	{
		return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
	}

	// A new object holding T, under parent.
	public static T Add<T>(GameObject parent = null, string tag = "Untagged") where T : Component
	{
		// The tag picks the branch in the game's trigger and collision checks; tests pass "Stone",
		// "Destroyer" and similar.
		GameObject go = new GameObject(typeof(T).Name) { tag = tag };
		if (parent != null) go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	public static GameObject Point(GameObject parent, float x, float y, float z)
	{
		GameObject go = new GameObject("Point");
		if (parent != null) go.transform.parent = parent.transform;
		// Position is set after parenting and is a world position, so it holds whatever the
		// parent's transform is.
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	// The boot scene as the example builds it: one object with kAdvManager and kSceneManager.
	public static kSceneManager Boot(string trackingId = null)
	{
		GameObject manager = new GameObject("kSceneManager");
		kAdvManager adv = manager.AddComponent<kAdvManager>();
		// The private fields are written before the first frame, so kSceneManager already has its
		// adv manager when it starts. With no ID given, null is written.
		Set(adv, "_kTrackingID", trackingId);
		kSceneManager scenes = manager.AddComponent<kSceneManager>();
		Set(scenes, "_advManager", adv);
		// One 1/30 s frame lets both components start, so the top scene is current and drawn when
		// Boot returns.
		Host.Frame(1f / 30f);
		return scenes;
	}

	// A touch at X,Y from the top-left, as the layouts are written; one frame a phase.
	public static void Touch(TouchPhase phase, float x, float y)
	{
		// Layouts measure y from the top and screen touches from the bottom. On an 800-high
		// screen, y 100 becomes 700.
		Host.Touch(phase, x, Screen.height - y);
		Host.Frame(1f / 30f);
	}

	public static void Tap(float x, float y)
	{
		Touch(TouchPhase.Began, x, y);
		Touch(TouchPhase.Ended, x, y);
	}

	public static T Scene<T>() where T : kScene { return Assert.IsType<T>(kSceneManager.GetCurrentScene()); }

	public static string[] Drawn() { return Host.drawn.Select(d => d.what.Replace("Basecode/image_bs/", "")).ToArray(); }

	/// <summary>
	/// Recorded calls end in "." plus the call text, so matching on that ending ignores whatever
	/// comes before.
	/// </summary>
	public static bool Called(string call) { return Host.calls.Any(c => c.EndsWith("." + call)); }

	public static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	/// <summary>
	/// Clips are compared by reference, so only plays of this exact AudioClip object are counted.
	/// </summary>
	public static int Played(AudioClip clip) { return Host.played.Count(p => p.clip == clip); }
}

// The "GameScene" level as the unwritten scene would hold it: built inactive, wired, then woken.
public sealed class Game
{
	/// <summary>
	/// root is created in its field initializer, before the constructor runs, so everything below
	/// can be parented under it.
	/// </summary>
	public readonly GameObject root = new GameObject("GameScene"), camStick, guider, gameOver, burst, spawner, stone;
	public readonly StickerMan man;
	public readonly Camera camera;
	public readonly BackgroundMoving background, mountain, meter;
	public readonly ScoreCounter counter;
	public readonly AudioClip hit = Clip("hit"), fall = Clip("fall"), flick = Clip("flick"), coin = Clip("coin");
	/// <summary>
	/// Side i gives the man's position. The camera stick sits at three times it, and rotations step
	/// 90 degrees per side, so side 3 (5, 0, 0) faces 270.
	/// </summary>
	public static readonly Vector3[] sides = { new Vector3(0, 0, -5), new Vector3(-5, 0, 0), new Vector3(0, 0, 5), new Vector3(5, 0, 0) };

	public Game()
	{
		// With the root inactive, no Awake runs while the fields below are being wired. Activating
		// it at the end wakes every script at once.
		root.SetActive(false);
		iTweenPath path = Add<iTweenPath>(root);
		path.pathName = "CameraPath";
		path.nodes.AddRange(new[] { new Vector3(0, 60, -30), new Vector3(0, 55, -20), new Vector3(0, 51, -16) });
		camStick = Point(root, 0, 50, -10);
		camera = Add<Camera>(camStick, "MainCamera");
		camera.gameObject.AddComponent<FollowCamera>();
		stone = Add<Stone>(root, "Stone").gameObject;
		stone.AddComponent<Rigidbody>();
		stone.AddComponent<AudioSource>();
		GameContainer container = Add<GameContainer>(root);
		container.g_stone = stone;
		container.gameObject.AddComponent<GameSound>().coin = coin;
		container.gameObject.AddComponent<AudioSource>();
		background = Add<BackgroundMoving>(root);
		mountain = Add<BackgroundMoving>(root);
		meter = Add<BackgroundMoving>(root);
		counter = Add<ScoreCounter>(root);
		counter.pointMetter = meter.transform;
		counter.score_Lbl = counter.gameObject.AddComponent<UILabel>();
		counter.coin_Lbl = counter.gameObject.AddComponent<UILabel>();
		counter.gem_Lbl = counter.gameObject.AddComponent<UILabel>();
		GameSpawner gameSpawner = Add<GameSpawner>(root);
		spawner = gameSpawner.gameObject;
		// The spawner stays inactive even after the root wakes, until the run starts.
		spawner.SetActive(false);
		gameSpawner.stoneSpawner = spawner.AddComponent<StoneSpawner>();
		gameSpawner.stoneSpawner.spawnPoint = new[] { Point(root, 0, 20, -5), Point(root, 5, 20, 0) };
		GameMenu menu = Add<GameMenu>(root);
		guider = Point(root, 0, 0, 0);
		gameOver = Point(root, 0, 0, 0);
		// The guider and game-over objects start hidden; GameMenu holds them for showing later.
		guider.SetActive(false);
		gameOver.SetActive(false);
		menu.guider = guider;
		menu.gameOver = gameOver;

		man = Add<StickerMan>(root, "Player");
		container.g_sticker = man;
		man.gameObject.AddComponent<Rigidbody>();
		man.gameObject.AddComponent<AudioSource>();
		man.anim = man.gameObject.AddComponent<Animator>();
		man.gesture = man.gameObject.AddComponent<FingerGestures>();
		man.gameSpawner = spawner;
		man.rock = mountain.gameObject;
		man.backGround = background;
		man.mountain = mountain;
		man.scoreObj = meter;
		man.camStick = camStick;
		man.camFollow = camera.GetComponent<FollowCamera>();
		man.camShake = camera.gameObject.AddComponent<CameraShake>();
		man.stickerPos = sides;
		man.stickerRot = new[] { new Vector3(0, 0, 0), new Vector3(0, 90, 0), new Vector3(0, 180, 0), new Vector3(0, 270, 0) };
		man.camPos = sides.Select(p => p * 3f).ToArray();
		man.camRot = man.stickerRot;
		man.sticker = man.gameObject;
		man.gameMenu = menu;
		man.hit = hit;
		man.fall = fall;
		man.flick = flick;
		// The burst is a child of the man, so it moves with him between sides.
		burst = Point(man.gameObject, 0, 0, 0);
		burst.SetActive(false);
		man.burstEffect = burst;
		root.SetActive(true);
	}

	/// <summary>
	/// The run counts as moving only while all three BackgroundMovings scroll.
	/// </summary>
	public bool Moving { get { return background.starMoving && mountain.starMoving && meter.starMoving; } }

	public void Hit()
	{
		// A stone-tagged collider sent as a collision is the hit the man reacts to.
		man.gameObject.SendMessage("OnCollisionEnter", new Collision(Add<Collider>(null, "Stone")));
	}

	public void Swipe(float dx)
	{
		// Touch runs one frame per phase, so a swipe takes two frames. The sign of dx sets the
		// direction: 200 is a full swipe and 20 is too short.
		Touch(TouchPhase.Began, 400, 400);
		Touch(TouchPhase.Ended, 400 + dx, 400);
	}
}

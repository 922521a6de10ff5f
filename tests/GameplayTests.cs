/*
 * Runs the climbing game's scripts inside the Game rig from Support and advances the Host clock,
 * then checks what they did after a set stretch of simulated time. Timings are usually checked on
 * both sides of a limit: a Host.Run just short of it, an assertion, then a short Run past it. The
 * tests read and write shared statics such as ScoreCounter.score, the GameContainer fields and
 * iTweenPath.paths directly. They expect these at their starting values, so they depend on the
 * per-test reset in EngineTest and on tests running one at a time.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Helpers;

// The climbing game's scripts, on objects wired as the GameScene level would hold them.
public class GameplayTests : EngineTest
{
	/// <summary>
	/// Instantiate names its copies with a "(Clone)" suffix, so this picks out the objects the
	/// scripts spawned from templates, not the ones a test built by hand.
	/// </summary>
	static GameObject[] Clones()
	{
		return ((GameObject[])Object.FindObjectsOfType(typeof(GameObject))).Where(o => o.name.EndsWith("(Clone)")).ToArray();
	}

	[Fact]
	public void IntroFliesTheCameraPathThenStartsTheRun()
	{
		Game game = new Game();
		// At 6.9 s the intro is just short of its end: the camera already rests on the last
		// CameraPath node, the named path table is expected to be empty, and nothing has started
		// yet.
		Host.Run(6.9f);
		Assert.Equal(new Vector3(0, 51, -16), game.camera.transform.position);
		Assert.Empty(iTweenPath.paths);
		Assert.False(game.spawner.activeSelf || game.guider.activeSelf || game.Moving);
		// Another 0.2 s crosses the start time: the spawner and guider wake, all three backgrounds
		// scroll and the man gets exactly one "climb" trigger.
		Host.Run(0.2f);
		Assert.True(game.spawner.activeSelf && game.guider.activeSelf && game.Moving);
		Assert.Equal(new[] { "climb" }, game.man.anim.triggers);
		// Four seconds on, the guider object is destroyed (Unity's == null is true for destroyed
		// objects) and the camera has turned to (-5, 180, 0).
		Host.Run(4f);
		Assert.True(game.guider == null);
		Assert.Equal(new Vector3(-5, 180, 0), game.camera.transform.localEulerAngles);
	}

	[Fact]
	public void SwipesTurnTheManRoundTheFourSidesBothWays()
	{
		Game game = new Game();
		// This swipe comes during the intro, so it must play no flick sound.
		game.Swipe(-200);
		Host.Run(7f);
		Assert.Equal(0, Played(game.flick));
		// Swipe(-200) is a left swipe. From side 0 the man goes to side 3, which is (5, 0, 0). The
		// camera stick goes to three times that, the man faces 270 degrees, and one flick sound
		// plays.
		game.Swipe(-200);
		Host.Run(0.3f);
		Assert.Equal(Game.sides[3], game.man.transform.position);
		Assert.Equal(Game.sides[3] * 3f, game.camStick.transform.position);
		Assert.Equal(new Vector3(0, 270, 0), game.man.transform.localEulerAngles);
		Assert.Equal("JumpLeft", game.man.anim.triggers.Last());
		Assert.Equal(1, Played(game.flick));
		// A right swipe steps from side 3 back to side 0, so the side index wraps round in both
		// directions over the four sides.
		game.Swipe(200);
		Host.Run(0.3f);
		Assert.Equal(Game.sides[0], game.man.transform.position);
		game.Swipe(200);
		// A 20-pixel move is too short to be a swipe: only the preceding 200 counts, taking the
		// man from side 0 to side 1.
		game.Swipe(20);
		Host.Run(0.3f);
		Assert.Equal(Game.sides[1], game.man.transform.position);
	}

	[Fact]
	public void SpawnerTakesPooledStonesThatReturnAfterTenSeconds()
	{
		GameContainer container = Add<GameContainer>();
		// g_stone is the template. On its first frame the container fills a pool of 20 inactive
		// copies and leaves the template itself active.
		container.g_stone = Add<Stone>(null, "Stone").gameObject;
		// The template is given a downward velocity so the test can check that pooled stones come
		// out with zero velocity.
		container.g_stone.AddComponent<Rigidbody>().velocity = new Vector3(0, -9, 0);
		StoneSpawner spawner = Add<StoneSpawner>();
		spawner.spawnPoint = new[] { Point(null, 0, 20, 0), Point(null, 5, 20, 0), Point(null, 9, 9, 9) };
		Host.Frame(0.1f);
		Assert.Equal(20, GameContainer.stoneBundle.Count);
		Assert.All(GameContainer.stoneBundle, s => Assert.False(s.gameObject.activeSelf));
		Assert.True(container.g_stone.activeSelf);
		// After two seconds exactly one stone is out of the pool. Disabling the spawner stops more
		// from coming, so that one stone can be followed.
		Host.Run(2f);
		spawner.enabled = false;
		Stone stone = Assert.Single((Stone[])Object.FindObjectsOfType(typeof(Stone)), s => s.isActive);
		Assert.Equal(19, GameContainer.stoneBundle.Count);
		Assert.Contains(stone.transform.position, spawner.spawnPoint.Select(p => p.transform.position));
		Assert.InRange(stone.transform.localScale.x, 0.1f, 0.2f);
		Assert.Equal(Vector3.zero, stone.rigidbody.velocity);
		// Ten seconds later the stone has deactivated itself and is back in the pool of 20.
		Host.Run(10f);
		Assert.False(stone.gameObject.activeSelf);
		Assert.Equal(20, GameContainer.stoneBundle.Count);
		// With only two points, accuracy 99 and no delay, a stone is expected on point 1 within a
		// second. The next test shows that accuracy 0 puts every stone on point 0.
		spawner.spawnPoint = spawner.spawnPoint.Take(2).ToArray();
		spawner.accuracy = 99;
		spawner.spawnDelay = 0f;
		spawner.enabled = true;
		Host.Run(1f);
		Assert.Contains((Stone[])Object.FindObjectsOfType(typeof(Stone)), s => s.transform.position.Equals(new Vector3(5, 20, 0)));
	}

	[Fact]
	public void SpawnerFallsBackToPointZeroAndStopsWhenThePoolIsEmpty()
	{
		GameObject stone = Add<Stone>().gameObject;
		stone.AddComponent<Rigidbody>();
		Add<GameContainer>().g_stone = stone;
		StoneSpawner spawner = Add<StoneSpawner>();
		spawner.spawnPoint = new[] { Point(null, 0, 20, 0), Point(null, 5, 20, 0), Point(null, 9, 9, 9) };
		spawner.accuracy = 0;
		spawner.spawnDelay = 0.05f;
		// Two seconds at a 0.05 s delay is 40 spawn attempts, more than the 20 pooled stones. So
		// the pool runs dry, the next take returns null and "Empty Bundle" is logged.
		Host.Run(2f);
		Stone[] stones = ((Stone[])Object.FindObjectsOfType(typeof(Stone))).Where(s => s.isActive).ToArray();
		Assert.Equal(20, stones.Length);
		Assert.All(stones, s => Assert.Equal(new Vector3(0, 20, 0), s.transform.position));
		Assert.Null(GameContainer.GetStoneFromBundle());
		Assert.Contains("Empty Bundle", Host.logs);
	}

	// A GameSpawner whose stone spawner only holds the settings.
	static StoneSpawner Spawner()
	{
		GameSpawner spawner = Add<GameSpawner>();
		spawner.stoneSpawner = Add<StoneSpawner>();
		// An inactive object runs no updates, so the stone spawner spawns nothing and only the
		// GameSpawner's three-second difficulty checks change its settings.
		spawner.stoneSpawner.gameObject.SetActive(false);
		return spawner.stoneSpawner;
	}

	[Fact]
	public void DifficultyRisesWithTheScoreEveryThreeSeconds()
	{
		StoneSpawner stones = Spawner();
		// Score 120 falls in the first tier, which gives speed -0.9, delay 1 s, accuracy 2 and
		// gravity -20. 350 gives -1.3, 0.5 s, 1, -25 and 3 stone rocks, and 550 gives -2, 0.2 s,
		// 0, -30 and 5 rocks.
		ScoreCounter.score = 120;
		// At 2.9 s the first check has not run, so rockSpeed still holds its starting -0.7. The
		// next 0.2 s crosses the three-second mark.
		Host.Run(2.9f);
		Assert.Equal(-0.7f, GameContainer.rockSpeed);
		Host.Run(0.2f);
		Assert.Equal((-0.9f, 1f, 2, -20f), (GameContainer.rockSpeed, stones.spawnDelay, stones.accuracy, Physics2D.gravity.y));
		ScoreCounter.score = 350;
		Host.Run(3f);
		Assert.Equal((-1.3f, 0.5f, 1, -25f, 3), (GameContainer.rockSpeed, stones.spawnDelay, stones.accuracy, Physics2D.gravity.y, GameContainer.stoneRockCount));
		ScoreCounter.score = 550;
		Host.Run(3f);
		Assert.Equal((-2f, 0.2f, 0, -30f, 5), (GameContainer.rockSpeed, stones.spawnDelay, stones.accuracy, Physics2D.gravity.y, GameContainer.stoneRockCount));
	}

	[Fact]
	public void EachTierAppliesOnceAndNeverLowers()
	{
		StoneSpawner stones = Spawner();
		ScoreCounter.score = 260;
		Host.Run(3.1f);
		// Score 260 lands in the same tier as 350 above (speed -1.3). Overwriting spawnDelay
		// afterwards shows whether a later check at the same score applies the tier again; it must
		// not.
		stones.spawnDelay = 7f;
		Host.Run(3f);
		// Dropping the score back to 120 must not bring back the lower tier's settings.
		ScoreCounter.score = 120;
		Host.Run(3f);
		Assert.Equal((-1.3f, 7f), (GameContainer.rockSpeed, stones.spawnDelay));
		// The test expects a score of 700 to leave both the -1.3 speed and the hand-set rock count
		// of 1 as they are.
		ScoreCounter.score = 700;
		GameContainer.stoneRockCount = 1;
		Host.Run(3f);
		Assert.Equal((-1.3f, 1), (GameContainer.rockSpeed, GameContainer.stoneRockCount));
	}

	[Fact]
	public void ScoreShowsMetresCoinsAndGems()
	{
		// The gem is stored through kCommon before the level exists, so the counter's first frame
		// shows the saved 4.
		kCommon.addGem(4);
		Game game = new Game();
		// A meter at height -523 is expected to read as "104" on the score label.
		game.meter.transform.position = new Vector3(0, -523, 0);
		Host.Frame(0.1f);
		Assert.Equal(("104", "0", "4"), (game.counter.score_Lbl.text, game.counter.coin_Lbl.text, game.counter.gem_Lbl.text));
		// GetCoin and GetGem are static. The labels update on the next frame, and the gem is also
		// added to kCommon's saved count (4 + 1 = 5).
		ScoreCounter.GetCoin();
		ScoreCounter.GetGem();
		Host.Frame(0.1f);
		Assert.Equal(("1", "5", 5), (game.counter.coin_Lbl.text, game.counter.gem_Lbl.text, kCommon.getGem()));
	}

	[Fact]
	public void PickupsAreCountedWithOneSoundAFrame()
	{
		Game game = new Game();
		Host.Frame(0.1f);
		// The collider goes on the man's object, which the Game rig tags "Player".
		Collider player = game.man.gameObject.AddComponent<Collider>();
		Item[] items = { Add<Item>(), Add<Item>(), Add<Item>(), Add<Item>() };
		// The other items keep their default type and count as coins; itemType 0 counts as a gem,
		// giving coin label 2 and gem label 1.
		items[2].itemType = 0;
		foreach (Item item in items.Take(3)) item.gameObject.SendMessage("OnTriggerEnter", player);
		// A stone entering an item's trigger must leave the item in place.
		items[3].gameObject.SendMessage("OnTriggerEnter", Add<Collider>(null, "Stone"));
		Host.Frame(0.1f);
		Assert.Equal(new[] { true, true, true, false }, items.Select(i => i == null));
		// Three pickups in the same frame play the coin sound only once.
		Assert.Equal(1, Played(game.coin));
		Assert.Equal(("2", "1", 1), (game.counter.coin_Lbl.text, game.counter.gem_Lbl.text, kCommon.getGem()));
	}

	[Fact]
	public void EveryFiftiethPickupFrameGivesFourSecondsOfImmortality()
	{
		Game game = new Game();
		Host.Frame(0.1f);
		// That is 98 coins but only 49 pickup frames, so no burst yet. A single coin on the 50th
		// frame starts it, so frames are counted, not coins.
		for (int i = 0; i < 49; i++)
		{
			ScoreCounter.GetCoin();
			ScoreCounter.GetCoin();
			Host.Frame(0.01f);
		}
		Assert.False(game.burst.activeSelf);
		ScoreCounter.GetCoin();
		Host.Frame(0.01f);
		Assert.True(game.burst.activeSelf);
		Host.Run(4.1f);
		Assert.False(game.burst.activeSelf);
	}

	[Fact]
	public void AStoneHitEndsTheRunAndAsksForContinueAfterTwoSeconds()
	{
		// Boot brings up kSceneManager so the game-over scene changes can be checked.
		Boot();
		Game game = new Game();
		Host.Run(7.5f);
		// The five coins from the run are expected to be added to the score that is saved.
		ScoreCounter.coin = 5;
		game.Hit();
		Assert.False(game.Moving || game.spawner.activeSelf);
		Assert.True(game.gameOver.activeSelf);
		Assert.Equal("Death", game.man.anim.triggers.Last());
		Assert.Equal((1, 1), (Played(game.hit), Played(game.fall)));
		// No gem is saved, so after the two-second wait the game goes to the result scene, not to
		// continue. At 1.9 s it is still on top.
		Host.Run(1.9f);
		Scene<kTopScene>();
		Host.Run(0.2f);
		Scene<kResultScene>();
		Assert.Equal(ScoreCounter.score + 5, kCommon.getScore());
		Assert.True(ScoreCounter.score > 0);
	}

	[Fact]
	public void AnImmortalManIgnoresHitsAndDeath()
	{
		Game game = new Game();
		Host.Run(7.5f);
		// Immortality lasts four seconds, like the burst: the hit and Death are ignored until
		// then, and a Death 4.1 s later stops the run.
		game.man.EnableImmortal();
		game.Hit();
		game.man.Death();
		Assert.True(game.Moving);
		Host.Run(4.1f);
		game.man.Death();
		Assert.False(game.Moving);
		Assert.Equal(1, Played(game.hit));
	}

	[Fact]
	public void ContinuePutsTheManBackOnHisSideAndRestartsTheRun()
	{
		Boot();
		Game game = new Game();
		Host.Run(7.5f);
		// A right swipe leaves the man on side 1 before the hit, and ContinueGame must restore
		// that side.
		game.Swipe(200);
		Host.Run(0.3f);
		game.Hit();
		// Zeroing both positions shows that ContinueGame places the man and camera stick from the
		// side index, not from where the objects happen to be.
		game.man.transform.position = game.camStick.transform.position = Vector3.zero;
		kCommon.addGem(3);
		game.man.ContinueGame();
		Assert.Equal((Game.sides[1], Game.sides[1] * 3f), (game.man.transform.position, game.camStick.transform.position));
		Host.Frame(0.1f);
		Assert.Equal("3", game.counter.gem_Lbl.text);
		Assert.True(game.Moving && game.spawner.activeSelf && game.burst.activeSelf);
		Assert.False(game.gameOver.activeSelf);
		// The first three triggers come from the start, the swipe and the death; the continue adds
		// "Reset" and then "climb".
		Assert.Equal(new[] { "Reset", "climb" }, game.man.anim.triggers.Skip(3));
		// The continue also grants the four-second burst, which is off again after four seconds.
		Host.Run(4f);
		Assert.False(game.burst.activeSelf);
	}

	[Fact]
	public void RockSpawnerBuildsTheNextRockOnceAndTheTowerMovesDown()
	{
		GameObject rock = new GameObject("Rock");
		rock.AddComponent<BackgroundMoving>();
		rock.AddComponent<Rock>().rockSpawnPoint = Point(rock, 0, 0, 0);
		// The mesh is 12 deep in z, and the copy's spawn point is expected at local z 12, on top
		// of the new rock.
		rock.AddComponent<MeshFilter>().mesh.bounds = new Bounds { size = new Vector3(4, 4, 12) };
		GameContainer.rockObj = rock;
		// In one 0.1 s frame at speed -0.5 the copy moves from 30 to 29.5. At time scale 0.5 the
		// next frame's step halves to 0.25.
		GameContainer.rockSpeed = -0.5f;
		RockSpawner spawner = Add<RockSpawner>();
		spawner.transform.position = new Vector3(0, 30, 0);
		spawner.rockHolder = Point(null, 0, 0, 0);
		Collider point = Add<Collider>(null, "StoneSpawnPoint");
		spawner.gameObject.SendMessage("OnTriggerEnter", point);
		// A second trigger from the same point must build nothing more: Single below expects
		// exactly one clone.
		spawner.gameObject.SendMessage("OnTriggerEnter", point);
		GameObject copy = Assert.Single(Clones());
		Assert.Same(copy, GameContainer.rock);
		Assert.Same(copy.GetComponent<BackgroundMoving>(), GameContainer.rockMoving);
		Host.Frame(0.1f);
		Transform top = copy.GetComponent<Rock>().rockSpawnPoint.transform;
		Assert.Equal((copy.transform, new Vector3(0, 0, 12)), (top.parent, top.localPosition));
		Assert.Equal(new Vector3(0, 29.5f, 0), copy.transform.position);
		Time.timeScale = 0.5f;
		Host.Frame(0.1f);
		Assert.Equal(new Vector3(0, 29.25f, 0), copy.transform.position);
		// A Destroyer trigger removes the rock holder by the next frame.
		spawner.gameObject.SendMessage("OnTriggerEnter", Add<Collider>(null, "Destroyer"));
		Host.Frame(0.1f);
		Assert.True(spawner.rockHolder == null);
	}

	[Fact]
	public void SectionsDestroyWhatPassesButStonesAndSpawnPoints()
	{
		DestroySection section = Add<DestroySection>();
		// Stone and RockSpawnPoint colliders survive the section, while the Coin one is destroyed.
		Collider[] passing = { Add<Collider>(null, "Stone"), Add<Collider>(null, "RockSpawnPoint"), Add<Collider>(null, "Coin") };
		foreach (Collider c in passing) section.gameObject.SendMessage("OnTriggerEnter", c);
		BackgroundDestroy background = Add<BackgroundDestroy>();
		background.destroyObj = Point(null, 0, 0, 0);
		// BackgroundDestroy removes its destroyObj even when the entering collider is a stone.
		background.gameObject.SendMessage("OnTriggerEnter", passing[0]);
		Host.Frame(0.1f);
		Assert.Equal(new[] { false, false, true }, passing.Select(c => c.gameObject == null));
		Assert.True(background.destroyObj == null);
	}

	[Fact]
	public void ItemsSpawnOnTheRockFloorsParentedToTheirPlaces()
	{
		GameContainer.coin = new GameObject("Coin");
		GameContainer.diamond = new GameObject("Diamond");
		TotalItemPos total = Add<TotalItemPos>();
		total.floorItemList = new List<FloorItemPos>();
		// Three floors, each with two lines of four places; a place on floor f sits at (i, f, 0),
		// and both lines of a floor share these positions.
		for (int f = 0; f < 3; f++)
		{
			FloorItemPos floor = Add<FloorItemPos>(total.gameObject);
			floor.lineItemList = new List<LineItemPos> { Add<LineItemPos>(floor.gameObject), Add<LineItemPos>(floor.gameObject) };
			foreach (LineItemPos line in floor.lineItemList)
			{
				line.itemPosList = Enumerable.Range(0, 4).Select(i => Point(line.gameObject, i, f, 0).transform).ToList();
			}
			total.floorItemList.Add(floor);
		}
		Host.Frame(0.1f);
		GameObject[] items = Clones();
		// Placement is random: the first frame yields either a lone diamond or whole lines of four
		// coins. Each clone sits exactly on its place.
		Assert.True(items.Length == 1 ? items[0].name == "Diamond(Clone)" : items.Length % 4 == 0 && items.All(i => i.name == "Coin(Clone)"));
		Assert.All(items, i => Assert.Equal(i.transform.parent.position, i.transform.position));
		// On floor 0 the diamond is expected on place 3 of a line, which is x = 3.
		total.floorItemList[0].SpawnItemAtLine(2, GameContainer.coin);
		total.floorItemList[0].SpawnDiamond(GameContainer.diamond);
		GameObject diamond = Clones().Except(items).Single();
		Assert.Equal(new Vector3(3, 0, 0), diamond.transform.parent.position);
		for (int i = 0; i < 20; i++)
		{
			total.floorItemList[1].SpawnItemRandomLine(GameContainer.coin);
			total.floorItemList[1].SpawnDiamond(GameContainer.diamond);
		}
		Transform lastLine = total.floorItemList[1].lineItemList[1].transform;
		Assert.Equal(2, Clones().Where(c => c.transform.parent.parent == lastLine).Select(c => c.name).Distinct().Count());
	}

	[Fact]
	public void StoneRocksSpawnAtDistinctPlaces()
	{
		GameContainer.stoneRock = new GameObject("StoneRock");
		GameContainer.stoneRockCount = 3;
		StoneRockSpawner spawner = Add<StoneRockSpawner>();
		spawner.spawnPos = Enumerable.Range(0, 4).Select(i => Point(null, i, 0, 0)).ToList();
		// Three rocks from four places must take three different x values, each scaled between
		// 0.08 and 0.1.
		Host.Frame(0.1f);
		Transform[] rocks = Enumerable.Range(0, spawner.transform.childCount).Select(spawner.transform.GetChild).ToArray();
		Assert.Equal(3, rocks.Select(r => r.position.x).Distinct().Count());
		Assert.All(rocks, r => Assert.InRange(r.localScale.x, 0.08f, 0.1f));
	}

	[Fact]
	public void ShakeMovesTheCameraBrieflyThenPutsItBack()
	{
		CameraShake shake = Add<CameraShake>();
		shake.transform.position = new Vector3(1, 2, 3);
		// The shake must move the camera within one frame and put it back at (1, 2, 3) within 0.6
		// s.
		shake.Shake();
		Host.Frame(0.1f);
		Assert.NotEqual(new Vector3(1, 2, 3), shake.transform.position);
		Host.Run(0.5f);
		Assert.Equal(new Vector3(1, 2, 3), shake.transform.position);
	}

	[Fact]
	public void AWholeRunThroughTheSceneManager()
	{
		Boot();
		Game game = null;
		// The level loader builds the Game rig when the Play tap asks for the level.
		Host.levelLoader = name => game = new Game();
		// One saved gem lets the game over lead to the continue scene instead of result.
		kCommon.addGem(1);
		Tap(384, 640);
		Host.Run(7.5f);
		game.Swipe(-200);
		Host.Run(0.3f);
		game.Hit();
		Host.Run(2.1f);
		Scene<kContinueScene>();
		// The continue button spends the gem and puts the man back on side 3, where the left swipe
		// had left him.
		Tap(384, 780);
		Host.Run(1f);
		Assert.Equal(0, kCommon.getGem());
		Assert.True(game.Moving);
		Assert.Equal(Game.sides[3], game.man.transform.position);
		int score = ScoreCounter.score;
		// The score keeps rising once the run restarts, and no logged line may start with
		// "Exception".
		Host.Run(1f);
		Assert.True(ScoreCounter.score > score);
		Assert.DoesNotContain(Host.logs, l => l.StartsWith("Exception"));
	}
}

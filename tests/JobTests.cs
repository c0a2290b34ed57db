using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in's state is shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scenes on the engine stand-in, as the game runs.
public class JobTests {

	// The menu with one frame played, as before a player can start the game.
	static void Menu() {
		Scenes.Play();
		Engine.Step(0.02f);
	}

	// Then the game, with one frame played.
	static _GameMaster Game() {
		Menu();
		SceneManager.LoadScene(1);
		Engine.Step(0.02f);
		return _GameMaster.gameMaster;
	}

	/// <summary>
	/// Only active flowers are found, in creation order, so Flower 1 to 3 come before any later
	/// copy.
	/// </summary>
	static flowerLIVES[] Flowers() {
		return Object.FindObjectsOfType(typeof(flowerLIVES)).Cast<flowerLIVES>().ToArray();
	}

	/// <summary>
	/// Order: falling, body kinematic, collider enabled, shake flag.
	/// </summary>
	static (bool, bool, bool, bool) State(flowerLIVES flower) {
		return (flower.falling, flower.GetComponent<Rigidbody2D>().isKinematic, flower.GetComponent<BoxCollider2D>().enabled, flower.GetComponent<Animator>().GetBool("shake"));
	}

	[Fact]
	public void OneAdHolderShowsTheBannerOnTheMenuOnly() {
		Menu();
		Ads ads = (Ads)Object.FindObjectsOfType(typeof(Ads)).Single();
		BannerView banner = ads.bannerView;
		Assert.Equal((ads.adUnitId, AdSize.SmartBanner, AdPosition.Top, true, true), (banner.adUnitId, banner.size, banner.position, banner.loaded, banner.shown));
		// No step follows: the banner is expected hidden by the load's OnLevelWasLoaded alone.
		SceneManager.LoadScene(1);
		Assert.False(banner.shown);
		SceneManager.LoadScene(0);
		// Reloading the menu builds a second Ads object; the step runs its Start and ends a frame,
		// after which only the first is expected to remain.
		Engine.Step(0.02f);
		Assert.True(banner.shown);
		Assert.Same(ads, Object.FindObjectsOfType(typeof(Ads)).Single());
		Assert.Same(banner, ads.bannerView);
		// Index 2 is past the build settings, so the message is sent directly; it is expected to
		// hide the banner too.
		ads.gameObject.SendMessage("OnLevelWasLoaded", 2);
		Assert.False(banner.shown);
	}

	[Fact]
	public void CameraFitsTheScreenAspect() {
		// Screen keeps its size across Engine.Play, so the last case restores the default 1920 by
		// 1080 for later tests.
		var cases = new[] {
			(1000, 1000, 6.75f, new Vector3(0.25f, 1.58f, -10f)),
			(1280, 1024, 5.35f, new Vector3(0.25f, 0.35f, -10f)),
			(1024, 768, 5f, new Vector3(0f, 0f, -10f)),
			(1920, 1080, 5.4f, new Vector3(0f, 0f, -10f)) };
		foreach ((int width, int height, float size, Vector3 position) in cases) {
			Screen.SetResolution(width, height, true);
			Game();
			Assert.Equal((size, position), (Camera.main.orthographicSize, Camera.main.transform.position));
		}
	}

	[Fact]
	public void PoolsHandOutFreeCopiesAndGrowOnlyWhenAllowed() {
		Game();
		ObjectPoolerScript pool = ObjectPoolerScript.current;
		var pools = new (Func<GameObject> get, List<GameObject> pooled, GameObject prefab, int amount)[] {
			(pool.GetPoofCloud, pool.pooledPoofClouds, pool.poofClouds, 5),
			(pool.GetPointPopUp, pool.pooledPointPopUps, pool.pointPopUp, 3),
			(pool.GetGreenApple, pool.pooledGreenApples, pool.greenApple, 4),
			(pool.GetYellowApple, pool.pooledYellowApples, pool.yellowApple, 4),
			(pool.GetRedApple, pool.pooledRedApples, pool.redApple, 4),
			(pool.GetBlackApple, pool.pooledBlackApples, pool.blackApple, 4),
			(pool.GetFlower, pool.pooledFlowers, pool.flower, 3),
			(pool.GetPresent, pool.pooledPresents, pool.present, 1) };
		foreach (var p in pools) {
			// Copies keep the prefab's name through Instantiate, which this count relies on.
			Assert.Equal(p.amount, p.pooled.Count(o => o.name == p.prefab.name && !o.activeInHierarchy));
			GameObject first = p.get();
			Assert.Same(p.pooled[0], first);
			Assert.False(first.activeInHierarchy);
			// With every copy active, the next get must instantiate a new one and grow the list by
			// one.
			p.pooled.ForEach(o => o.SetActive(true));
			GameObject grown = p.get();
			Assert.Equal((p.prefab.name, p.amount + 1), (grown.name, p.pooled.Count));
		}
		pool.willGrow = false;
		// All presents are active now, so with growth off no copy is left to hand out.
		Assert.Null(pool.GetPresent());
	}

	[Fact]
	public void RoundStartsAfreshAndItsClockRunsOnScaledTime() {
		Menu();
		(_GameMaster.score, _GameMaster.numberOfFlowers, _GameMaster.consecutiveApples, _GameMaster.gameTime, Time.timeScale) = (50, 2, 3, 9f, 0f);
		SceneManager.LoadScene(1);
		_GameMaster master = _GameMaster.gameMaster;
		Assert.Equal((1f, 0f, 0, 10, 0, true), (Time.timeScale, _GameMaster.gameTime, _GameMaster.score, _GameMaster.numberOfFlowers, _GameMaster.consecutiveApples, master.musicPlayer.isPlaying));
		Engine.Step(0.5f);
		Assert.Same(GameObject.FindGameObjectWithTag("scoreDisplay").GetComponent<Text>(), master.scoreDisplay);
		Time.timeScale = 0.5f;
		// Delta is 2 × 0.5 = 1, so gameTime goes from 0.5 after the first step to 1.5.
		Engine.Step(2f);
		Assert.Equal(1.5f, _GameMaster.gameTime);
		// The release frame is expected to add no game time and to leave the game scene.
		Engine.Step(1f, KeyCode.Escape);
		Assert.Equal(1.5f, _GameMaster.gameTime);
		Assert.Empty(Object.FindObjectsOfType(typeof(_GameMaster)));
		// Set after Engine.Play cleared the prefs, so only this reload sees it.
		PlayerPrefs.SetInt("musicOFF", 1);
		SceneManager.LoadScene(1);
		Assert.False(_GameMaster.gameMaster.musicPlayer.isPlaying);
	}

	[Fact]
	public void ScoreIsShown() {
		_GameMaster master = Game();
		_GameMaster.score = 120;
		master.changeScore();
		Assert.Equal("120", GameObject.FindGameObjectWithTag("scoreDisplay").GetComponent<Text>().text);
	}

	[Fact]
	public void RoundEndsUnderThreeFlowers() {
		_GameMaster master = Game();
		// Three flowers is the boundary: the round continues at three and ends at two.
		_GameMaster.numberOfFlowers = 3;
		master.checkEndGame();
		Assert.False(master.gameOver || master.endGameMENU.activeInHierarchy);
		_GameMaster.numberOfFlowers = 2;
		master.checkEndGame();
		Assert.True(master.gameOver && master.endGameMENU.activeInHierarchy);
	}

	[Fact]
	public void EndLevelSavesOnlyAHigherScoreAndGoesBackToTheMenu() {
		Menu();
		// Menu cleared PlayerPrefs, so the best starts at 0; the lower second score must leave
		// 100.
		foreach ((int score, int best) in new[] { (100, 100), (90, 100) }) {
			SceneManager.LoadScene(1);
			_GameMaster.score = score;
			_GameMaster.gameMaster.endLevel();
			Assert.Equal(best, PlayerPrefs.GetInt("highscore"));
			Assert.Empty(Object.FindObjectsOfType(typeof(_GameMaster)));
		}
	}

	[Fact]
	public void LostFlowerSoundPlaysItsClipOnce() {
		_GameMaster master = Game();
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		master.loseFlowerSound();
		Console.SetOut(console);
		Assert.Equal("Sound plays lost flower once", output.ToString().Trim());
	}

	[Fact]
	public void FlowerShakesAtTheEndOfItsHangThenFalls() {
		Menu();
		SceneManager.LoadScene(1);
		flowerLIVES flower = Flowers()[0];
		// These ranges are expected right after the load, before any Start has run.
		Assert.InRange(flower.hangTime, 1f, 7f);
		Assert.InRange(flower.shakeTime, 1f, 3f);
		(flower.hangTime, flower.shakeTime) = (5f, 2f);
		// Cumulative 2.5 s: still hanging. At 3.1 s, past hangTime minus shakeTime (3), it shakes;
		// at 5.1 s, past hangTime, it has fallen with the shake cleared.
		Engine.Step(2.5f);
		Assert.Equal((false, true, true, false), State(flower));
		Engine.Step(0.6f);
		Assert.Equal((false, true, true, true), State(flower));
		Engine.Step(2f);
		Assert.Equal((true, false, false, false), State(flower));
		Assert.Equal(0f, flower.fallTimer);
	}

	[Fact]
	public void FlowerFallsWhenTappedOrHitByAnApple() {
		Game();
		flowerLIVES[] flowers = Flowers();
		Engine.Tap(flowers[0].gameObject);
		Assert.Equal((true, false, false, false), State(flowers[0]));
		// A present is not an apple, so this hit must not start a fall.
		GameObject present = ObjectPoolerScript.current.GetPresent();
		present.SetActive(true);
		Engine.Hit(flowers[1].gameObject, present);
		Assert.False(flowers[1].falling);
		GameObject apple = ObjectPoolerScript.current.GetRedApple();
		apple.SetActive(true);
		Engine.Hit(flowers[1].gameObject, apple);
		// Unlike a tap, a hit is expected to leave the collider enabled.
		Assert.Equal((true, false, true, false), State(flowers[1]));
	}

	[Fact]
	public void FlowerIsResetWhenDisabled() {
		Game();
		flowerLIVES flower = Flowers()[0];
		Engine.Tap(flower.gameObject);
		// A rotation other than identity, so the reset on OnDisable can be seen.
		flower.transform.rotation = new Quaternion(0f, 0f, 1f, 0f);
		flower.gameObject.SetActive(false);
		Assert.Equal((false, true, true, false), State(flower));
		Assert.Equal((0f, Quaternion.identity, new Vector3(400f, 400f, 0f)), (flower.fallTimer, flower.transform.rotation, flower.transform.position));
	}

	[Fact]
	public void PointPopUpDropsAndGrowsUnderTheCanvasThenHides() {
		Game();
		GameObject points = ObjectPoolerScript.current.GetPointPopUp();
		points.SetActive(true);
		Assert.Equal("Canvas", points.transform.parent.gameObject.name);
		Vector3 position = points.transform.position, scale = points.transform.localScale;
		Engine.Step(0.5f);
		// Half a second is expected to lower it by 0.25 and grow each scale axis by 0.007.
		Assert.Equal(new Vector3(position.x, position.y - 0.25f, position.z), points.transform.position);
		Assert.Equal(new Vector3(scale.x + 0.007f, scale.y + 0.007f, scale.z + 0.007f), points.transform.localScale);
		Engine.Step(0.3f);
		Assert.False(points.activeInHierarchy);
		Assert.Equal(ObjectPoolerScript.current.pointPopUp.transform.localScale, points.transform.localScale);
	}

	[Fact]
	public void PointPopUpColourFollowsItsNumber() {
		Game();
		GameObject points = ObjectPoolerScript.current.GetPointPopUp();
		Text text = points.GetComponent<Text>();
		// 20 gives white, -20 red, and 500 and 0 magenta.
		foreach ((string number, Color color) in new[] { ("20", new Color(255, 255, 255)), ("-20", new Color(255, 0, 0)), ("500", new Color(255, 0, 255)), ("0", new Color(255, 0, 255)) }) {
			text.text = number;
			points.SetActive(true);
			Assert.Equal(color, text.color);
			points.SetActive(false);
		}
	}
}

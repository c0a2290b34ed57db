// The host's part: builds the game's scenes in code, wired as the scenes would be, and plays a round
// on the engine stand-in in stubs/.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes {

	// Build settings: scene 0 is MainMenu, scene 1 the game.
	public static void Play() {
		Engine.Play(("MainMenu", MainMenu), ("Game", Game));
	}

	static void MainMenu() {
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		// The object is active, so AddComponent sends Ads its Awake and OnEnable at once; its
		// Start waits for the first Step.
		new GameObject("Ads").AddComponent<Ads>();
	}

	static void Game() {
		GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.transform.position = new Vector3(0f, 0f, -10f);
		// The aspect test expects this size and position kept at 1920 by 1080 and changed at other
		// resolutions.
		camera.AddComponent<Camera>().orthographicSize = 5.4f;
		camera.AddComponent<CameraScript>();

		GameObject canvas = new GameObject("Canvas");
		GameObject score = new GameObject("Score") { tag = "scoreDisplay" };
		score.transform.SetParent(canvas.transform);
		score.AddComponent<Text>().text = "0";

		GameObject endMenu = new GameObject("End Menu");
		endMenu.SetActive(false);

		// Wired while inactive, as a scene sets its fields before Awake.
		GameObject master = new GameObject("Game Master");
		master.SetActive(false);
		// On an inactive object AddComponent sends nothing, so Awake waits for SetActive(true)
		// below, after the fields are set.
		_GameMaster gameMaster = master.AddComponent<_GameMaster>();
		gameMaster.musicPlayer = new GameObject("Music").AddComponent<AudioSource>();
		// Started before Awake; the round test expects it still playing after the load and stopped
		// when the musicOFF pref is 1.
		gameMaster.musicPlayer.Play();
		gameMaster.audio1 = new GameObject("Sound").AddComponent<AudioSource>();
		gameMaster.audio1.clip = new AudioClip { name = "lost flower" };
		gameMaster.endGameMENU = endMenu;
		master.SetActive(true);

		// Prefabs sit under an inactive holder, so only their copies get messages.
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		GameObject Prefab(string name, string tag = "Untagged") {
			GameObject prefab = new GameObject(name) { tag = tag };
			prefab.transform.SetParent(prefabs.transform);
			return prefab;
		}
		// Active at once, so its Awake and OnEnable run before the prefab fields below are set;
		// only its Start, at the first Step, sees them.
		ObjectPoolerScript pooler = new GameObject("Object Pooler").AddComponent<ObjectPoolerScript>();
		pooler.poofClouds = Prefab("Poof Cloud");
		pooler.pointPopUp = Prefab("Point Pop Up");
		pooler.pointPopUp.AddComponent<Text>().text = "10";
		pooler.pointPopUp.AddComponent<pointsANIM>();
		pooler.greenApple = Prefab("Green Apple", "apple");
		pooler.yellowApple = Prefab("Yellow Apple", "apple");
		pooler.redApple = Prefab("Red Apple", "apple");
		pooler.blackApple = Prefab("Black Apple", "apple");
		pooler.flower = Flower(Prefab("Flower"));
		pooler.present = Prefab("Present");

		// These three are active roots, so FindObjectsOfType finds them in creation order, while
		// the prefab under the inactive holder is skipped.
		for (int i = 1; i <= 3; i++)
			Flower(new GameObject("Flower " + i));
	}

	/// <summary>
	/// flowerLIVES is added last, so on an active object its Awake and OnEnable run with the
	/// Animator, body and collider already attached.
	/// </summary>
	static GameObject Flower(GameObject flower) {
		flower.AddComponent<Animator>();
		flower.AddComponent<Rigidbody2D>().isKinematic = true;
		flower.AddComponent<BoxCollider2D>();
		flower.AddComponent<flowerLIVES>();
		return flower;
	}
}

class Program {

	static void Main() {
		Screen.SetResolution(1024, 768, true);
		Scenes.Play();
		Engine.Step(0.02f);

		// The menu's play button.
		SceneManager.LoadScene(1);
		Engine.Step(0.02f);
		flowerLIVES[] flowers = Object.FindObjectsOfType(typeof(flowerLIVES)).Cast<flowerLIVES>().ToArray();
		Debug.Log("Flower 1 tapped, flower 2 hit by an apple");
		Engine.Tap(flowers[0].gameObject);
		GameObject apple = ObjectPoolerScript.current.GetRedApple();
		// Pooled copies are inactive, so the apple is activated before the hit, as in the flower
		// test.
		apple.SetActive(true);
		Engine.Hit(flowers[1].gameObject, apple);
		for (int second = 1; second <= 7; second++) {
			Engine.Step(1f);
			Debug.Log(second + "s: " + string.Join(", ", flowers.Select(f => f.gameObject.name + (f.falling ? " falls" : f.GetComponent<Animator>().GetBool("shake") ? " shakes" : " hangs"))));
		}
		Debug.Log("Game time: " + _GameMaster.gameTime);

		GameObject points = ObjectPoolerScript.current.GetPointPopUp();
		points.GetComponent<Text>().text = "500";
		// The text is set before activation; the colour test expects 500 to give 255,0,255 once
		// the copy is enabled.
		points.SetActive(true);
		Color color = points.GetComponent<Text>().color;
		Debug.Log("Point pop-up 500 under " + points.transform.parent.gameObject.name + ", colour " + color.r + "," + color.g + "," + color.b);
		// The pop-up test expects it hidden within 0.8 s, so with 0.25 s steps this loop should
		// end by the fourth step.
		while (points.activeInHierarchy) {
			Engine.Step(0.25f);
			Debug.Log("Point pop-up at y " + points.transform.position.y + ", scale " + points.transform.localScale.x + (points.activeInHierarchy ? "" : ", hidden"));
		}

		// What the game's other scripts and the end menu's button call.
		_GameMaster gameMaster = _GameMaster.gameMaster;
		_GameMaster.score += 500;
		gameMaster.changeScore();
		Debug.Log("Score shown: " + gameMaster.scoreDisplay.text);
		while (!gameMaster.gameOver) {
			_GameMaster.numberOfFlowers--;
			gameMaster.loseFlowerSound();
			gameMaster.checkEndGame();
		}
		Debug.Log(_GameMaster.numberOfFlowers + " flowers left, end menu shown: " + gameMaster.endGameMENU.activeInHierarchy);
		gameMaster.endLevel();
		Debug.Log("Best score: " + PlayerPrefs.GetInt("highscore"));
		Engine.Step(0.02f);

		SceneManager.LoadScene(1);
		Engine.Step(0.02f);
		Debug.Log("Back key");
		// Input.released holds Escape only while this step's Start and Update calls run.
		Engine.Step(0.02f, KeyCode.Escape);
	}
}

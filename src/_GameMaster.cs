/*
 * Holds per-level game state (score, elapsed time, remaining flowers and an apple streak counter)
 * in static fields, resets it in Awake, and ends the game once fewer than three flowers remain. It
 * also updates the score label, stores the high score and reads a saved music setting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class _GameMaster : MonoBehaviour {

	public static _GameMaster 	gameMaster;

	public static int	score;
	public static float gameTime;
	public float 		oldNumberOfFlowers;
	public static int numberOfFlowers;
	public static int consecutiveApples;

	public AudioSource 	musicPlayer;
	public AudioSource	audio1;

	public Text scoreDisplay;

	public GameObject endGameMENU;

	public bool gameOver;

	/// <summary>
	/// The statics are reset here because static fields keep their values across scene loads.
	/// </summary>
	void Awake () {
		gameMaster = this;
		Time.timeScale = 1;
		gameTime = 0;
		score = 0;
		numberOfFlowers = 10;
		consecutiveApples = 0;
		oldNumberOfFlowers = 10; // flowers in the beginning of the level to compare significant changes in flower decrement over time

		if (PlayerPrefs.GetInt("musicOFF", 0) == 1)
			musicPlayer.Stop();

	}
	
	// Use this for initialization
	void Start () {
		gameOver = false;

		scoreDisplay = GameObject.FindGameObjectWithTag("scoreDisplay").GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape)) {
			Application.LoadLevel("MainMenu");
			return;
		}
		gameTime += Time.deltaTime;
	}

	public void changeScore() {
		scoreDisplay.text = score.ToString ();
	}

	/// <summary>
	/// Flowers start at 10, so losing eight (leaving 2) shows the end menu.
	/// </summary>
	public void checkEndGame () {
		if (numberOfFlowers < 3) {
			gameOver = true;
			endGameMENU.gameObject.SetActive (true);
		}
	}

	void FixedUpdate () {
	}

	public void endLevel () {
		// A missing high score reads as 0, so any positive score is saved the first time.
		if (score > PlayerPrefs.GetInt("highscore"))
			PlayerPrefs.SetInt("highscore", score);

		SceneManager.LoadScene(0);
	}

	public void loseFlowerSound () {
		audio1.PlayOneShot(audio1.clip);
	}
}

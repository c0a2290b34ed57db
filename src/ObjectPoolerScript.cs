/*
 * Keeps reusable pools of game objects (poof clouds, point pop-ups, four apple colours, flowers
 * and presents) so they are not created and destroyed during play. Awake publishes the single
 * instance through a static field, and Start fills each pool with a configured number of inactive
 * copies of its prefab. Each Get method hands back the first copy that is not active in the
 * hierarchy, or adds a new copy to the pool when all are busy and growth is allowed. Callers
 * activate what they get and deactivate it again to give it back, since activity is the only
 * free/busy marker.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class ObjectPoolerScript : MonoBehaviour {

	/// <summary>
	/// Static handle set in Awake, so other scripts can reach the pools from their own Start or
	/// later.
	/// </summary>
	public static ObjectPoolerScript current;

	/// <summary>
	/// Prefabs copied to fill each pool; each pairs with the list and amount of the same kind
	/// below.
	/// </summary>
	public GameObject poofClouds;
	public GameObject pointPopUp;
	public GameObject greenApple;
	public GameObject yellowApple;
	public GameObject redApple;
	public GameObject blackApple;
	public GameObject flower;
	public GameObject present;

	public List<GameObject>	pooledPoofClouds;
	public List<GameObject> pooledPointPopUps;
	public List<GameObject> pooledGreenApples;
	public List<GameObject> pooledYellowApples;
	public List<GameObject> pooledRedApples;
	public List<GameObject> pooledBlackApples;
	public List<GameObject> pooledFlowers;
	public List<GameObject> pooledPresents;

	/// <summary>
	/// Starting size of each pool, used only once in Start; e.g. greenAppleAmount 4 makes four
	/// hidden green apples up front.
	/// </summary>
	public int poofCloudsAmount = 5;
	public int pointPopUpAmount = 3;
	public int greenAppleAmount = 4;
	public int yellowAppleAmount = 4;
	public int redAppleAmount = 4;
	public int blackAppleAmount = 4;
	public int flowerAmount = 3;
	public int presentAmount = 1;

	/// <summary>
	/// Shared by every Get method: when true a fully busy pool gets one more copy per request, and
	/// when false the request returns null.
	/// </summary>
	public bool willGrow = true;

	void Awake() {
		current = this;
	}

	// Use this for initialization
	void Start () {
		// Each copy is deactivated before it is stored, because the Get methods treat an inactive
		// object as free; a copy left active would never be handed out.
		pooledPoofClouds = new List<GameObject>();
			for(int i = 0; i < poofCloudsAmount; i++) {
			GameObject obj = Instantiate(poofClouds);
			obj.SetActive(false);
			pooledPoofClouds.Add(obj);
			}

		pooledPointPopUps = new List<GameObject>();
		for(int i = 0; i < pointPopUpAmount; i++) {
			GameObject obj = Instantiate(pointPopUp);
			obj.SetActive(false);
			pooledPointPopUps.Add(obj);
		}

		pooledGreenApples = new List<GameObject>();
		for(int i = 0; i < greenAppleAmount; i++) {
			GameObject obj = Instantiate(greenApple);
			obj.SetActive(false);
			pooledGreenApples.Add(obj);
		}

		pooledYellowApples = new List<GameObject>();
		for(int i = 0; i < yellowAppleAmount; i++) {
			GameObject obj = Instantiate(yellowApple);
			obj.SetActive(false);
			pooledYellowApples.Add(obj);
		}

		pooledRedApples = new List<GameObject>();
		for(int i = 0; i < redAppleAmount; i++) {
			GameObject obj = Instantiate(redApple);
			obj.SetActive(false);
			pooledRedApples.Add(obj);
		}

		pooledBlackApples = new List<GameObject>();
		for(int i = 0; i < blackAppleAmount; i++) {
			GameObject obj = Instantiate(blackApple);
			obj.SetActive(false);
			pooledBlackApples.Add(obj);
		}

		pooledFlowers = new List<GameObject>();
		for(int i = 0; i < flowerAmount; i++) {
			GameObject obj = Instantiate(flower);
			obj.SetActive(false);
			pooledFlowers.Add(obj);
		}

		pooledPresents = new List<GameObject>();
		for(int i = 0; i < presentAmount; i++) {
			GameObject obj = Instantiate(present);
			obj.SetActive(false);
			pooledPresents.Add(obj);
		}
	}
	
	/// <summary>
	/// Scans in list order and returns the first inactive cloud without activating it. If all are
	/// active, e.g. five clouds in use, a sixth is instantiated, kept in the pool for good and
	/// returned.
	/// </summary>
	public GameObject GetPoofCloud() {
		Debug.Log ("GET POOLED CLOUD");
		for(int i = 0; i < pooledPoofClouds.Count; i++) {
			// activeInHierarchy is false also when a parent is inactive, so a copy under a
			// disabled parent counts as free.
			if(!pooledPoofClouds[i].activeInHierarchy) {
				return pooledPoofClouds[i];
			}
		}
		// The new copy is not deactivated here, unlike those made in Start; it stays in the pool
		// and is reused once a caller deactivates it.
		if(willGrow) {
			Debug.Log ("MAKE NEW POOF CLOUD");
			GameObject obj = Instantiate(poofClouds);
			pooledPoofClouds.Add (obj);
			return obj;
		}
		return null;
	}

	public GameObject GetPointPopUp() {
		Debug.Log ("GET POOLED POINT POP UP");
		for(int i = 0; i < pooledPointPopUps.Count; i++) {
			if(!pooledPointPopUps[i].activeInHierarchy) {
				return pooledPointPopUps[i];
			}
		}
		if(willGrow) {
			Debug.Log ("MAKE NEW POINT POP UP");
			GameObject obj = Instantiate(pointPopUp);
			pooledPointPopUps.Add (obj);
			return obj;
		}
		return null;
	}

	/// <summary>
	/// Same scan-then-grow rule as the other Get methods, applied to the green apple pool; callers
	/// must check for null when willGrow is false.
	/// </summary>
	public GameObject GetGreenApple() {
		Debug.Log ("GET POOLED POINT POP UP");
		for(int i = 0; i < pooledGreenApples.Count; i++) {
			if(!pooledGreenApples[i].activeInHierarchy) {
				return pooledGreenApples[i];
			}
		}
		if(willGrow) {
			Debug.Log ("MAKE NEW POINT POP UP");
			GameObject obj = Instantiate(greenApple);
			pooledGreenApples.Add (obj);
			return obj;
		}
		return null;
	}


	public GameObject GetYellowApple() {
		Debug.Log ("GET POOLED POINT POP UP");
		for(int i = 0; i < pooledYellowApples.Count; i++) {
			if(!pooledYellowApples[i].activeInHierarchy) {
				return pooledYellowApples[i];
			}
		}
		if(willGrow) {
			Debug.Log ("MAKE NEW POINT POP UP");
			GameObject obj = Instantiate(yellowApple);
			pooledYellowApples.Add (obj);
			return obj;
		}
		return null;
	}

	public GameObject GetRedApple() {
		Debug.Log ("GET POOLED POINT POP UP");
		for(int i = 0; i < pooledRedApples.Count; i++) {
			if(!pooledRedApples[i].activeInHierarchy) {
				return pooledRedApples[i];
			}
		}
		if(willGrow) {
			Debug.Log ("MAKE NEW POINT POP UP");
			GameObject obj = Instantiate(redApple);
			pooledRedApples.Add (obj);
			return obj;
		}
		return null;
	}

	public GameObject GetBlackApple() {
		Debug.Log ("GET POOLED POINT POP UP");
		for(int i = 0; i < pooledBlackApples.Count; i++) {
			if(!pooledBlackApples[i].activeInHierarchy) {
				return pooledBlackApples[i];
			}
		}
		if(willGrow) {
			Debug.Log ("MAKE NEW POINT POP UP");
			GameObject obj = Instantiate(blackApple);
			pooledBlackApples.Add (obj);
			return obj;
		}
		return null;
	}

	public GameObject GetFlower() {
		Debug.Log ("GET POOLED POINT POP UP");
		for(int i = 0; i < pooledFlowers.Count; i++) {
			if(!pooledFlowers[i].activeInHierarchy) {
				return pooledFlowers[i];
			}
		}
		if(willGrow) {
			Debug.Log ("MAKE NEW POINT POP UP");
			GameObject obj = Instantiate(flower);
			pooledFlowers.Add (obj);
			return obj;
		}
		return null;
	}

	/// <summary>
	/// The present pool starts with a single copy, so a second present in use at once relies on
	/// willGrow to get a new one.
	/// </summary>
	public GameObject GetPresent() {
		Debug.Log ("GET POOLED POINT POP UP");
		for(int i = 0; i < pooledPresents.Count; i++) {
			if(!pooledPresents[i].activeInHierarchy) {
				return pooledPresents[i];
			}
		}
		if(willGrow) {
			Debug.Log ("MAKE NEW POINT POP UP");
			GameObject obj = Instantiate(present);
			pooledPresents.Add (obj);
			return obj;
		}
		return null;
	}
}

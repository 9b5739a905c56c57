using UnityEngine;

public class BangGOScript : MonoBehaviour {
	
	public AudioClip[] boomSnd;
	private int randomSound;

	// Use this for initialization
	void Start () {
		// Integer Random.Range excludes 2, so only clips 0 and 1 ever play.
		randomSound = Mathf.RoundToInt(Random.Range(0,2));
	}
	public void Boom() {
		audio.PlayOneShot(boomSnd[randomSound]);
		randomSound = Mathf.RoundToInt(Random.Range(0,2));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

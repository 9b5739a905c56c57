/*
 * Destructible obstacle: ApplyDamage lowers hP and switches to the half-health sprite at or below
 * half of maxHP. On first reaching zero it removes its children, adds scoreCost through the
 * Player's PlayerController, drops its collider, spawns a bang with zero damage and radius 8, and
 * destroys itself two seconds later. It ignores collisions with houses, cars and vehicles and is
 * deleted on touching BackCollider.
 */
using UnityEngine;

public class BlindageScript : MonoBehaviour {
	
	private float hP;
	public float maxHP;
	public int scoreCost;
	
	public bool weapon;
	public GameObject player;
	public Transform playerTransform;
	public Transform bullet;
	public PlayerController playerScript;
	public Sprite fullHPSpr;
	public Sprite halfHPSpr;
	public Sprite zeroHPSpr;
	private SpriteRenderer rend;
	public Color dieColor;
	private bool dead;
	private GameObject thisObj;
	private Transform thisTransform;
	public Transform bang;
	private BangScript scriptBang;
	
	// Use this for initialization
	void Start () {
		player = GameObject.Find("Player");
		playerTransform = player.transform;
		playerScript = player.GetComponent<PlayerController>();
		hP = maxHP;
		rend = GetComponent<SpriteRenderer>();
		thisObj = gameObject;
		thisTransform = thisObj.transform;
	}
	void OnTriggerEnter2D (Collider2D box) {
		if (box.gameObject.name == "BackCollider") {
			Destroy(gameObject);
		}
	}
	void OnCollisionEnter2D (Collision2D obstacle) {
		if (obstacle.gameObject.tag == "house" 
		    | obstacle.gameObject.tag == "car" | obstacle.gameObject.tag == "vehicle" ) {
			Physics2D.IgnoreCollision(obstacle.gameObject.collider2D,collider2D);
		}
	}
	public void ApplyDamage (float damage) {
		hP -=damage;
		if (hP <= maxHP/2) {
			rend.sprite = halfHPSpr;
		}
		// The dead flag keeps this branch to one run even if more damage arrives during the
		// two-second delay.
		if (hP <= 0 & !dead) {
			foreach (Transform child in transform) {
				Destroy(child.gameObject);
			}
			rend.sprite = zeroHPSpr;
			playerScript.AddScore(scoreCost);
			Destroy(thisObj,2);
			Destroy(thisObj.collider2D);
			dead = true;
			Transform newBang = Instantiate(bang,gameObject.transform.position,transform.rotation) as Transform;
			scriptBang = newBang.GetComponent<BangScript>();
			scriptBang.damage = 0;
			scriptBang.radius = 8;
		}
	}
	void Update () {
	}
}

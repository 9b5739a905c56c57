/*
 * A ground vehicle that drives left at a randomized speed, takes damage from outside calls to
 * ApplyDamage, and on death pays score to the object named Player, shows an explosion and removes
 * itself two seconds later. Start must find that Player object, and Update steers only while the
 * vehicle is alive.
 */
using UnityEngine;

public class CarScript : MonoBehaviour 
{
	private float hP;
	public float maxHP;
	public int scoreCost;
	public float speed;
	public float speedRandom;
	public bool weapon;
	public GameObject player;
	public Transform playerTransform;
	public Transform bullet;
	public PlayerController playerScript;
	public Sprite fullHPSpr;
	public Sprite halfHPSpr;
	private SpriteRenderer rend;
	public Color dieColor;
	private bool dead = false;
	private GameObject thisObj;
	private Transform thisTransform;
	public Transform bang;
	private BangScript scriptBang;



	// Use this for initialization
	void Start () 
	{
		// The field is overwritten with the drawn offset, so speed 10 with speedRandom 2 ends
		// anywhere between 8 and 12.
		speedRandom = Random.Range(-speedRandom, speedRandom);
		speed += speedRandom;

		player = GameObject.Find ("Player");
		playerTransform = player.transform;
		playerScript = player.GetComponent<PlayerController>();
		hP = maxHP;
		rend = GetComponent<SpriteRenderer> ();
		thisObj = gameObject;
		thisTransform = thisObj.transform;
	}
	void OnTriggerEnter2D(Collider2D box)
	{
		if (box.gameObject.name == "BackCollider") 
		{
			Destroy(gameObject);
		}		
	}
	void OnCollisionEnter2D (Collision2D obstacle)
	{
		if ((obstacle.gameObject.tag == "house") || 
			(obstacle.gameObject.tag == "man") ||
			(obstacle.gameObject.tag == "vehicle"))
		{
			// After the first contact with these tags, the pair passes through each other from
			// then on.
			Physics2D.IgnoreCollision(obstacle.gameObject.collider2D, collider2D);
		}
		
	}


	
	public void ApplyDamage(float damage)
	{
		hP -= damage;
		if (hP <= maxHP / 2)
		{
			rend.sprite = halfHPSpr;
		}
		// The dead flag keeps later hits from scoring or exploding again.
		if (hP <= 0 & !dead) 
		{
			// уничтожаем детей (одно маленькое колесо)
			foreach (Transform child in transform)
			{
				Destroy(child.gameObject);
			}
			renderer.material.color = dieColor;
			if (playerScript != null)
			{
				playerScript.AddScore(scoreCost);
			}
			Destroy (thisObj, 2f);
			Destroy(thisObj.rigidbody2D);
			Destroy(thisObj.collider2D);
			dead = true;
			rigidbody2D.velocity = Vector2.zero;

			Transform bangInst = (Transform) Instantiate(bang, gameObject.transform.position, transform.rotation);
			scriptBang = bangInst.GetComponent<BangScript>();
			scriptBang.damage = 0;
			scriptBang.radius = 8;
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if (!dead)
		{
			// Each frame this closes a tenth of the gap to -speed: at speed 10 and velocity.x -4
			// it adds -0.6.
			if (rigidbody2D.velocity.x > -speed) 
			{
				rigidbody2D.velocity += Vector2.Lerp(Vector2.zero,
				                                     new Vector2(-speed - rigidbody2D.velocity.x, 0),
				                                     0.1f);
			}
		}
	}
}

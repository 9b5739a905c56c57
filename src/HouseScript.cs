using UnityEngine;

public class HouseScript : MonoBehaviour 
{
	public float hP;
	public float maxhP;
	private bool broken = false;
	public int scoreCost;
	public bool weapon;
	public GameObject player;
	public Transform playerTransform;
	public Transform bullet;
	public PlayerController playerScript;
	public Sprite[] houseSprite;
	public Sprite[] brokenHouseSprite;
	public Sprite[] ruins;
	private int houseNumber;
	private SpriteRenderer rend;
	private GameObject thisObj;



	// Use this for initialization
	void Start () 
	{
		hP = maxhP;
		thisObj = gameObject;
		player = GameObject.Find ("Player");
		playerTransform = player.transform;
		playerScript = player.GetComponent<PlayerController>();
		// The int overload gives 0 to Length-1. This index is reused for brokenHouseSprite, which
		// needs at least as many entries.
		houseNumber = Mathf.RoundToInt(Random.Range (0, houseSprite.Length));
		rend = GetComponent<SpriteRenderer> ();

		rend.sprite = houseSprite [houseNumber];
	}
	void OnTriggerEnter2D(Collider2D box)
	{
		if (box.gameObject.name == "BackCollider")
		{
			Destroy(gameObject);
		}
	}
	
	public void ApplyDamage(float damage)
	{
		hP -= damage;
		// The broken flag makes the sprite swap happen only once.
		if (hP <= maxhP / 2 & !broken) 
		{
			rend.sprite = brokenHouseSprite[houseNumber];
			broken = true;
		}
		// Strictly below zero, so exactly 0 HP leaves the house standing; only the hit that crosses
		// zero ruins it and scores.
		if (hP < 0 & hP + damage >= 0) 
		{
			// Ruins stay 5 seconds. The collider goes now so bullets pass through them.
			Destroy(thisObj, 5);
			Destroy(thisObj.collider2D);
			rend.sprite = ruins[Mathf.RoundToInt(Random.Range (0, ruins.Length))];
			if (playerScript != null)
			{
				playerScript.AddScore(scoreCost);
			}

		}
	}
	// Update is called once per frame
	void Update () 
	{
	
	}
}

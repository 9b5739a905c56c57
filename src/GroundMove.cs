/*
 * Recycles a ground tile: when it touches BackCollider it jumps ahead by movementValue and takes a
 * new random sprite.
 */
using UnityEngine;

public class GroundMove : MonoBehaviour 
{
	public float movementValue;
	public float damage;
	public Sprite[] groundSprite;
	private int spriteNumber;
	private SpriteRenderer groundSprRenderer;



	// Use this for initialization
	void Start () 
	{
		groundSprRenderer = GetComponent<SpriteRenderer> ();
		// Integer Range excludes its maximum, so Start picks from index 1 upward, and later picks
		// stop one short of the last sprite.
		spriteNumber = Mathf.RoundToInt ((Random.Range (1, groundSprite.Length)));
		groundSprRenderer.sprite = groundSprite[spriteNumber];

	}
	void OnTriggerEnter2D(Collider2D box)
	{
		if (box.gameObject.name == "BackCollider") 
		{
			transform.position += new Vector3 (movementValue, 0, 0);
			spriteNumber = Mathf.RoundToInt ((Random.Range (0, groundSprite.Length  -  1)));
			groundSprRenderer.sprite = groundSprite[spriteNumber];
		}	
	}

	
	// Update is called once per frame
	void Update () 
	{
	
	}
}

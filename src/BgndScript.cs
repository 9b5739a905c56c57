/*
 * Recycles a background tile: at start, and each time it enters the trigger of the object named
 * BackCollider after moving movementValue along x, it picks a random ground sprite with the
 * matching cloud sprite and moves its child clouds to a random spot.
 */
using UnityEngine;

public class BgndScript : MonoBehaviour {
	
	public float movementValue;
	public Sprite[] groundSprite;
	public Sprite[] cloudSprite;
	private int spriteNumber;
	private SpriteRenderer groundSprRenderer;
	public Transform cloud;
	private SpriteRenderer cloudSprRenderer;

	void Start () {
		groundSprRenderer = GetComponent<SpriteRenderer>();
		// The integer Range excludes its maximum, so index 0 is never picked; cloudSprite is read
		// with this same index.
		spriteNumber = Mathf.RoundToInt(Random.Range(1,groundSprite.Length));
		groundSprRenderer.sprite = groundSprite[spriteNumber];
		cloud = transform.FindChild("clouds");
		cloudSprRenderer = cloud.gameObject.GetComponent<SpriteRenderer>();
		cloud.transform.localPosition = new Vector3(Random.Range(0,40),Random.Range(40,120),0);
		cloudSprRenderer.sprite = cloudSprite[spriteNumber];
	}
	void OnTriggerEnter2D (Collider2D box) {
		if (box.gameObject.name == "BackCollider") {
			transform.position += new Vector3(movementValue,0,0);
			spriteNumber = Mathf.RoundToInt(Random.Range(1,groundSprite.Length));
			groundSprRenderer.sprite = groundSprite[spriteNumber];
			cloud.transform.localPosition = new Vector3(Random.Range(0,40),Random.Range(40,120),0);
			cloudSprRenderer.sprite = cloudSprite[spriteNumber];
		}
	}
	void Update () {
		
	}
}

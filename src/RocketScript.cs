using UnityEngine;

public class RocketScript : MonoBehaviour 
{
	public float damage;
	public float radius;
	public float lifeTime = 10;
	public Transform bang;
	private BangScript scriptBang;

	// Use this for initialization
	void Start () 
	{
		Destroy(gameObject, lifeTime);
	}
	void OnCollisionEnter2D (Collision2D victim)
	{
		// The rocket bursts where it is; the bang does the damage to all within its radius.
		Transform bangInst = (Transform) Instantiate(bang, gameObject.transform.position, transform.rotation);
		scriptBang = bangInst.GetComponent<BangScript>();
		scriptBang.damage = damage;
		scriptBang.radius = radius;
		Destroy(gameObject);
	}
}

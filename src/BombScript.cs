using UnityEngine;

public class BombScript : MonoBehaviour 
{
	public float damage;
	public float radius;
	public float lifeTime = 10;
	public Transform bang;
	private BangScript scriptBang;

	// Use this for initialization
	void Start () 
	{
		// The bomb leaves with the plane's velocity and falls by its rigidbody's gravity.
		Destroy(gameObject, lifeTime);
	}
	void OnCollisionEnter2D (Collision2D victim)
	{
		Transform bangInst = (Transform) Instantiate(bang, gameObject.transform.position, Quaternion.identity);
		scriptBang = bangInst.GetComponent<BangScript>();
		scriptBang.damage = damage;
		scriptBang.radius = radius;
		Destroy(gameObject);
	}
}

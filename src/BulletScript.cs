using UnityEngine;

public class BulletScript : MonoBehaviour 
{
	public float damage;
	public float lifeTime = 3;

	// Use this for initialization
	void Start () 
	{
		// A bullet that hits nothing is gone after its life time.
		Destroy(gameObject, lifeTime);
	}
	void OnCollisionEnter2D (Collision2D victim)
	{
		victim.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
		Destroy(gameObject);
	}
}

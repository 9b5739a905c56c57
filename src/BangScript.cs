using UnityEngine;

public class BangScript : MonoBehaviour 
{
	public float damage;
	public float radius;
	public float lifeTime = 0.5f;
	private GameObject bangGO;

	// Damage and radius are set right after Instantiate, so the blast goes off in Start.
	void Start () 
	{
		foreach (Collider2D victim in Physics2D.OverlapCircleAll(transform.position, radius))
		{
			victim.gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
		}
		bangGO = GameObject.Find("BangGO");
		if (bangGO != null)
		{
			bangGO.GetComponent<BangGOScript>().Boom();
		}
		Destroy(gameObject, lifeTime);
	}
}

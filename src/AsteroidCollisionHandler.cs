/*
 * Applies an asteroid's contact damage: collisions in the level's first 2.5 seconds remove the
 * asteroid itself, and later ones subtract collisionDamage from whatever it hits that carries
 * HealthAndStats.
 */
using UnityEngine;

public class AsteroidCollisionHandler : MonoBehaviour
{
	public int collisionDamage=25;
	void Start () 
	{
	}
	
	
	void Update () 
	{
	
	}
	
	void OnCollisionEnter(Collision col)
	{
		if(Time.timeSinceLevelLoad<=2.5f)
		{
			Destroy(gameObject);
		}
		else
		{
			HealthAndStats health= col.gameObject.GetComponent<HealthAndStats>();
			if(health)
				health.InputDamage(collisionDamage);
		}
	}
}

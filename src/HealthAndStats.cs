/*
 * Tracks hit points for the player or an enemy and mirrors them on a fill bar. Damage enters
 * through InputDamage; an enemy at zero or below reports a kill and deactivates, while the player
 * at zero opens fail panel 2 and spawns an explosion.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthAndStats : MonoBehaviour
{
	public bool isEnemy=true;

	public Image healthBar;

	public int hitPoints=100;
	public GameObject explosionEffect;
	
	int maxHealth;

	void Start()
	{
		// The editor-set hit points are the full bar: with 100, 60 left fills 0.6.
		maxHealth = hitPoints;
	}
	void Update()
	{
		if(healthBar)
		{
		healthBar.fillAmount=(float)hitPoints/maxHealth;
		}
	}
	public void InputDamage(int damage)
	{
		if(isEnemy)
		{
			EnemyHitPoints(damage);
		}
		else
		{
			PlayerHitPoints(damage);
		}
	}
	void PlayerHitPoints(int damage)
	{
		hitPoints-= damage;
		// The player object stays active, so every later hit at or below zero opens the fail menu
		// again.
		if(hitPoints<=0)
		{
			GameManagerLevel1.instance.UILevelFailMenu(2);
			
			if(explosionEffect)
				Instantiate(explosionEffect,transform.position,transform.rotation);
			
		}

	}
	void EnemyHitPoints(int damage)
	{
		hitPoints-= damage;
		if(hitPoints<=0)
		{
			GameManagerLevel1.instance.UtilStatsSetter(1);
			// The kill is counted before deactivation, and an inactive object gets no further
			// collisions.
			gameObject.SetActive(false);

			if(explosionEffect)
			Instantiate(explosionEffect,transform.position,transform.rotation);

		}
	}
}

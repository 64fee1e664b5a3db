/*
 * Drives an enemy ship's steering and firing. A repeating SteerManager call every sTimer seconds
 * keeps the tether on the player and swaps between pursuit and wander. Update turns pursuit off
 * within 25 units of the player and fires from every mount point once per fireRate seconds. The
 * player comes from the pursuit behaviour's quarry at Start; if that lookup throws, the swallowed
 * exceptions leave steering and the distance check idle while firing goes on.
 */
using UnityEngine;
using System.Collections;
using UnitySteer.Behaviors;

public class EnemyPursuitScript : MonoBehaviour 
{
	public float radius;
	public LayerMask mask;
	public float fireRate;
	public float sTimer;
	
	public Vector3[] weaponMountPoints;
	
	public Transform laserShotPrefab;
	
	public AudioClip soundEffectFire;
	
	public SteerForWander sWanderer;
	
	public SteerForPursuit sPursuiter;
	
	public SteerForTether  sTether;
	
	[HideInInspector]
	public  float lastFire;
	
	Transform player;
	
	
	void  Start ()
	{
		try
		{
			player = sPursuiter.Quarry.transform;
		}
		catch
		{
		}
		
		// The first call runs at once and then every sTimer seconds.
		InvokeRepeating("SteerManager",0,sTimer);
	}
	void Update()
	{	

		try
		{
           if(Vector3.Distance(player.transform.position,transform.position) <= 25f)
			{
				sPursuiter.enabled = false;
				sWanderer.enabled = true;
			}
		}
		catch
		{
		}
		
		
		// lastFire holds the next allowed shot time: a shot at 10 s with fireRate 0.5 blocks
		// firing until after 10.5 s.
		if (Time.time > lastFire) 
		{
		    lastFire = Time.time + fireRate;
			
	
		    foreach (Vector3 point in weaponMountPoints) 
		    {
		        // Mount points use the ship's local axes without scale, so (1,0,2) is one unit
		        // right and two ahead of the ship.
		        Vector3 position = transform.position + transform.right * point.x + transform.up * point.y + transform.forward * point.z;

		        Transform laserShot = (Transform)Instantiate(laserShotPrefab, position, transform.rotation);
		        // The shot learns which ship launched it; the prefab needs an SU_LaserShot
		        // component for this line to work.
		        laserShot.GetComponent<SU_LaserShot>().firedBy = transform;
		    }
			
			if(soundEffectFire!=null)
			{
				GetComponent<AudioSource>().PlayOneShot(soundEffectFire);
			}
        }

	}
	void SteerManager()	
	{
		try
		{
		sTether.TetherPosition=player.position;

		// Each tick flips pursuit and wander; with neither enabled, neither is turned on.
		if(sPursuiter.enabled)
		{
			sWanderer.enabled =true;

			sPursuiter.enabled = false;
		}
		else if(sWanderer.enabled)
		{
			sWanderer.enabled = false;

			sPursuiter.enabled = true;
		}
		}
		catch
		{
		}

	}
	public bool CheckIfPlayerInLine()
	{
        RaycastHit hit;
        // True when any collider lies along the sphere's path ahead; the hit details are not
        // returned.
        return Physics.SphereCast(transform.position, radius, transform.forward, out hit);
	}

	void OnDrawGizmosSelected() 
	{
        Gizmos.DrawWireSphere(transform.position, radius);

	}	
	/// <summary>
	/// Shows the small handheld activity indicator and ends after a zero-second wait.
	/// </summary>
	IEnumerator Load()
	{
		
		Handheld.SetActivityIndicatorStyle( AndroidActivityIndicatorStyle.Small );
		Handheld.StartActivityIndicator();
		
		yield return new WaitForSeconds(0);
	}
}

// Stand-ins for the steering library's behaviours and a space art pack's laser shot, neither of
// which is here: each moves its object while enabled, written from how the scripts use them.
using UnityEngine;

namespace UnitySteer.Behaviors
{
	public class SteerForPursuit : MonoBehaviour
	{
		public Transform Quarry;
		public float speed = 10;

		void Update()
		{
			transform.position += (Quarry.position - transform.position).normalized * (speed * Time.deltaTime);
		}
	}

	public class SteerForWander : MonoBehaviour
	{
		public float speed = 5;
		Vector3 heading = new Vector3(0, 0, 1);

		void Update()
		{
			heading = (heading + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * 0.5f).normalized;
			transform.position += heading * (speed * Time.deltaTime);
		}
	}

	/// <summary>
	/// Pulls its object back toward TetherPosition when it strays beyond MaximumDistance.
	/// </summary>
	public class SteerForTether : MonoBehaviour
	{
		public Vector3 TetherPosition;
		public float MaximumDistance = 100;
		public float speed = 10;

		void Update()
		{
			var back = TetherPosition - transform.position;
			if (back.magnitude > MaximumDistance)
				transform.position += back.normalized * (speed * Time.deltaTime);
		}
	}
}

public class SU_LaserShot : MonoBehaviour
{
	public Transform firedBy;
	public float speed = 100;

	void Update()
	{
		transform.position += transform.forward * (speed * Time.deltaTime);
	}
}

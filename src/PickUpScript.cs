/*
 * Keeps this pickup near the player. It moves itself to a random point around the player at Start
 * and on any trigger entry. A Player-tagged contact also spawns the particle prefab and reports 1
 * to the level's game manager.
 */
using UnityEngine;

public class PickUpScript : MonoBehaviour {

    public float rangeFactor;
    public GameObject particleOnTrigger;
    public GameObject indicatorGO = null;
    public GameObject playerGO = null;

	// Use this for initialization
	void Start () {
        if (playerGO)
            RepositoinMySelf();
    }
	
	// Update is called once per frame
	void Update () {
	}

    void OnTriggerEnter(Collider col)
    {
        if (col.tag.Equals("Player"))
        {
            // This runs before the move, so the effect appears where the pickup was collected.
            Instantiate(particleOnTrigger, transform.position, Quaternion.identity);
            GameManagerLevel1.instance.UtilStatsSetter(1);
            if (playerGO)
                RepositoinMySelf();
        }
        else
        {
            // Contact with any other collider also moves the pickup.
            if (playerGO)
                RepositoinMySelf();
        }
    }

    public void RepositoinMySelf()
    {
        // Each axis is offset independently within ±rangeFactor, giving a cube around the player
        // rather than a sphere.
        var x = playerGO.transform.position.x + Random.Range(-rangeFactor, rangeFactor);
        var y = playerGO.transform.position.y + Random.Range(-rangeFactor, rangeFactor);
        var z = playerGO.transform.position.z + Random.Range(-rangeFactor, rangeFactor);
        transform.position = new Vector3(x, y, z);
    }
}

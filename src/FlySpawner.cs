/*
 * Spawns flies on a timer while a game is running, placing each one just off the left or right
 * edge and choosing between the coin prefab and the prefab for the current level.
 */
using UnityEngine;

public class FlySpawner : MonoBehaviour {
    public GameObject[] fly;
    public int coinsChancePer1000 = 10;
    public float spawnDensity = 2f;

    public Vector2 standardStayRange;
    public float standardSpeed;

    public int level = 1;
	// Use this for initialization
	void Start () {
		
	}

    float time;
	void Update () {
        if (!GameObject.Find("MenuManager").GetComponent<MenuManager>().onGame)
        {
            return;
        }

        time += Time.deltaTime;
        if(time >= spawnDensity)
        {
            SpawnTheFly();
            time = 0;
        }
	}
	//SpawnnedTheFly
	void SpawnTheFly()
    {
        // With integer arguments Random.Range excludes the maximum, so this gives 3 or 4, and the
        // next step moves it to the left side half the time.
        float spawnX = Random.Range(3 , 5 );
        if (Random.Range(-1f , 1f) > 0)
        {
            spawnX = -spawnX;
        }

        Debug.Log("Spawnx : "+spawnX);

        float spawnY = Random.Range(-3 , 10);

        int i = Random.Range (0, 1000);
        // With the default value of 10, ten of the 1000 possible values pass, which gives a 1%
        // chance of the fly[0] prefab.
        if (i < coinsChancePer1000) 
        {
            Instantiate (fly [0], new Vector3 (spawnX, spawnY, 0), Quaternion.Euler (new Vector3 (0, 0, 0)));
        }
        else 
        {
            GameObject newFly = (GameObject)Instantiate (fly [level], new Vector3 (spawnX, spawnY, 0), Quaternion.Euler (new Vector3 (0, 0, 0)));
            // Only level flies get the standard speed and stay range; fly[0] keeps its prefab
            // values.
            newFly.GetComponent<FlyScript> ().speed = standardSpeed;
            newFly.GetComponent<FlyScript> ().stayRange = standardStayRange;
        }
    }
}

/*
 * Drives one fly: it registers itself with the game manager, then alternates between hovering in
 * place and flying in a straight line to a random point, and once slapped it stops steering and
 * falls under gravity. Update acts only while the menu manager reports a game in progress, and
 * fly_state (0 hover, 1 flying, 100 slapped) selects which branch runs.
 */
using UnityEngine;

public class FlyScript : MonoBehaviour {
	public float speed = 0.1f;
	public float time;
	public Vector2 stayRange = new Vector2(1,3);
	public Vector2 yLimit = new Vector2(-2.75f, 3.75f);
	public float xLimit = 2.9f;
	public float minFlyDistance = 1f;
	public bool alive = true;
	public bool coins;

	float stayTime;
	Vector2 targetPos;

	//0 = Stay
	//1 = Fly
	int fly_state;


	void Start ()
	{
		if (GameObject.Find ("GameManager")) 
		{
			// Adds this fly to the manager's count, and Slapped subtracts it again; the first
			// flight starts only when a manager exists.
			GameObject.Find ("GameManager").GetComponent<GameManagerScript> ().setFlyCount (GameObject.Find ("GameManager").GetComponent<GameManagerScript> ().flyCount + 1);
			FlyToNewTarget ();
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if (GameObject.Find ("MenuManager")) 
		{
			if (GameObject.Find ("MenuManager").GetComponent<MenuManager>().onGame == false) 
			{
				return;
			}
		} 
		else 
		{
			return;
		}

		// Slapped sets 100, so from then on only the Rigidbody's gravity moves the fly.
		if(fly_state == 100)
		{
			return;
		}

		if (fly_state == 0) 
		{
			time += Time.deltaTime;
		}

		// time grows only while hovering and is reset here, so a new flight starts after stayTime
		// seconds of rest.
		if(time > stayTime)
		{
			FlyToNewTarget ();
			time = 0;
		}

		if (fly_state == 1) 
		{
			float dist_x;
			float dist_y;
			float dist;
			dist_x = targetPos.x - transform.position.x;
			dist_y = targetPos.y - transform.position.y;
			dist = Mathf.Pow ((dist_x * dist_x) + (dist_y * dist_y), 0.5f);

			// Scales the offset down to a step of length speed; for example, a target 3 units away
			// at speed 0.1 is reached in about 30 frames.
			dist_x = speed * dist_x / dist;
			dist_y = speed * dist_y / dist;

			transform.position = new Vector3 (transform.position.x + dist_x, transform.position.y + dist_y, 0f);

			// When the fly is within one step of the target, it snaps onto the target, switches to
			// hovering and stops the buzzing sound.
			if (dist <= speed) {
				fly_state = 0;
				this.GetComponent<Animator>().SetInteger("state",fly_state);
				transform.position = targetPos;
				GetComponent<AudioSource>().Stop();
			}

			// Turns the fly to face its heading, so equal x and y steps upward give -45 degrees;
			// when dist_y is zero the rotation is left as it was.
			if (dist_y > 0) 
			{
				transform.rotation = Quaternion.Euler (new Vector3 (0f, 0f, -Mathf.Atan (dist_x / dist_y) * Mathf.Rad2Deg));
			}
			if (dist_y < 0) 
			{
				transform.rotation = Quaternion.Euler (new Vector3 (0f, 0f, 180f - Mathf.Atan (dist_x / dist_y) * Mathf.Rad2Deg));
			}
		}
	}
		
	void FlyToNewTarget()
	{
		fly_state = 1;
		this.GetComponent<Animator> ().SetInteger ("state", fly_state);
		float rand_x = Random.Range (-xLimit,xLimit);
		float rand_y = Random.Range (yLimit.x, yLimit.y);
		// Redraws each coordinate until the fly moves at least minFlyDistance along that axis from
		// where it is now.
		while(Mathf.Abs(rand_x-transform.position.x) < minFlyDistance)
		{
			rand_x = Random.Range (-xLimit,xLimit);
		}
		while(Mathf.Abs(rand_y-transform.position.y) < minFlyDistance)
		{
			rand_y = Random.Range (yLimit.x, yLimit.y);
		}

		targetPos = new Vector2 (rand_x,rand_y);
		GetComponent<AudioSource>().Play();
		GetComponent<AudioSource>().volume = PlayerPrefs.GetInt("Effect");
		stayTime = Random.Range (stayRange.x, stayRange.y);
	}

	//WHEN SLAPPED
	public void Slapped()
	{
		if (GameObject.Find ("GameManager")) 
		{
			if (coins == true) 
			{
				GameObject.Find ("GameManager").GetComponent<GameManagerScript> ().addCoins (1);
			}

			GameObject.Find ("GameManager").GetComponent<GameManagerScript> ().setFlyCount (GameObject.Find ("GameManager").GetComponent<GameManagerScript> ().flyCount - 1);
		}
		alive = false;
		fly_state = 100;
		GetComponent<Rigidbody2D> ().gravityScale = 2.0f;
	}
}

using UnityEngine;

/// <summary>
/// The swatter the player swings: a touch sends its head to the point, it slaps down there, and
/// every live fly under it is slapped; a slap that hits none is a missed shot.
/// </summary>
public class SwatterScript : MonoBehaviour {
	// Swatter 1's row in ShopManager: size, speed, rotate speed and centre distance.
	public float swatterSize = 0.65f;
	public float swatterSpeed = 100f;
	public float rotateSpeed = 1.5f;
	public float swatterCenterFar = 2.72f;

	//0 = Rest
	//1 = Move
	//2 = Slap
	int swing_state;
	Vector3 targetPos;
	float angle;

	void Start ()
	{
		// ShopManager saves the equipped swatter's stats, so it is still in hand after a restart.
		if (PlayerPrefs.HasKey ("SwatterSize")) swatterSize = PlayerPrefs.GetFloat ("SwatterSize");
		if (PlayerPrefs.HasKey ("SwatterSpeed")) swatterSpeed = PlayerPrefs.GetFloat ("SwatterSpeed");
		if (PlayerPrefs.HasKey ("SwatterRotate")) rotateSpeed = PlayerPrefs.GetFloat ("SwatterRotate");
		if (PlayerPrefs.HasKey ("SwatterCenterFar")) swatterCenterFar = PlayerPrefs.GetFloat ("SwatterCenterFar");

		GetComponentInChildren<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Sprites/Swatter/Swatter-" + PlayerPrefs.GetInt ("CurrentSwatter", 1));
	}

	void Update ()
	{
		if (GameObject.Find ("MenuManager").GetComponent<MenuManager> ().onGame == false)
		{
			return;
		}

		// The head is swatterCenterFar above the swatter's position, so that is where it must be.
		if (swing_state == 0 && Input.GetMouseButtonDown (0))
		{
			Vector3 touchPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			targetPos = new Vector3 (touchPos.x, touchPos.y - swatterCenterFar, 0f);
			swing_state = 1;
		}

		if (swing_state == 1)
		{
			transform.position = Vector3.MoveTowards (transform.position, targetPos, swatterSpeed * Time.deltaTime);
			if (transform.position == targetPos)
			{
				swing_state = 2;
			}
		}
		else if (swing_state == 2)
		{
			// rotateSpeed is in turns a second; the slap lands once the swatter lies flat at 90.
			angle = Mathf.MoveTowards (angle, 90f, rotateSpeed * 360f * Time.deltaTime);
			transform.rotation = Quaternion.Euler (new Vector3 (angle, 0f, 0f));
			if (angle == 90f)
			{
				Slap ();
				RESET ();
			}
		}
	}

	void Slap ()
	{
		Vector2 head = new Vector2 (transform.position.x, transform.position.y + swatterCenterFar);
		bool hit = false;
		foreach (GameObject fly in GameObject.FindGameObjectsWithTag ("Fly"))
		{
			if (fly.GetComponent<FlyScript> ().alive && Vector2.Distance (fly.transform.position, head) <= swatterSize)
			{
				fly.GetComponent<FlyScript> ().Slapped ();
				hit = true;
			}
		}
		if (!hit)
		{
			GameObject.Find ("GameManager").GetComponent<GameManagerScript> ().MissedShot ();
		}
	}

	// Ends any swing and puts the swatter back at rest, upright, where MenuManager slides it.
	public void RESET ()
	{
		swing_state = 0;
		angle = 0f;
		transform.position = new Vector3 (0f, -6.5f, 0f);
		transform.rotation = Quaternion.Euler (new Vector3 (0f, 0f, 0f));
	}
}

using UnityEngine;

public class FlyFurnaceScript : MonoBehaviour{
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Any collider tagged "Fly" entering this off-screen zone is destroyed; other objects are left
    /// alone.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)//충돌
    {
        if (other.gameObject.tag == "Fly")
        {
            Destroy(other.gameObject);
            Debug.Log("Fly Killed");
        }
    }
}

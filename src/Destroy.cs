using UnityEngine;

public class Destroy : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
	private void OnCollisionEnter2D(Collision2D col)
	{
		if (col.gameObject.tag == "Enemycar") //detect if an enemy car hit this object
			{
			// This object removes enemy cars that reach it, so they do not pile up off screen.
			Destroy(col.gameObject); //destroy the enemy car.
		}
	}
}

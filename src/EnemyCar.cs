using UnityEngine;

/// <summary>
/// With a positive speed this moves the car up its local y axis, so its rotation sets the direction
/// of travel.
/// </summary>
public class EnemyCar : MonoBehaviour
{
	// constructing the speed of enemy's car
    public float speed = 70f;
	// Start is called before the first frame update
	void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
		//moving the enemy car along the Y-axis
		transform.Translate(new Vector3(0,1,0) * speed * Time.deltaTime);
    }
}

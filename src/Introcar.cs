using UnityEngine;

/// <summary>
/// Same steering as CarController, but with no collision or sound handling, for the title scene.
/// </summary>
public class Introcar : MonoBehaviour
{
	public float carSpeed;
	public float maxspeed;
	private Vector3 position;
	public int maxPos = 2;

	void Start()
	{
		// Keeps the screen awake, since tilting gives no touch input.
		Screen.sleepTimeout = SleepTimeout.NeverSleep; 
		position = transform.position;
	}

    void Update()
    {
		Move();
		//fix the player car to screen
		position = transform.position;
		position.x = Mathf.Clamp(position.x, -2.44f, 2.44f);
		transform.position = position;
	}

	public void Move()
	{
		//using acceleromotor sensor to shift the position of the player right and left.
		 float hor = Input.acceleration.x;
		Debug.Log("X = " + hor);
		// Tilt within 0.1 either side is ignored as hand tremor.
		if (hor < -0.1f)
		{
			transform.Translate(-carSpeed * Time.deltaTime, 0, 0);
		}
		else if (hor > 0.1f)
		{
			transform.Translate(carSpeed * Time.deltaTime, 0, 0);
		}
		else 
		{
			maxspeed = 0;
		}
	}
}

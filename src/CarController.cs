using UnityEngine;

public class CarController : MonoBehaviour
{
	public float carSpeed;
	public float maxspeed;
	public Ui uimanage;
	public Audio am;
	private Vector3 position;
	public int maxPos = 2;
	private int death;

    void Start()
    {
		// Keeps the screen awake, since tilt steering gives no touch input to reset the sleep
		// timer.
		Screen.sleepTimeout = SleepTimeout.NeverSleep; 
		am.gameover.Stop();
		am.carSound.Play();
		position = transform.position;
	}

    void Update()
    {
		Move();
		//fix the player car to screen
		position = transform.position;
		// Keeps the car within the same x range that CarSpawn uses, so the player can always reach
		// every lane.
		position.x = Mathf.Clamp(position.x, -2.44f, 2.44f);
		transform.position = position;
    }

	public void Move()
	{
		//using acceleromotor sensor to shift the position of the player right and left.
		 float hor = Input.acceleration.x;
		Debug.Log("X = " + hor);
		// A dead zone of 0.1 on each side keeps small tremors in the hand from moving the car.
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
	private void OnCollisionEnter2D(Collision2D col) //when the enemy car hit the player car.
	{
		if (col.gameObject.tag == "Enemycar")
		{
			Destroy(gameObject);
			am.carSound.Stop();
			am.gameover.Play();
			uimanage.scoreStop();
			uimanage.gover();
		}
	}

}

using UnityEngine;

public class CarSpawn : MonoBehaviour
{
	public GameObject[] cars;
	int carNo;
	public Ui UIManage;
	float timer;
	public float delaytimer = .5f;
	public int maxPos = 2;
	void Start()
    {
		timer = delaytimer;
	}

	// Update is called once per frame
	void Update() //spawns the random enemy cars on the track
	{
		timer -= Time.deltaTime;
		if (timer < 0)
		{
			// Cars appear at a random x within the road bounds, at the spawner's own height.
			Vector3 temp = new Vector3(Random.Range(-2.44f, 2.44f), transform.position.y, transform.position.z);
			// The upper bound is exclusive, so this picks indexes 0 to 4 and needs at least five
			// prefabs in cars.
			carNo = (Random.Range(0, 5));
			Instantiate(cars[carNo], temp, transform.rotation);
			timer = delaytimer;
		}
	}
	
}

using UnityEngine;

public class Title : MonoBehaviour
{
	//constructing the canvas to determine exit
	public Canvas Exit;
    // Start is called before the first frame update
    void Start()
    {
		Exit.gameObject.SetActive(false);
	}

    // Update is called once per frame
    void Update()
    {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Exit.gameObject.SetActive(true);
			Time.timeScale = 0f;
		}
	}
}

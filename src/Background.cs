using UnityEngine;

public class Background : MonoBehaviour
{
	public Audio manage;
	public Ui uimanage;
	public Canvas exit;
    // Start is called before the first frame update
    void Start()
    {
		exit.gameObject.SetActive(false);
	}

    // Update is called once per frame
    void Update()
    {
		// Stopping time here also freezes every Update that scales by Time.deltaTime, until
		// something sets timeScale back.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			exit.gameObject.SetActive(true);
			Time.timeScale = 0f;
			manage.carSound.Stop();
		}
	}
}

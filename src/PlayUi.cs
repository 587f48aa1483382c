using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayUi : MonoBehaviour
{
	public Canvas Exit;
	private float time = 0f;

	// Start is called before the first frame update
	void Start()
    {
		Exit.gameObject.SetActive(false);
        
    }

    // Update is called once per frame
    void Update()
    {
		time = time + Time.deltaTime;
		Debug.Log("Time:" + time);
		// Opening the prompt freezes time, and No restores it.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Exit.gameObject.SetActive(true);
			Time.timeScale = 0f;
		}
    }

	public void Play()
	{
		// Resets timeScale first, since the exit prompt or a menu may have left it at 0 and it
		// persists across scene loads.
		Time.timeScale = 1f;
		SceneManager.LoadScene("Level1");
	}

	public void Yes()
	{
		Application.Quit();
	}

	public void No()
	{
		Exit.gameObject.SetActive(false);
		Time.timeScale = 1f;
	}
}

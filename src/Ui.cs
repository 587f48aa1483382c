using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Ui : MonoBehaviour
{
	public Canvas menu;
	public Canvas Gameover;
	public Text scoreText;
	public Text finalscore;
	public Text HighScore;
	private int score; //play score
	private int fscore; //final score
	private int highscore; //highscore
	public bool triggernow;
	public bool gameovernow;
	private bool gameovercanvas;
	public bool Addscore = true;
	public Audio am;
	public bool Stopscore;
	private string highScore = "HighScore";
    // Start is called before the first frame update
    void Start()
    {
		menu.gameObject.SetActive(false);
		Gameover.gameObject.SetActive(false);
		HighScore.gameObject.SetActive(false);
		score = 0;
		fscore = 0;
		highscore = 0;
		highscore = PlayerPrefs.GetInt(highScore, 0); //defuault = 0.
		// Both scores start after 1 second and then rise by one every 0.9 seconds of scaled time,
		// so they stop whenever timeScale is 0.
		InvokeRepeating("scoreUpdate", 1.0f, 0.9f);
		InvokeRepeating("fscoreupdate", 1.0f, 0.9f);
		triggernow = false;
		}

    // Update is called once per frame
    void Update()
    {
		scoreText.text = "Score: " + score;
		// The saved high score is replaced as soon as the running score passes it, not only at
		// game over.
		if (fscore > highscore) //when score > highscore it will indicate new highscore and the highscore shown in the gameover canvas
		{
			HighScore.gameObject.SetActive(true);
			highscore = fscore;
			PlayerPrefs.SetInt(highScore, highscore);
			PlayerPrefs.Save();
			HighScore.text = " New High Score: " + highscore;
			
		}
			// This text refreshes every frame, so it always shows the current fscore.
			finalscore.text = "Final Score: " + fscore;
    }
	
	void scoreUpdate()
	{
		score++;
	}

	void fscoreupdate()
	{
		fscore++;
	}

	/// <summary>
	/// Neither flag is read by the counters, so they keep running while time flows.
	/// </summary>
	public void scoreStop()
	{
		Addscore = false;
		Stopscore = true;
	}

	public void Menu()
	{
		triggernow = true;
		menu.gameObject.SetActive(true);
		scoreStop();
		Time.timeScale = 0f;
		am.carSound.Stop();
	Gameover.gameObject.SetActive(false);
	}

	public void resume()
	{
		am.carSound.Play();
		Time.timeScale = 1f;
		menu.gameObject.SetActive(false);
		Gameover.gameObject.SetActive(false);
}
	/// <summary>
	/// Adds one last point to each score before freezing time; the high score sound plays only if
	/// that point lifts fscore above the saved best.
	/// </summary>
	public void gover()
	{
		am.gameover.Play();
		am.highscore.Stop();
		scoreUpdate();
		fscoreupdate();
		Time.timeScale = 0f;
		Gameover.gameObject.SetActive(true);
		menu.gameObject.SetActive(false);
		if (fscore > highscore)
		{
			// PlayDelayed counts in unscaled audio time, so it still plays while the game is
			// frozen.
			am.highscore.PlayDelayed(2.5f);
		}
	}
	public void Play()
	{
		Time.timeScale = 1f;
		SceneManager.LoadScene("Level1");
	}
	public void Title()
	{
		// Resets timeScale, since the menu or game-over canvas left it at 0.
		Time.timeScale = 1f;
		SceneManager.LoadScene("Title");
	}
	public void Exit()
	{
		Application.Quit();
	}
}

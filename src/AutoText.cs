using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AutoText : MonoBehaviour
{
	//initialise the string for the first canvas, the instruction canvas
	string str = "Use the accelerometer sensor to dodge \nfrom other cars." + "\n\n\n\n\n\n\n\t\t\tTap to play...";
	/// <summary>
	/// Static, so the count carries over scene reloads and is shared by every AutoText in the
	/// scene.
	/// </summary>
	public static float timer;
	public static bool timeStarted;
    // Start is called before the first frame update
    void Start()
    {
		timeStarted = true;
		//start typing the characters
		StartCoroutine("AutoType");
	}

	void Update()
	{
		if (timeStarted)
		{
			timer += Time.deltaTime;
		}
	}
	//type the instruction into the text one character at a time
	IEnumerator AutoType()
	{
		Text text = GetComponent<Text>();
		text.text = "";
		foreach (char letter in str)
		{
			text.text += letter;
			yield return new WaitForSeconds(0.05f);
		}
	}
	//converting the time it plays in the game into minute and seconds
	void OnGUI()
	{
		// For example, 125.4 seconds splits into 2 minutes and 5 seconds and shows as "02:05".
		int minutes = Mathf.FloorToInt(timer / 60F);
		int seconds = Mathf.FloorToInt(timer - minutes * 60.0f);
		string niceTime = string.Format("{0:00}:{1:00}", minutes, seconds);

		GUI.Label(new Rect(40, 10, 250, 100), niceTime);
	}

}

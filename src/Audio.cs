using UnityEngine;

public class Audio : MonoBehaviour
{
	private AudioSource[] sounds;
	public AudioSource carSound;
	public AudioSource highscore;
	public AudioSource gameover;

	// Start is called before the first frame update
	void Start()
    {
		//initialise all the audio source in the game.
		sounds = GetComponents<AudioSource>();
		// The order of the AudioSource components on this object decides which slot each sound
		// gets, so there must be at least three.
		carSound = sounds[0];
		highscore = sounds[1];
		gameover = sounds[2];
	}

    // Update is called once per frame
    void Update()
    {
        
    }
}

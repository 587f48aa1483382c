using UnityEngine;

public class track : MonoBehaviour
{
	//seemless track to create an illusion effect that the player is driving on an infinite road.
	Vector2 offset;
	float speed = 1f;
	void Start()
    {
        
    }

    void Update()
    {
		// Time.time keeps growing, so the texture needs to wrap for the road to scroll without
		// end.
		offset = new Vector2(0f, Time.time * speed);
		this.GetComponent<Renderer>().material.mainTextureOffset = offset;
	}

}

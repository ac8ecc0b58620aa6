/*
 * Cross-fades to named animation clips, and from the first such request on lets a held left mouse
 * drag orbit the camera around this object.
 */
using UnityEngine;

public class AniMotion : MonoBehaviour
{

	public Animation _Animation;
	public Transform camera;
	private bool start;

	private float nowX, nowY;
	private float scale;


	public void anim(string motion){
		
		if(start == false){
			start = true;
			scale = Screen.width/1280f;
			GetComponent<AudioSource>().Play();
		}
		_Animation.CrossFade(motion);
	}

	void Start ()
	{

	}

	void Update ()
	{
		if(start){
			if(Input.GetMouseButtonDown (0))
			{
				nowX = Input.mousePosition.x;
			}
			else if(Input.GetMouseButton (0))
			{
				float dirX = nowX - Input.mousePosition.x;
				// A leftward drag gives positive dirX; at width 1920, scale is 1.5, so a 60-pixel
				// drag turns 60/6/1.5 ≈ 6.7 degrees.
				camera.RotateAround(transform.position, Vector3.up, (dirX/6)/scale);
					
				nowX = Input.mousePosition.x;
			}
		}
	}
}

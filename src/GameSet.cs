using UnityEngine;

public class GameSet : MonoBehaviour {

	// Tag of the piece being dragged, "" when none is.
	public static string clicked = "";
	// Pieces still to place.
	public static int clear;
	private static GameSet instance;

	// 0 click, 1 picked up, 2 placed, 3 missed, 4 puzzle clear.
	public AudioClip[] sounds;
	public AniMotion animal;
	public string motion;

	void Start () {
		instance = this;
		clicked = "";
		clear = FindObjectsOfType<PuzzleDrag>().Length;
	}

	public static GameSet GetInstance(){
		return instance;
	}

	public void SoundPlay(int num){
		GetComponent<AudioSource>().PlayOneShot(sounds[num]);
	}

	// The animal starts moving once the last piece is placed.
	public void PuzzleClear(){
		animal.anim(motion);
	}
}

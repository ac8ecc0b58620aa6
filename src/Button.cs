/*
 * Plays sound 0 through the shared singleton, then loads the Menu scene.
 */
using UnityEngine;

public class Button : MonoBehaviour {
	
	public void Exit(){
		GameSet.GetInstance().SoundPlay(0);
		Application.LoadLevel("Menu");
	}
}

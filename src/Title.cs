/*
 * Shows a title image once: after a click or a delay it fades to black, then out, and removes
 * itself.
 */
using UnityEngine;
using System.Collections;

public class Title : MonoBehaviour {
	private float delayTime;

	void Start () {
		if(MainSet.StartFlag == 1){
			Destroy(gameObject);
		}
	}

	void Update () {
		// Adds the fixed physics step on each rendered frame, so the threshold of 3 follows the
		// frame count rather than real time.
		delayTime += Time.fixedDeltaTime;

		if(Input.GetMouseButtonDown(0) || delayTime > 3){
			// One fade only: Update stops, the coroutine runs on.
			enabled = false;
			StartCoroutine(End());
		}
	}

	IEnumerator End(){
		Debug.Log("start");
		// Setting the flag at the start of the fade makes a reloaded scene drop the title in
		// Start.
		MainSet.StartFlag = 1;
		GetComponent<UnityEngine.UI.Image>().CrossFadeColor(Color.black, 0.2f, false, false);
		yield return new WaitForSeconds(0.2f);
		GetComponent<UnityEngine.UI.Image>().CrossFadeAlpha(0, 0.2f, false);
		yield return new WaitForSeconds(0.2f);
		Destroy(gameObject);
	}
}

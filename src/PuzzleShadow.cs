using UnityEngine;

public class PuzzleShadow : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Shown at full texture size and sent behind its siblings so pieces draw on top.
		GetComponent<UnityEngine.UI.Image>().SetNativeSize();
		transform.SetAsFirstSibling();
	}
}

using UnityEngine;
using Soomla.Store;

public class MainSet : MonoBehaviour {

	// 0 until the title has been shown, then 1.
	public static int StartFlag;

	void Start () {
		SoomlaStore.Initialize(new Payment());
	}
}

/*
 * Animates one burst particle, one step every 0.02 seconds: it drifts in a random direction,
 * grows, turns by a fixed random angle and fades until destroyed.
 */
using UnityEngine;
using System.Collections;

public class SetEvent : MonoBehaviour {

	float posX, posY;
	float wayX, wayY;
	double width, height;
	float alpha, alphaPlus;
	int rotateZ;

	void Start () {
		// Integer division, so at width 1280 the start size is 16.
		width = Screen.width/80;
		height = Screen.width/80;
		alpha = 255;
		// Integer Random.Range excludes the maximum, so alphaPlus is 3 to 6.
		alphaPlus = Random.Range(3, 7);

		posX = transform.position.x;
		posY = transform.position.y;
		wayX = Random.Range(-20, 20)/10f;
		wayY = Random.Range(-20, 20)/10f;
		wayX = wayX * (Screen.width/1280f);
		wayY = wayY * (Screen.height/800f);
		rotateZ = Random.Range(-5, 5);

		StartCoroutine(Move());
	}

	IEnumerator Move(){
		posX += wayX;
		posY += wayY;
		width = width*1.02;
		height = height*1.02;

		alpha -= alphaPlus;
		// With alphaPlus 5, alpha drops below 50 on step 42, about 0.84 seconds in.
		if(alpha < 50){
			Destroy(gameObject);
		}

		GetComponent<UnityEngine.UI.Image>().color = new Color(1.0f, 1.0f, 1.0f, alpha/150f);
		GetComponent<RectTransform>().position = new Vector2(posX, posY);
		transform.eulerAngles = transform.eulerAngles + new Vector3(0, 0, rotateZ);
		GetComponent<RectTransform>().sizeDelta = new Vector2((float)width, (float)height);
		yield return new WaitForSeconds(0.02f);
		// Each step starts a new coroutine instead of looping.
		StartCoroutine (Move ());
	}
}

/*
 * Press enlarges the button to 1.1; release restores scale 1, plays the click sound when it is
 * enabled, and opens a store page.
 */
using UnityEngine;

public class ButtonGD2 : MonoBehaviour {
	void OnMouseDown() {
		transform.localScale = Vector3.one * 1.1f;
	}
	void OnMouseUp() {
		if(GamePlay._iSound == 1){
			audio.Play();
		}
		transform.localScale = Vector3.one * 1f;
		Application.OpenURL("market://details?id=com.pelvetro.GalaxyDefense.Transformers.TowerDefense");
	}
}

/*
 * Opens a web page when a left click lands on this object's own 2D collider.
 */
using UnityEngine;

public class Title_PrivacyLink : MonoBehaviour{
	Vector2 tp; Collider2D col;
	void Update (){
		if(Input.GetMouseButtonDown(0) == true){
			tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			col = Physics2D.OverlapPoint(tp);
			// OverlapPoint returns a single collider, so another collider at the same point may be
			// returned instead.
			if(col != null && col.gameObject == gameObject){
				Application.OpenURL("https://samplestudio.example/unity/privacy");
			}
		}
	}
}

/*
 * Creates the GameManager and SonManager objects from Resources prefabs on Awake whenever their
 * static instances are still unset.
 */
using UnityEngine;

public class CheckGameManager : MonoBehaviour {
	void Awake () {
		
		if (GameManager.me == null ) {
			
			var obj = ( GameObject )Instantiate (Resources.Load("GameManager"));
			// Renaming drops the "(Clone)" suffix that Instantiate adds.
			obj.name = "GameManager";
			
		}
		
		if (Sonman.me == null ) {
			
			var obj = ( GameObject )Instantiate (Resources.Load("SonManager"));
			obj.name = "SonManager";
			obj.SetActive(true);
			
		} 
	}
}

/*
 * Loads the scene named in scene a tenth of a second after starting.
 */
using UnityEngine;
using System.Collections;

public class SkipScene : MonoBehaviour {
	public string scene;
	IEnumerator Start(){
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel(scene);
	}

	void Update () {
	
	}
}

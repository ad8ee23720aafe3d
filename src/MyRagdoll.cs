/*
 * Dissolves a dead body: after timeOut seconds it steps the skin's _SliceAmount from 0 to 0.99 in
 * 100 steps, 0.03 s apart, then destroys the object.
 */
using UnityEngine;
using System.Collections;

public class MyRagdoll : MonoBehaviour {
	public ZombieMaterial skin;
	public int timeOut= 2;
	void Start () {
		StartCoroutine(fadeOut());
	}
	IEnumerator fadeOut(){
		yield return new WaitForSeconds(timeOut);
		skin.renderer.material.SetFloat("_SliceAmountt",1f);
		for(float i = 0; i < 100;i++){

			skin.renderer.material.SetFloat("_SliceAmount",i/100f);
			yield return new WaitForSeconds(0.03f);
		}
		Destroy(gameObject);
	}
}

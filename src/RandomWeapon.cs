/*
 * At start, activates one randomly chosen entry of weapons and leaves the rest as they are.
 */
using UnityEngine;

public class RandomWeapon : MonoBehaviour {

	public GameObject[] weapons;
	void Start () {
		int num = Random.RandomRange(0,weapons.Length);
		weapons[num].SetActive(true);
	}

	void Update () {
	
	}
}

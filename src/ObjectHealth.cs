using UnityEngine;

public class ObjectHealth : MonoBehaviour {
	public int health;
	public GameObject destroyedPrefab;
	public bool isPLayer;
	public UITexture glass;

	int startHealth;
	MissionManager room;

	/// <summary>
	/// Called through SendMessage; health can go below zero.
	/// </summary>
	void DoDamage(int damage){
		health-=damage;
		if(glass && isPLayer){
			// Glass becomes opaque as health drops: half health gives alpha 0.5.
			glass.alpha = 1f - (health*1f/startHealth);
		}
		if(!isPLayer){
			room.UpdateObjectHealth(health*1f/startHealth);
		}
		// Only the hit that takes health to zero or below spawns the wreck and fails the mission.
		if(health<=0 && health+damage>0){
			if(destroyedPrefab){
				Instantiate(destroyedPrefab,transform.position,transform.rotation);
			}
			room.MissionFailed();
		}
	}
	void Start () {
		room = GameObject.FindGameObjectWithTag("Room").GetComponent<MissionManager>();
		startHealth = health;
	}

}

using UnityEngine;

/// <summary>
/// The mission scene's manager, tagged "Room": shows the protected object's remaining health and
/// the mission-failed panel.
/// </summary>
public class MissionManager : MonoBehaviour {

	[System.Serializable]
	public class UI{
		public UISlider objectHealth;
		public GameObject missionFailed;
	}
	public UI ui;

	public void UpdateObjectHealth(float part){
		ui.objectHealth.value = part;
	}

	public void MissionFailed(){
		ui.missionFailed.SetActive(true);
	}
}

/*
 * Holds two inspector-filled arrays of Data_QuestMission and has no logic of its own.
 */
using UnityEngine;

public class MissionManager : MonoBehaviour {

	public Data_QuestMission[] clasicalMission; //经典模式任务
	public Data_QuestMission[] outlastMission;//无尽模式任务
	

}

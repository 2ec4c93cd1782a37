/*
 * Spawns the prefab at the given index at this object's position. When the array is missing, too
 * short or holds null at that slot, it logs an error instead and spawns nothing.
 */
using UnityEngine;

public class Me_CreateEffect : MonoBehaviour {
	public Transform[] EffectPrefabs;

	public void TryCreateDeadEff(int index) {
		Transform[] prefabs = EffectPrefabs;
		if (prefabs != null) {
			if (prefabs.Length <= index) {
				Debug.LogError(this.gameObject.name + " DeadEff Length leff :" + index);
			}else if (prefabs[index] == null) {
				Debug.LogError(this.gameObject.name + " DeadEff[" + index + "] is null");
			}else {
				Instantiate(prefabs[index], transform.position, Quaternion.identity);
			}
		}else {
			Debug.LogError(this.gameObject.name + " has no deadeff[" + index + "]");
		}
	}

}

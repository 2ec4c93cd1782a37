/*
 * From Awake, starts an endless coroutine that waits startWait, then spawns waves of 10 random
 * prefabs at this object's position. Each spawn is followed by a random pause between spawnWaitMin
 * and spawnWaitMax, and each wave by waveWait.
 */
using UnityEngine;
using System.Collections;

public class NewEnemy : MonoBehaviour {
	public GameObject[] enemy;
	public float rate;

	public float startWait;
	public float spawnWaitMin;
	public float spawnWaitMax;
	public float waveWait;

	public float speedMin = 0.5f;
	public float speedMax = 1.0f;

	// Use this for initialization
	void Awake () {
		//Start our co-routine 
		StartCoroutine(SpawnWaves());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator SpawnWaves() {

		yield return new WaitForSeconds(startWait);
		//Loop forever
		while (true) {
			for (int i = 0; i < 10; i++) {
				// The integer Random.Range excludes its upper bound, so any index is valid, but
				// the array needs at least one prefab.
				GameObject clone = Instantiate(enemy[Random.Range(0, enemy.Length)], 
				                                           new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z), 
				                                           Quaternion.identity);
				yield return new WaitForSeconds(Random.Range(spawnWaitMin, spawnWaitMax));
			}
			
			yield return new WaitForSeconds(waveWait);
		}
	}

}

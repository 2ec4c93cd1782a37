/*
 * Spawns the story object at this position only while the "storyon" key reads 0, then sets it to 1
 * so later starts skip it.
 */
using UnityEngine;

public class StratStory : MonoBehaviour {

	public GameObject story;

	// Use this for initialization
	void Start ()
    {
         if (PlayerPrefs.GetInt("storyon") == 0)
        { 
           Instantiate(story, transform.position, Quaternion.identity);
           
            //设置为1，表示不第一次启动
            PlayerPrefs.SetInt("storyon", 1);
            
        }

    }
	


}

/*
 * Shows the settings panel. GetOrCreateInstance loads the SetUp prefab from Resources, parents it
 * under the UI Root object and keeps one panel through a static reference. On Start the panel
 * matches its sound icons to AudioListener.volume and hooks up the sound and back buttons. The
 * sound button toggles the global volume and records the choice in PlayerPrefs; the back button
 * plays the exit animation, destroys the panel and fires onClickBack.
 */
using UnityEngine;
using System;

public class UISetUp : MonoBehaviour
{
    #region 变量
    public GameObject soundOn;
    public GameObject soundOff;
    static UISetUp _instance = null;
    public Action onClickBack;
    public GameObject soundbutton;
    public GameObject backbutton;
    public UILabel label_sound;
    #endregion

    #region 公共函数
    public static UISetUp GetInstance()
    {
        return _instance;
    }
    public static UISetUp GetOrCreateInstance(){
        // After the panel is destroyed, Unity's overloaded null check makes _instance compare
        // equal to null, so the next call builds a new panel.
        if (_instance == null) {
			GameObject prefab=Resources.Load<GameObject>("SetUp");
			if (prefab) {
				GameObject go=UnityEngine.Object.Instantiate(prefab);
				GameObject root = GameObject.Find("UI Root");
				go.transform.parent = root.transform;
				go.transform.localScale = Vector3.one;
				if(go)
				{
                    _instance =go.GetComponent<UISetUp>();
				}
				// Outside the Main_level scene the panel takes the root's layer, is scaled up to
				// 1.5 and is centred.
				if(!Application.loadedLevelName.Equals("Main_level"))
				{
					NGUITools.SetLayer(go, root.layer);
					go.transform.localScale = new Vector3(1.5f,1.5f,0);
					go.transform.localPosition = Vector3.zero;
				}
			}
			else
			{
				Debug.LogError("没有在resoures里面找到prefab SetUp");
			}
		}
		return GetInstance ();
    }
    #endregion

    #region 私有函数
    void Start()
    {
        if (AudioListener.volume == 0)
        {
            soundOn.SetActive(false);
            soundOff.SetActive(true);
        }
        else
        {
            soundOn.SetActive(true);
            soundOff.SetActive(false);
        }
        if (soundbutton)
        {
            UIEventListener.Get(soundbutton).onClick += OnClickSound;
        }else{
            Debug.LogError("请指派声音按钮");
        }

        if (backbutton)
        {
            UIEventListener.Get(backbutton).onClick += OnClickBack;
        }
        else
        {
            Debug.LogError("请指派返回按钮");
        }
        RefreshSetBtnSoundLable();
    }

    private void OnClickBack(GameObject go)
    {
        Animation an=GetComponent<Animation>();
        if(an==null)
        {
            Debug.LogError("SetUp界面上应该有一个animation组建");
        }
        else
        {
            string aninName="UpgradeOut";
            AnimationState aState=an[aninName];
            an.Play(aninName);
            // Destruction waits for the clip length so the exit animation can finish.
            Destroy(this.gameObject, aState.length);
        }

        // This runs whether or not an Animation component was found.
        if (onClickBack!=null)
        {
            onClickBack();
        }
    }

    void OnClickSound(GameObject go)
    {
        if (AudioListener.volume == 0)
        {
            soundOn.SetActive(true);
            soundOff.SetActive(false);
            AudioListener.volume = 1;
            // audioOffOn holds 1 when muted and 0 when sound is on.
            PlayerPrefs.SetInt("audioOffOn", 0);
        }
        else
        {
            soundOn.SetActive(false);
            soundOff.SetActive(true);
            AudioListener.volume = 0;
            PlayerPrefs.SetInt("audioOffOn", 1);
        }
    }
    private void RefreshSetBtnSoundLable()
    {
        if (label_sound != null)
        {
            // The label reads OFF while PlayerSystem.PlaySound is true, naming what the button
            // would do, and ON otherwise.
            label_sound.text = PlayerSystem.PlaySound ? "OFF" : "ON";
        }
    }
    public void Btn_Restore()
    {
        Debug.Log("当点击了Restore");
        // This requires PlayerSystem.Instance to exist.
        PlayerSystem.Instance.iap.RestoreTransaction();
    }
    #endregion



}

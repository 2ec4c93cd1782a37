/*
 * Static fields shared between scenes for level names, mode and story switches, and flags that ask
 * a later screen to open something.
 */
using UnityEngine;

public class Global
{


    private static string _lastBattleLevelName;
    public static string lastBattleLevelName
    {
        get { return _lastBattleLevelName; }
        // Every assignment is logged before it is stored.
        set
        {
            Debug.Log("设置"+value);
            _lastBattleLevelName = value;
        }
    }


    public static string loadName;


    public static bool xuanZheMoshi = true;
    public static bool showStory = true;


    public static bool needOpenUpgrade = false;
    public static bool needShowLevelModel = false;
    public static bool needShowNextLevel= false;
}

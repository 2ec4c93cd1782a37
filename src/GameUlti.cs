/*
 * Shared static helpers. They cover scene lookups, with the player and start point cached in
 * static fields, and null-checked setters for NGUI widgets. They also provide a step-table
 * time-scale lookup and progress queries over level, character and ride data. The upgrade checks
 * parse "type:amount" cost strings through GetPayTypeInt and compare the amounts with moneySys
 * balances. The last pair swaps NGUI colliders between 2D and 3D and updates the matching UICamera
 * and the panel's rigidbody to suit.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 一些比较常用的方法
/// </summary>
public static class GameUlti
{
    /// <summary>
    /// Holds the player object found by GetMeInLevel so the scene is not searched on every call.
    /// </summary>
    static GameObject meGO_ = null;
    /// <summary>
    /// Searches by full hierarchy path on every call, with no caching, so the path must match the
    /// scene layout exactly.
    /// </summary>
    public static Camera GetGameCam() {
        return GameObject.Find("MainCamGroup/Cam/CamShake/MainCamera/").GetComponent<Camera>();
    }

    public static Camera GetUICam() {
        return GameObject.Find("UI Root/Camera/").GetComponent<Camera>();
    }



    //----------------------------
    

    public static GameObject GetMeInLevel() {
        // The search runs again when the cached object is missing, destroyed (Unity's == null
        // covers both) or inactive. FindObjectOfType returns only active objects, so if none is
        // found the old inactive object is still returned.
        if (meGO_ == null || !meGO_.activeSelf) {
            Me me = GameObject.FindObjectOfType<Me>();
            if (me != null) {
                meGO_ = me.gameObject;
            }
        }
        return meGO_;
    }

    static GameObject startGo = null;

    public static GameObject GetStartPointInLevel() {
        
        // Once found, the start point stays cached for later calls; the leading "/" limits
        // GameObject.Find to a root object with that path.
        if (startGo==null) {
            startGo= GameObject.Find("/GameBegin/Begin/StartGame");
        }
        return startGo;
    }


    /// <summary>
    /// These helpers are extension methods on MonoBehaviour so a component can call
    /// this.TrySetSprite(...). The mono argument is not read; only the target is null-checked and a
    /// null target is logged.
    /// </summary>
    internal static void TrySetSprite(this MonoBehaviour mono,UISprite sprite,string spriteName){
        if (sprite!=null){
            sprite.spriteName=spriteName; 
        }else{
            Debug.LogError("try set null sprite");
        }
    }

    internal static void TrySetLabel(this MonoBehaviour mono,UILabel label,string text){
        if (label!=null){
            label.text=text; 
        }else{
            Debug.LogError("try set null label");
        }
    }
    internal static void TrySetGameObjectActive(this MonoBehaviour mono,GameObject go,bool isActive){
        if (go!=null){
            go.SetActive(isActive); 
        }else{
            Debug.LogError("try set null go");
        }
    }


    /// <summary>
    /// timeConfig is read as pairs [threshold, scale, threshold, scale, ...], and the scale of the
    /// first threshold greater than curTime is returned. With {10, 1, 20, 1.5}, a curTime of 5
    /// gives 1, 15 gives 1.5 and 25 falls through to the last element, 1.5. A null table gives 1.
    /// </summary>
    public static float GetTimeScale(float curTime, float[] timeConfig) {
        if (timeConfig != null) {
            for (var i = 0; i < timeConfig.Length; i += 2) {
                if (curTime < timeConfig[i]) {
                    return timeConfig[i+1];
                }
            }
            return timeConfig[timeConfig.Length-1];
        }
        return 1;
    }

    /// <summary>
    /// Checks only the direct children of parent, with no recursion, and returns the first exact,
    /// case-sensitive name match. A null parent or no match gives null.
    /// </summary>
    public static Transform FindChild(Transform parent, string name) {
        if (parent == null) {
            return null;
        }
        for (int i = 0, imax = parent.childCount; i < imax; ++i) {
            Transform t = parent.GetChild(i);
            if (t.name.Equals(name)) {
                return t;
            }
        }
        return null;
    }

    /// <summary>
    /// Calls SetActive only when the state actually changes; a null object is logged and left
    /// alone.
    /// </summary>
    public static void TrySetActive(this GameObject go, bool isActive) {
        if (go == null) {
            Debug.LogError("target go is null");
            return;
        }

        if (go.activeSelf != isActive) {
            go.SetActive(isActive);
        }
    }

    /// <summary>
    /// Returns its input unchanged.
    /// </summary>
    public static int GetZADifficultRandome(int luDifficult) {
        
        return luDifficult;
    }


    /// <summary>
    /// The classic mode counts as open once level "L5" has been finished at least once; missing
    /// level data logs an error and reports closed.
    /// </summary>
    public static bool IsClasicOpen() {
        string id = "L5";  //穷奇
        Data_LevelData data = Data_Util.GetLevelData(id);
        if (data==null) {
            Debug.LogError("leveldata is null:"+id);
            return false;
        }
        bool isClasicOpen = data.FinishCount > 0;

        return isClasicOpen;
    }

    /// <summary>
    /// Unlike IsClasicOpen, this checks the unlock flag of level "L15" rather than its finish
    /// count.
    /// </summary>
    public static bool IsOutlastOpen() {
        string id = "L15"; //雄黄
        Data_LevelData data = Data_Util.GetLevelData(id);
        if (data == null) {
            Debug.LogError("leveldata is null:" + id);
            return false;
        }
        return data.IsUnlock;
 
    }



    /// <summary>
    /// Returns the first character id from 1 to 6 that is still locked but passes CanUnlock, or -1
    /// when none does.
    /// </summary>
    public static int CharacterUnlockUntiped()
    {
        for (int i =1; i <= 6; i++) {
            Data_Character cData = Data_Util.GetCharacter(i.ToString());
            if (!cData.unlocked && cData.CanUnlock())
            {
                return i;
            }
        }

        return -1;    
    }


    /// <summary>
    /// True as soon as any character from 1 to 6 has IsNew set.
    /// </summary>
    public static bool HasNewCharacter() {
        for (int i = 1; i <= 6; i++) {
            Data_Character cData = Data_Util.GetCharacter(i.ToString());
            if (cData.IsNew) {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// 成功返回类型 和 $数量
    /// </summary>
    /// <param name="info"></param>
    /// <param name="type"></param>
    /// <param name="num"></param>
    public static void GetPayTypeInt(string info, ref int type, ref int num)
    {
        // Parses "prefix:amount". A prefix of "gold" or "1" sets type 1 and "dim" or "2" sets type
        // 2; any other prefix leaves type as the caller passed it. For example, "gold:100" gives
        // type 1 and num 100. A string without ":" is logged and both refs stay unchanged. A
        // non-numeric amount makes int.Parse throw.
        if (!info.Contains(":"))
        {
            Debug.LogError("货币信息有问题:"+info);
            return;
        }

        string[] parts = info.Split(':');
        if (parts[0].Equals("gold") || parts[0].Equals("1"))
        {
            type = 1;
        }
        else if (parts[0].Equals("dim") || parts[0].Equals("2"))
        {
            type = 2;
        }

        num = int.Parse(parts[1]);
        return;
    }


    /// <summary>
    /// 是否可以升级
    /// </summary>
    /// <returns></returns>
    public static bool HasUpgrateTip()
    {
        // Both checks run before they are combined, so neither result skips the other.
        bool res1 = HasCUpgrateTip();
        bool res2 = HasRUpgrateTip();

        return res1 || res2;
    }

    /// <summary>
    /// 是否有英雄升级
    /// </summary>
    /// <returns></returns>
    public static bool HasCUpgrateTip()
    {
        // The id passed here only fills the ref parameter; the caller keeps just the bool.
        int id = 1;
        return HasCUpgrateTip(ref id);
    }

    /// <summary>
    /// 是否有英雄升级,并返回那个英雄可以升级
    /// </summary>
    /// <param name="canUpdateID"></param>
    /// <returns></returns>
    public static bool HasCUpgrateTip(ref int canUpdateID) {

        // Checks characters 1 to 6 in order and stops at the first one that can afford an upgrade,
        // so canUpdateID is written only when true is returned.
        for (int i = 1; i <= 6; i++)
        {
            Data_Character character = Data_Util.GetCharacter(i + "");
            if (!character.unlocked)
            {
                continue;
            }

            int nowHP = character.curHPLevel;
            int maxHP = character.maxHPLevel;

            // The HP upgrade is checked before the skill upgrade. The type and num defaults of 1
            // and 0 stay in place if the cost cannot be parsed, and the balance is then compared
            // against 0.
            if (nowHP < maxHP)
            {
                string cost = character.GetHPLvUpCost();

                int type = 1;
                int num = 0;
                GetPayTypeInt(cost, ref type, ref num);

                // The parsed 1 or 2 is cast straight to MoneyType, so those enum values must match
                // the gold and dim currencies.
                MoneySystem.MoneyType moneyType = (MoneySystem.MoneyType)type;
                if ((PlayerSystem.Instance.moneySys.GetMoney(moneyType)) >= num)
                {
                    canUpdateID = int.Parse(character.id);
                    return true;
                }
            }

            // Character "1" is only checked for HP upgrades and skips the skill check.
            if (character.id.Equals("1")) {
                continue;
            }

            int nowSkill = character.curSkillLevel;
            int maxSkill = character.maxSkillLevel;

            if (nowSkill < maxSkill)
            {
                string cost = character.GetSkillLvUpCost();

                int type = 1;
                int num = 0;
                GetPayTypeInt(cost, ref type, ref num);

                MoneySystem.MoneyType moneyType = (MoneySystem.MoneyType)type;
                if (PlayerSystem.Instance.moneySys.GetMoney(moneyType) >= num)
                {
                    canUpdateID = int.Parse(character.id);
                    return true;
                }
            }
        }
        return false;
    }


    public static bool HasRUpgrateTip()
    {

        // Rides 1 to 3 are checked; a missing ride or an empty level-up cost is skipped, and
        // CostEnough alone decides affordability.
        for (int i = 1; i <= 3; i++)
        {
            Data_Ride ride = Data_Util.GetRide(i + "");
            if (ride == null)
            {
                continue;
            }

            string cost = ride.GetLevelUpCost();
            if (!string.IsNullOrEmpty(cost))
            {
                bool canUp = ride.CostEnough();
                if (canUp)
                {
                    return canUp;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Measures the player's vertical distance above the start point and tests it against each
    /// recorded [start, end] range, excluding both ends. With a range {100, 200}, a distance of 150
    /// gives true and 100 gives false.
    /// </summary>
    public static bool IsMeInJiangliGuan() {
        GameObject me = GameUlti.GetMeInLevel();
        if (me==null) {
            return false;
        }
        Vector3 pos=me.transform.position;
        float dis = pos.y - GameUlti.GetStartPointInLevel().transform.position.y;
        List<float[]> ranges =  LU2.CreateLU2.GetJiangLiLuRecord();
        for (var i = 0; i < ranges.Count; i++) {
            if (dis > ranges[i][0] && dis < ranges[i][1]) {
                return true;
            }
        }
        return false;
    }




    //切换 2d 3d 显示
    public static void To3D(GameObject[] gos)
    {
        // Gathers every BoxCollider2D under the given roots, inactive children included. The
        // Contains check drops duplicates that appear when one root is nested inside another.
        List<BoxCollider2D> bcis = new List<BoxCollider2D>(); ;
        for (var i = 0; i < gos.Length; i++)
        {
            BoxCollider2D[] bcis2 = gos[i].GetComponentsInChildren<BoxCollider2D>(true);
            for (var j = 0; j < bcis2.Length; j++)
            {
                if (!bcis.Contains(bcis2[j]))
                {
                    bcis.Add(bcis2[j]);
                }
            }
        }

        for (var i = 0; i < bcis.Count; i++)
        {
            BoxCollider2D b2d = bcis[i];

            GameObject go = b2d.gameObject;
            // Skips colliders whose layer has no UICamera, whose camera has event type None, or
            // whose camera uses World_2D; only UI cameras are switched.
            UICamera uiCam = UICamera.FindCameraForLayer(go.layer);
            if (uiCam == null)
            {
                continue;
            }
            if (uiCam.eventType == UICamera.EventType.None)
            {
                continue;
            }
            if (uiCam.eventType == UICamera.EventType.World_2D)
            {
                continue;
            }

            // The camera is switched to UI_3D, and the 2D collider's offset and size are copied
            // into the new BoxCollider's center and size. DestroyImmediate removes the 2D collider
            // within this call, so the 3D one can be added to the same object right away.
            uiCam.eventType = UICamera.EventType.UI_3D;
            Vector3 offset = b2d.offset;
            Vector3 size = b2d.size;
            NGUITools.DestroyImmediate(b2d);
            BoxCollider b3d = go.AddComponent<BoxCollider>();
            if (b3d != null)
            {
                b3d.size = size;
                b3d.center = offset;
                b3d.isTrigger = true;
            }

            NGUITools.SetDirty(go);
            // Unity does not allow 2D and 3D rigidbodies on one GameObject, so the panel's
            // Rigidbody2D is removed first. A kinematic Rigidbody without gravity is then added,
            // which lets it hold 3D colliders without being moved by physics.
            UIPanel panel = NGUITools.FindInParents<UIPanel>(go);
            if (panel != null)
            {
                if (panel.GetComponent<Rigidbody2D>() != null)
                {
                    NGUITools.DestroyImmediate(panel.GetComponent<Rigidbody2D>());
                }
                if (panel.GetComponent<Rigidbody>() == null)
                {
                    Rigidbody rigidbody = panel.gameObject.AddComponent<Rigidbody>();
                    rigidbody.isKinematic = true;
                    rigidbody.useGravity = false;
                }
            }
        }

    }


    public static void SwitchTo2D(GameObject[] gos) {

        List<BoxCollider> bcis = new List<BoxCollider>() ;
        foreach (GameObject go in gos) {
            BoxCollider[] bcis2 = go.GetComponentsInChildren<BoxCollider>(true);
            foreach (var b2 in bcis2) {
                if (!bcis.Contains(b2)) {
                    bcis.Add(b2);
                }
            }
        }

        // Loops over a snapshot array of the gathered colliders, since each one is destroyed
        // during the loop.
        foreach (var b3d in bcis.ToArray()) {

            GameObject go=b3d.gameObject;
            UICamera uiCam = UICamera.FindCameraForLayer(go.layer);
            if (uiCam == null) {
                continue;
            }
            if (uiCam.eventType == UICamera.EventType.None) {
                continue;
            }
            if (uiCam.eventType == UICamera.EventType.World_2D) {
                continue;
            }

            // The same camera filter as To3D applies, and the camera is switched to UI_2D. The 3D
            // center becomes the 2D offset, and the size's z value is dropped on conversion to
            // Vector2.
            uiCam.eventType = UICamera.EventType.UI_2D;
            Vector3 offset = b3d.center;
            Vector3 size = b3d.size;

            NGUITools.DestroyImmediate(b3d);
            
            BoxCollider2D b2d = go.AddComponent<BoxCollider2D>();
            b2d.size = size;
            b2d.offset = offset;
            b2d.isTrigger = true;
            
            NGUITools.SetDirty(go);

            UIPanel panel = NGUITools.FindInParents<UIPanel>(go);

            // Only the panel's 3D Rigidbody is removed, with the deferred Destroy; no Rigidbody2D
            // is added in its place.
            if (panel != null && panel.GetComponent<Rigidbody>() != null)
            {
                NGUITools.Destroy(panel.GetComponent<Rigidbody>());
            }
        }
    }

}

/*
 * Keeps three quest missions drawn from the data/missions table. They are saved in one PlayerPrefs
 * string of the form id:progress;id:progress;id:progress. The constructor rebuilds the saved
 * missions by id, fills any empty slot with a random unused mission, then restores progress.
 * CreateInstance must run before Instance is used.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 经典/限时模式的三个随机任务：随机、替换、保存进度
/// </summary>
public class RandomMissionManager
{
    const string SAVE_KEY = "RandomMissionManager";

    public static RandomMissionManager Instance { get; private set; }

    public static void CreateInstance()
    {
        if (Instance == null)
        {
            Instance = new RandomMissionManager();
        }
    }

    public Data_QuestMission[] endlessMissionDatas = new Data_QuestMission[3];

    /// <summary>
    /// Field initializers run before the constructor body, so rows are ready for CreateMission
    /// there. Column 0 is the id and column 1 the mission type.
    /// </summary>
    List<string[]> rows = Data_Util.LoadTable("data/missions");

    RandomMissionManager()
    {
        // An absent save splits to a single empty string, so slot 0 usually falls through to
        // RandomMission. With "5:12;7:", slots 0 and 1 get ids 5 and 7, and slot 2 is random.
        var saved = PlayerPrefs.GetString(SAVE_KEY, "").Split(';');
        for (int i = 0; i < endlessMissionDatas.Length; i++)
        {
            if (i < saved.Length)
            {
                endlessMissionDatas[i] = CreateMission(saved[i].Split(':')[0]);
            }
            if (endlessMissionDatas[i] == null)
            {
                endlessMissionDatas[i] = RandomMission();
            }
        }
        LoadProgress();
    }

    /// <summary>
    /// 不在一局里的时候：新任务开始计数，读回保存的累计进度
    /// </summary>
    public void CheckMissions()
    {
        // Runs only with no LevelManager or in Prepare. It clears isNewMission on every slot and
        // reloads saved progress.
        if (LevelManager.Instance != null && LevelManager.Instance.gameState != GameState.Prepare)
        {
            return;
        }
        for (int i = 0; i < endlessMissionDatas.Length; i++)
        {
            endlessMissionDatas[i].isNewMission = false;
        }
        LoadProgress();
    }

    /// <summary>
    /// 换掉一个任务（完成了或者看广告换）
    /// </summary>
    public void ResetMission(bool isAd, int index)
    {
        var old = endlessMissionDatas[index];
        // The old mission still sits in its slot during RandomMission, so it cannot be picked
        // again. Save then persists the new id at once.
        endlessMissionDatas[index] = RandomMission();
        Debug.Log(string.Format("换任务{0}: {1} => {2}, 广告:{3}", index, old.id, endlessMissionDatas[index].id, isAd));
        Save();
    }

    public void Save()
    {
        var parts = new string[endlessMissionDatas.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            var data = endlessMissionDatas[i];
            var save = data.GetSaveData();
            // A null save value writes "id:" with nothing after the colon, and LoadProgress skips
            // that part.
            parts[i] = data.id + ":" + (save == null ? "" : save.ToString());
        }
        PlayerPrefs.SetString(SAVE_KEY, string.Join(";", parts));
    }

    void LoadProgress()
    {
        var saved = PlayerPrefs.GetString(SAVE_KEY, "").Split(';');
        for (int i = 0; i < saved.Length && i < endlessMissionDatas.Length; i++)
        {
            var kv = saved[i].Split(':');
            var data = endlessMissionDatas[i];
            // Progress is applied only for exactly one colon, a non-empty value, a matching id and
            // save type 0. int.Parse throws on a non-numeric value.
            if (kv.Length == 2 && kv[1].Length > 0 && data.id == kv[0] && data.GetSaveType() == 0)
            {
                data.SetSaveData(int.Parse(kv[1]));
            }
        }
    }

    Data_QuestMission RandomMission()
    {
        var candidates = new List<Data_QuestMission>();
        for (int i = 0; i < rows.Count; i++)
        {
            var id = rows[i][0];
            bool used = false;
            for (int j = 0; j < endlessMissionDatas.Length; j++)
            {
                if (endlessMissionDatas[j] != null && endlessMissionDatas[j].id == id)
                {
                    used = true;
                }
            }
            var data = used ? null : CreateMission(id);
            if (data != null && data.CanRandom())
            {
                candidates.Add(data);
            }
        }
        // Picks uniformly among unused rows that build a mission and pass CanRandom. An empty
        // candidate list throws when indexed.
        return candidates[Random.Range(0, candidates.Count)];
    }

    Data_QuestMission CreateMission(string id)
    {
        for (int i = 0; i < rows.Count; i++)
        {
            var p = rows[i];
            if (p[0] != id)
            {
                continue;
            }
            // An unknown type is logged and the search continues, so a later row with the same id
            // can still match. If no row matches, the result is null.
            switch (p[1])
            {
                case "CollectGold": return new Data_QuestMission_CollectGold(p);
                case "RunMeter": return new Data_QuestMission_RunMeter(p);
                case "BreakNits": return new Data_QuestMission_BreakNits(p);
                case "CollectSprite": return new Data_QuestMission_CollectSprite(p);
                case "NoHarm": return new Data_QuestMission_NoHarm(p);
                case "RideBugNum": return new Data_QuestMission_RideBugNum(p);
                case "BreakStone": return new Data_QuestMission_BreakStone(p);
                case "RideBeeNum": return new Data_QuestMission_RideBeeNum(p);
                case "RideZhiliaoNum": return new Data_QuestMission_RideZhiliaoNum(p);
            }
            Debug.LogError("未知的任务类型:" + p[1]);
        }
        return null;
    }
}

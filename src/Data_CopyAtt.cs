/*
 * One copy entry of a copying character, built from a copyatt row. Its unlocked flag is read from
 * PlayerPrefs under a key made of the owner id and the copied id. Unlocking pays unlockCostStr,
 * then saves the flag and has the owner recompute its stats.
 */
using UnityEngine;

/// <summary>
/// 复制角色的一条属性：ownerId,copiedId,unlockCost
/// </summary>
public class Data_CopyAtt
{
    public string copiedId;
    /// <summary>
    /// 解锁价格 type:num
    /// </summary>
    public string unlockCostStr;
    public bool isUnlock;

    Data_CharacterCopy owner;

    public Data_CopyAtt(string[] p, Data_CharacterCopy owner)
    {
        this.owner = owner;
        copiedId = p[1];
        unlockCostStr = p[2];
        // owner and copiedId must be assigned before Key is read, because the key is built from
        // both.
        isUnlock = PlayerPrefs.GetInt(Key) == 1;
    }

    string Key
    {
        get { return "Data_CopyAtt_" + owner.id + "_" + copiedId; }
    }

    /// <summary>
    /// 付钱后解锁
    /// </summary>
    public void Unlock()
    {
        if (isUnlock)
        {
            return;
        }
        Data_Character.Pay(unlockCostStr, delegate
        {
            isUnlock = true;
            PlayerPrefs.SetInt(Key, 1);
            owner.RefreshAtt();
        });
    }
}

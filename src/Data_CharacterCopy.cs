/*
 * A character whose skill-stat can be raised to match other characters' skill stats through
 * unlocked copy entries. Data_Util attaches the entries after construction. RefreshAtt computes
 * the character's own stats first, then for each unlocked entry takes the larger of its current
 * value and the copied character's value for that character's skill.
 */
using System.Collections.Generic;

/// <summary>
/// 能复制别的角色技能属性的角色
/// </summary>
public class Data_CharacterCopy : Data_Character
{
    List<Data_CopyAtt> atts = new List<Data_CopyAtt>();

    /// <summary>
    /// Field initializers run before the base constructor, so the RefreshAtt it calls sees an empty
    /// atts list; copied values apply only on a later RefreshAtt.
    /// </summary>
    public Data_CharacterCopy(string[] p)
        : base(p)
    {
    }

    internal void AddAtt(Data_CopyAtt att)
    {
        atts.Add(att);
    }

    /// <summary>
    /// 复制角色 id 的属性
    /// </summary>
    public Data_CopyAtt GetAtt(string id)
    {
        for (int i = 0; i < atts.Count; i++)
        {
            if (atts[i].copiedId == id)
            {
                return atts[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 复制到的属性取自己和被复制角色中大的那个
    /// </summary>
    internal override void RefreshAtt()
    {
        base.RefreshAtt();
        for (int i = 0; i < atts.Count; i++)
        {
            if (!atts[i].isUnlock)
            {
                continue;
            }
            // The copied character's stats are read as they stand now. For example, own impact 2
            // against a copied impact of 3.5 gives 3.5.
            Data_Character copied = Data_Util.GetCharacter(atts[i].copiedId);
            if (copied == null || string.IsNullOrEmpty(copied.skill))
            {
                continue;
            }
            float value = copied.GetCurAtt(copied.skill);
            if (value > GetCurAtt(copied.skill))
            {
                SetAtt(copied.skill, value);
            }
        }
    }
}

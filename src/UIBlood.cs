/*
 * Shows health as a row of objects. SetBlood and SetMaxBlood turn on the first num entries of
 * their arrays, so num 2 of five shows entries 0 and 1; a num out of range is ignored.
 */
using UnityEngine;

/// <summary>
/// Class\create_Unity\UIBlood.cs
/// </summary>
public class UIBlood : MonoBehaviour {
    public GameObject[] bloodfor;
    public GameObject[] bloodback;

    public void SetBlood(int num)
    {
        if (num < 0 || num > bloodfor.Length)
            return;
        for (int i = 0; i < bloodfor.Length; i++)
        {
            bloodfor[i].SetActive(num > i);
        }
    }

    public void SetMaxBlood(int num)
    {
        if (num < 0 || num > bloodback.Length)
            return;
        for (int i = 0; i < bloodback.Length; i++)
        {
            bloodback[i].SetActive(num > i);
        }
    }
}

/*
 * Base for win-panel score widgets; UIWInPanel calls UpdateUI on each fresh copy, passing itself.
 */
using UnityEngine;

public abstract class UIWinPanel_Update : MonoBehaviour
{
    public abstract void UpdateUI(UIWInPanel p);
}

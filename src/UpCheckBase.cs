/*
 * Base for card widgets redrawn by UIupgrade1.Refreshui, which passes in the card so each widget
 * reads characterdata from it.
 */
using UnityEngine;

public abstract class UpcheckBase : MonoBehaviour
{

    public abstract void Refresh(UIupgrade1 p);




}

/*
 * Base for ride-panel parts that redraw from a UIupgrade_rider.
 */
using UnityEngine;

public abstract class UpcheckBase_rider : MonoBehaviour
{

    public abstract void Refresh(UIupgrade_rider p);

}

/*
 * Hideme passes this object to OnClickBG on the EggGetUI above its parent.
 */
using UnityEngine;

public class YYAnmC : MonoBehaviour {
    public void Hideme()
    {
        this.gameObject.transform.parent.GetComponentInParent<EggGetUI>().OnClickBG(this.gameObject);
    }
}

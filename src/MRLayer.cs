using UnityEngine;

/// <summary>
/// On Start, sets the renderer's sorting layer to the name entered in sortLayerString.
/// </summary>
public class MRLayer : MonoBehaviour {
    public string sortLayerString = string.Empty;
	// Use this for initialization
	void Start () {
        GetComponent<MeshRenderer>().GetComponent<Renderer>().sortingLayerName = sortLayerString;
    }
}

/*
 * Holds a UIRootType value assigned to this object in the Inspector.
 */
using UnityEngine;

public class MyUIRoot : MonoBehaviour
{
    public UIRootType rootType;
}

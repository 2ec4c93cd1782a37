/*
 * Holds a segment's scene length, still loadable under its former serialized name.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace LU2
{
    public class LU2Frame : MonoBehaviour
    {
        [FormerlySerializedAs("Length")]
        public int unityLength = 10;
    }
}

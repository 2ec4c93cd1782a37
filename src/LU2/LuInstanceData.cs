/*
 * One spawned segment's scene-unit offsets from the start point, its length, its object and its
 * kind (0 normal, 1 bonus, 2 empty).
 */
using UnityEngine;

namespace LU2
{
    public class LuInstanceData
    {
        public float startDist;
        public float endDist;
        public float unityLength;
        public GameObject go;



        public Lu2Data luData;
        public int luType;
    }




}

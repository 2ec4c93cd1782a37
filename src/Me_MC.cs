/*
 * Drives the landing particles: a ground hit sets emission to 100 at the contact point, and each
 * MyUpdate lowers it by 10, so the burst fades over ten calls.
 */
using UnityEngine;

public class Me_MC : MonoBehaviour
{
    /// <summary>
    /// 月球当碰到一个突地，emmit
    /// </summary>
    public Transform MCEff;

    private ParticleSystem MCSys;

    private float MC_ER;

    public void Init()
    {
        MCSys = MCEff.GetComponent<ParticleSystem>();
        MCSys.emissionRate = 0;
    }

    public void MyUpdate()
    {
        if (MC_ER > 0)
        {
            MC_ER -= 10;
        }
        else
        {
            MC_ER = 0;
        }
        MCSys.emissionRate = MC_ER;
    }

    public void OnCollisionBroud(Vector3 pos)
    {
        MC_ER = 100;
        MCEff.transform.position = pos;
    }
}

// Stand-in for the ad service: no ad ever completes (ShowAd calls the failure callback when given) unless a test sets adm.CompleteNextAd.
using System;

public class adm
{
    static readonly adm instance = new adm();

    public static adm Instance { get { return instance; } }

    // Test-only host switch: the next ShowAd completes its ad once (onFinished), then the switch turns off.
    public static bool CompleteNextAd;

    public void ShowAd(string placementId, Action onFinished, Action onFailed = null)
    {
        if (CompleteNextAd)
        {
            CompleteNextAd = false;
            if (onFinished != null) onFinished();
            return;
        }
        if (onFailed != null) onFailed();
    }
}

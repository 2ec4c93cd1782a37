/*
 * Ramps the sprite fill from 0 toward target at speed units per second; StartPlay restarts it from
 * 0, and a target of 1 takes about two seconds.
 */
using UnityEngine;

public class UITweenSpriteFillAmount : MonoBehaviour
{
    public float target ;
    public const float speed = 0.5f;


    float startTime_;
    float cur_;
    UISprite sprite_;
    // Use this for initialization
    void Awake()
    {
        sprite_ = GetComponent<UISprite>();
    }

    public void StartPlay()
    {
        startTime_ = Time.time;
        cur_ = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (cur_ < target)
        {
            cur_ += Time.deltaTime * speed;
        }
        else
        {
            // Once the fill reaches or passes target it is set to target exactly, which also
            // lowers it at once when target is below the current fill.
            cur_ = target;
        }
        sprite_.fillAmount = cur_;
    }
}

/*
 * Slides this object between an offset position and its original local position as the level's
 * game state changes, and keeps the optional mono component disabled except after a tween back to
 * the original spot finishes. Update polls LevelManager.Instance.gameState every frame. Prepare
 * records the start position and moves the object out by offset, Playing tweens it back over one
 * second and then enables mono, and Gameover can hide the object. While Playing, changes in
 * UIJump.IsCongci move it out again, disabling mono, and back again, re-enabling mono when that
 * tween ends.
 */
using UnityEngine;

/// <summary>
/// 在光球跳跃的状态 我不能跳 也不能走
/// 
/// </summary>
public class GameStateTweenPosition : MonoBehaviour
{
    /// <summary>
    /// Starts at -1 so the first Update always treats the current state as a change.
    /// </summary>
    int lastState = -1;

    bool islastjumping;

    public Vector3 offset;

    public bool isNeedTween = true;
    public bool isNeedDisactive = true;

    public MonoBehaviour mono;

    Vector3 defaultPos;
    bool isRecord;

    void Awake()
    {
        if (mono != null)
        {
            // Disabled from the start so it only turns on from a tween's onFinished callback once
            // the object is back at defaultPos.
            mono.enabled = false;
        }
    }

    void Record()
    {
        // Runs only once, so reaching Playing after Prepare does not re-record the already offset
        // position as the default.
        if (isRecord) return;
        isRecord = true;
        defaultPos = transform.localPosition;
        transform.localPosition = offset + defaultPos;
    }

    void Update()
    {
        if (LevelManager.Instance == null)
        {
            return;
        }

        if (lastState != LevelManager.Instance.gameState)
        {
            lastState = LevelManager.Instance.gameState;
                              
            // 开始动画
            if (lastState == GameState.Prepare)
            {
                if(isNeedTween)
                    Record();
            }
            else if(lastState == GameState.Playing) // 进入战斗
            {

                if (isNeedTween)
                {
                    Record();
                    var tween = TweenPosition.Begin(gameObject, 1f, defaultPos);

                    if (mono != null)
                    {
                        EventDelegate.Add(tween.onFinished, 
                            () => mono.enabled = true);
                    }
                }
            }
            else if (lastState == GameState.Gameover)
            {
                // 战斗结束
                if(isNeedDisactive)
                    gameObject.SetActive(false);
            }
        }
        else
        {
            if (lastState == GameState.Playing && islastjumping != UIJump.IsCongci)
            {
                islastjumping = UIJump.IsCongci;
                if (islastjumping)
                {
                    // Clearing onFinished drops any enable callback still held by the tween, so
                    // mono is not switched back on when this outward tween ends.
                    TweenPosition.Begin(gameObject, 1f, defaultPos + offset).onFinished.Clear();

                    if (mono != null)
                    {
                        mono.enabled = false;
                    }
                }
                else
                {
                    var tween = TweenPosition.Begin(gameObject, 1f, defaultPos);

                    if (mono != null)
                    {
                        EventDelegate.Add(tween.onFinished,
                            () => mono.enabled = true);
                    }
                }
            }
        }
    }
}

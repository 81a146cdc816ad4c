/*
 * Swaps the sprite on a SpriteRenderer through a frame list on a coroutine, waiting duration
 * divided by the frame count between steps, either forever or for a set number of passes followed
 * by a callback.
 */
using System;
using UnityEngine;
using System.Collections;

public class SpriteFrameByFrameAnimate : MonoBehaviour
{
    public Sprite[] spriteList;
    public SpriteRenderer animatedSprite;
    public float duration;
    public bool isLooping = true;

    int _currentIndex;

    void Start() {
        if (isLooping) {
            ShowAnimate(-1);
        }
    }
    public void ShowAnimate(int loop = -1, Action callback = null) {
        StartCoroutine(C_Animate(loop, callback));
    }

    IEnumerator C_Animate(int loop, Action callbackAction) {
        int index = 0;
        _currentIndex = -1;

        // A loop of -1 repeats without end; otherwise the body runs (Length - 1) * loop + 1 times,
        // e.g. 4 frames and loop 2 give 7 steps.
        while (loop == -1 || index <= (spriteList.Length - 1)* loop) {
            yield return new WaitForSeconds(duration / spriteList.Length);
            animatedSprite.sprite = spriteList[(++_currentIndex) % spriteList.Length];
            index++;
        }

        if (callbackAction != null) {
            callbackAction();
        }
    }
}

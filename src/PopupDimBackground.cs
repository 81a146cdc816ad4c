/*
 * Fades a CanvasGroup's alpha toward a target and switches whether it blocks raycasts;
 * PopupManager drives it as the dim layer behind pop-ups.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class PopupDimBackground : MonoBehaviour {

    CanvasGroup _canvasGroup;
    float _alphaFadeTime = 0.1f;

    void Start() {
        _canvasGroup = gameObject.GetComponent<CanvasGroup>();
    }

    public void SetFadeTime(float time) {
        _alphaFadeTime = time;
    }

    IEnumerator FadeToAlpha(float alpha) {
        if (_canvasGroup == null) {
            yield break;
        }
        float start = Time.time;
        // Each frame lerps from the current alpha rather than the start value, so the fade eases
        // out. Once elapsed time reaches the fade time the factor is 1, alpha lands exactly on the
        // target, and the loop ends.
        while (_canvasGroup.alpha != alpha) {
            float elapsed = Time.time - start;
            float normalisedTime = Mathf.Clamp(elapsed / _alphaFadeTime, 0f, 1f);
            _canvasGroup.alpha = Mathf.Lerp(_canvasGroup.alpha, alpha, normalisedTime);
            yield return 0;
        }
        yield return true;
    }

    public void FadeTo(float alpha = 0f) {
        StopCoroutine("FadeToAlpha");
        StartCoroutine("FadeToAlpha", alpha);
    }

    public void SetBlockTouched(bool isBlock) {
        if (_canvasGroup == null) {
            return;
        }
        _canvasGroup.blocksRaycasts = isBlock;
    }
}

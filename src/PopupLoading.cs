/*
 * Loading popup driven by a PopupLoadingInfo that holds a key, a text and whether the circle
 * animation plays. SetUp stores the info and updates the label and animation; DoShow activates the
 * object and runs ShowPopup, which hides the content, waits for Info, optionally delays, then
 * makes it visible and starts revealing the circles. SpawnCircleCoroutine waits for the canvas
 * alpha that ShowPopup sets, so the two coroutines run in that order. DoHide deactivates the
 * object and either removes the popup from PopupManager or asks it to adjust the dim panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Infomation of popup loading
/// </summary>
[Serializable]
public class PopupLoadingInfo : IEquatable<PopupLoadingInfo>
{
    public string key = string.Empty;
    public string textShow = string.Empty;
    public bool isHaveAnimations = true;

    public PopupLoadingInfo(string textShow, string key = "", bool isHaveAnimations = true)
    {
        this.key = key;
        this.textShow = textShow;
        this.isHaveAnimations = isHaveAnimations;
    }

    public bool Equals(PopupLoadingInfo info)
    {
        // Only the key is compared, so two infos with key "msg2" but different texts are equal.
        if (key.Equals(info.key))
        {
            return true;
        }

        return false;
    }
}

public class PopupLoading : PopupBase
{
    #region SerializeField

    /// <summary>
    /// Circles are switched on one at a time, spawnTimes seconds apart.
    /// </summary>
    public GameObject[] circleObjs;
    public Text loadingText;
    public GameObject animations;
    public float spawnTimes;
    #endregion

    #region Private fields
    private PopupDimBackground _dimBackground;
    private CanvasGroup _canvasGroup;
    /// <summary>
    /// When true, DoHide asks PopupManager to hide and remove this popup; otherwise it only adjusts
    /// the dim panel.
    /// </summary>
    private bool _isNotSingleInstance;

    /// <summary>
    /// Set by DoShow and cleared by DoHide; it blocks a repeated show and tells SetLoadingAnimate
    /// whether the popup is already up.
    /// </summary>
    private bool _isShowing;

    private Coroutine _spawnCircleCoroutine;

    private const float DELAY_TIME = 1f;    // Delay 1s when show up loading with content alert.

    #endregion

    #region Fields
    public PopupLoadingInfo Info;

    /// <summary>
    /// The text show for loading. Call this property to change loading screen text
    /// </summary>
    public string Text
    {
        get { return Info.textShow; }
        // The setter needs Info to be assigned, since it writes Info.textShow before refreshing
        // the label.
        set {
            Info.textShow = value;
            SetText(Info.textShow);
        }
    }
    #endregion

    #region Overridable

    private List<string> _delayMessageList = new List<string>();   // Popup that wil show very later

    public PopupLoading() { }

    public void SetDimBackground(PopupDimBackground background)
    {
        this._dimBackground = background;
    }

    public void SetIsForceToDestroy(bool flag)
    {
        _isNotSingleInstance = flag;
    }

    /// <summary>
    /// base.Awake is not called, so cachedGO is assigned here for DoShow and DoHide.
    /// </summary>
    protected override void Awake()
    {
        cachedGO = gameObject;

        _canvasGroup = gameObject.GetComponent<CanvasGroup>();

        InitDelayMessageList();
    }

    private void InitDelayMessageList()
    {
        // Keys in this list make ShowPopup wait DELAY_TIME before the popup becomes visible.
        _delayMessageList.Add("DelayMessage"); // Can add more key in here
    }

    #endregion

    #region Customable functions

    IEnumerator SpawnCircleCoroutine()
    {
        foreach (var item in circleObjs)
        {
            item.SetActive(false);
        }

		// Alpha reaches 1 only when ShowPopup reveals the popup, so circles do not start during
		// the hidden delay. With three circles and spawnTimes 0.2, they appear 0.2, 0.4 and 0.6
		// seconds after that.
		yield return new WaitUntil(()=> _canvasGroup && _canvasGroup.alpha == 1);

        for (int i = 0; i < circleObjs.Length; i++)
        {
            yield return new WaitForSeconds(spawnTimes);
            circleObjs[i].SetActive(true);
        }
    }

    public void SetUp(PopupLoadingInfo info, bool isForceToDestroy = false)
    {
        // Info is assigned before SetText and SetLoadingAnimate because both write into it.
        Info = info;
        _isNotSingleInstance = isForceToDestroy;

        SetText(info.textShow);
        SetLoadingAnimate(info.isHaveAnimations);
    }

    public void SetLoadingAnimate(bool isHaveAnimate)
    {
        // Info must already be set, since it is written before anything else.
        Info.isHaveAnimations = isHaveAnimate;

        if (animations != null)
        {
            var isNeedAction = (animations.activeSelf != isHaveAnimate);

            animations.SetActive(isHaveAnimate);

            // Coroutines can only start on an active GameObject, so the restart is skipped while
            // the popup is inactive.
            if (gameObject.activeSelf)
            {
                // The circles restart when the animation state changed or the popup is not yet
                // showing; the running coroutine is stopped first so two never toggle the same
                // circles.
                if (isNeedAction || !_isShowing)
                {
                    if (_spawnCircleCoroutine != null)
                        StopCoroutine(_spawnCircleCoroutine);
                    _spawnCircleCoroutine = StartCoroutine(SpawnCircleCoroutine());
                }
            }
        }
    }

    public void SetText(string text)
    {
        Info.textShow = text;

        // A null or empty text hides the label entirely instead of showing a blank line.
        if (string.IsNullOrEmpty(text))
        {
            if (loadingText != null)
                loadingText.gameObject.SetActive(false);
        }else
        {
            if (loadingText != null)
            {
                loadingText.gameObject.SetActive(true);

                loadingText.text = text;
            }
        }
    }

    IEnumerator ShowPopup()
    {
        var mCanvas = this.gameObject.GetComponent<CanvasGroup>();
        if (mCanvas != null)
        {
            // The content starts invisible so a delayed message shows nothing until the wait ends.
            mCanvas.alpha = 0f;
        }

        if (_dimBackground != null)
        {
            _dimBackground.SetBlockTouched(true);
            _dimBackground.FadeTo(0f);
        }

        // DoShow may run before SetUp, so the coroutine waits for Info to exist.
        yield return new WaitUntil(()=> Info != null);

        // For the key "DelayMessage", the content stays invisible for one second before appearing.
        if (_delayMessageList.Contains(Info.key))
        {
            yield return new WaitForSeconds(DELAY_TIME);
        }

        if (mCanvas != null)
        {
            // Setting alpha to 1 also releases the wait in SpawnCircleCoroutine.
            mCanvas.alpha = 1;

            if (Info.isHaveAnimations)
            {
                if (_spawnCircleCoroutine != null)
                    StopCoroutine(_spawnCircleCoroutine);
                _spawnCircleCoroutine = StartCoroutine(SpawnCircleCoroutine());
            }
        }

        if (_dimBackground != null)
        {
            _dimBackground.FadeTo(1f);
        }
    }

    public void ScaleUp(bool forward = true, System.Action callback = null)
    {
        // Forward scales from 0 to 1 and backward from 1 to 0, each over 0.35 seconds with an
        // InOutBack ease.
        var preScale = new Vector3(0, 0, 0);
        var posScale = new Vector3(1, 1, 1);

        float delayTime = 0.35f;

        if (!forward)
        {
            posScale = new Vector3(0, 0, 0);
            preScale = new Vector3(1, 1, 1);
        }

        // Any tween still running on the transform is killed so it cannot fight the new scale.
        DOTween.Kill(gameObject.transform);

        gameObject.transform.localScale = preScale;
        gameObject.transform.DOScale(posScale, delayTime).OnComplete(() =>
        {
            if (callback != null)
            {
                callback();
            }
        }).SetEase(Ease.InOutBack);
    }
    #endregion

	#region Override functions

    protected override void DoShow(System.Action callback, PopupManager.animationDelegate customAnimations = null)
    {
        // A second show while already showing is ignored so ShowPopup does not run again.
        if (_isShowing)
            return;
        //Execute show up

        cachedGO.SetActive(true);
        _isShowing = true;

        StartCoroutine(ShowPopup());
    }

    protected override void DoHide(System.Action callback, PopupManager.animationDelegate customAnimations = null)
    {
        // Nothing is done if cachedGO has not yet been set by Awake.
        if (cachedGO == null)
            return;

        //Execute hide
        cachedGO.SetActive(false);
        _isShowing = false;

        if (_isNotSingleInstance)
        {
            SingletonDontDestroy<PopupManager>.Instance.Hide(gameObject);
            SingletonDontDestroy<PopupManager>.Instance.RemovePopup(this);
        }
        else
        {
            SingletonDontDestroy<PopupManager>.Instance.AdjustDimPanel();
        }
    }
    #endregion
}

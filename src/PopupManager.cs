/*
 * Creates, stacks, animates and removes UI pop-ups as a persistent singleton. Most Show helpers
 * look a prefab up by name in prefabList and instantiate it under initiateRoot. Each new pop-up
 * gets a rising seq and a numbered name, goes on showingPopups, and then receives its own SetUp
 * and show call. The stack and the single-instance dictionary together decide whether the dim
 * background is faded in and blocking touches. Reserved prefab names wait until the stack is empty
 * and are pulled one at a time by DestroyPopup and ShowNextReservedPopup. Animation helpers,
 * looked up by type, keep isMotioning true while they tween, and HideHighestOne waits on it before
 * hiding the top pop-up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class PopupManager : SingletonDontDestroy<PopupManager> {
    public GameObject initiateRoot;
    public GameObject prefabPopupDefault;
    public PopupDimBackground dimBackground;
    public bool useDim;
    public PopupAnimationsType animationsType;
    /// <summary>
    /// Searched by exact prefab name in GetPopupPrefabsFromPath; when two prefabs share a name, the
    /// later one in the array wins.
    /// </summary>
    public GameObject[] prefabList;
    public GameObject[] popupList;
    public string[] subFolderListForSearchPrefab;
    public bool useMotion = true;
    public bool useBlur = true;
    /// <summary>
    /// Duration in seconds of every animation helper's tween; AwakeEx also derives the dim fade
    /// time from it.
    /// </summary>
    public float animationTime = 0.3f;
    /// <summary>
    /// True from the start of an animation helper until its tween completes; DestroyPopup also
    /// clears it, and HideReserve waits while it is true.
    /// </summary>
    bool isMotioning;
    public int startIndexForPopupPanel = 500;
    /// <summary>
    /// Pending loading requests in arrival order; the shared PopupLoading displays the first entry.
    /// </summary>
    public List<PopupLoadingInfo> ToShowLoadingPopupList = new List<PopupLoadingInfo>();
    /// <summary>
    /// The top is the newest pop-up. Hide, the Android back key and HideHighestOne act on the top
    /// entry, and each entry's seq identifies it when removing from the middle.
    /// </summary>
    public Stack<IPopup> showingPopups = new Stack<IPopup>();
    [HideInInspector]
    public Dictionary<string, PopupBase> singleDontDestroyPopUpList = new Dictionary<string, PopupBase>();
    [HideInInspector]
    public Queue<string> waitingPopupData = new Queue<string>();
    [HideInInspector]
    public Camera[] _contentsCameras;
    private Dictionary<PopupAnimationsType, animationDelegate> _animationDic = new Dictionary<PopupAnimationsType, animationDelegate>();
    public const string LC_POPUP_MANAGER = "PopupMgr";
    /// <summary>
    /// A static counter shared by every pop-up that is created. It is pre-incremented, so the first
    /// pop-up gets seq 1 and a name starting with "[01] ".
    /// </summary>
    static int _seq = 0;
    public const int DEPTH_GAP_PER_POPUP = 10;
    #region POPUP_FACTORY
    /// <summary>
    /// Depth-first: the files of dirPath come first, then each subdirectory's files in the order
    /// Directory.GetDirectories returns them.
    /// </summary>
    List<string> GetFilesListRecursive(string dirPath) {
        List<string> files = new List<string>(Directory.GetFiles(dirPath));
        foreach (var dir in Directory.GetDirectories(dirPath)) {
            files.AddRange(GetFilesListRecursive(dir));
        }
        return files;
    }
    /// <summary>
    /// Shown with the manager-wide animationsType rather than a fixed animation.
    /// </summary>
    public void ShowMessage(string key, string dismissText = "OK", Action dismissCallBack = null) {
        var p = Create<PopupMessage>(typeof(PopupMessage).Name);
        p.SetUp(key, dismissText, dismissCallBack);
        p.ShowWithAnimation(null, animationsType);
    }
    public void ShowYesNo(string text, string textBtnYes = "OK", string textBtnNo = "Cancel", Action callBackYes = null, Action callBackNo = null) {
        var p = Create<PopupYesNo>(typeof(PopupYesNo).Name);
        p.SetUp(text, textBtnNo, textBtnYes, callBackYes, callBackNo);
        p.ShowWithAnimation(null, animationsType);
    }
    /// <summary>
    /// Unlike ShowLoading, each call creates a new stacked PopupLoading and returns it for the
    /// caller to manage; it is not tracked in ToShowLoadingPopupList.
    /// </summary>
    public PopupLoading ShowTweakableLoading(string text = "") {
        var p = Create<PopupLoading>(typeof(PopupLoading).Name);
        p.SetUp(new PopupLoadingInfo(text, string.Empty, true), true);
        p.Show();
        return p;
    }
    public PopupEndGame ShowEndGame(int best, int score) {
        var p = Create<PopupEndGame>(typeof(PopupEndGame).Name);
        p.SetUp(best, score);
        p.ShowWithAnimation(null, PopupAnimationsType.MOVE_FROM_TOP);
        return p;
    }

    public PopupGameEndClassic ShowEndGameClassic(int score, int bestScore, int stars) {
        var p = Create<PopupGameEndClassic>(typeof(PopupGameEndClassic).Name);
        p.SetUp(score, bestScore, stars);
        p.ShowWithAnimation(null, animationsType);
        return p;
    }

    public PopupReward ShowReward(object item) {
        var p = Create<PopupReward>(typeof(PopupReward).Name);
        p.SetUp(item, null);
        p.ShowWithAnimation(null, PopupAnimationsType.SCALE_HORIZONTAL);
        return p;
    }
    
    public PopupContinues ShowContinues(Action autoHideCallback, Action onOkCallback, ContinuesRewardType type) {
        var p = Create<PopupContinues>(typeof(PopupContinues).Name);
        p.SetUp(autoHideCallback, onOkCallback, type);
        p.ShowWithAnimation(null, PopupAnimationsType.SCALE_HORIZONTAL);
        return p;
    }

    public PopupPause ShowPause(Action resumeCallback, Action backToHomeCallback) {
        var p = Create<PopupPause>(typeof(PopupPause).Name);
        p.SetUp(resumeCallback, backToHomeCallback);
        p.Show();
        return p;
    }

    public PopupSettings ShowSetting(bool isMusicOn, bool isVibrateOn) {
        // Looks up a prefab named PopupSetting, not the class name. The pop-up starts its show
        // animation before SetUp receives the toggle states.
        var p = Create<PopupSettings>("PopupSetting");
        p.ShowWithAnimation(null, PopupAnimationsType.FADE);
        p.SetUp(isMusicOn, isVibrateOn);
        return p;
    }
    
    public PopupRewardInfo ShowRewardInfo(BallItem item) {
        var p = Create<PopupRewardInfo>(typeof(PopupRewardInfo).Name);
        p.SetUp(item);
        p.ShowWithAnimation(null, PopupAnimationsType.SCALE_HORIZONTAL);
        return p;
    }

    public PopupGetMoreGold ShowGetMoreGold() {
        var p = Create<PopupGetMoreGold>(typeof(PopupGetMoreGold).Name);
        p.ShowWithAnimation(null, PopupAnimationsType.SCALE_HORIZONTAL);
        return p;
    }

    public PopupRating ShowRating() {
        var p = Create<PopupRating>(typeof(PopupRating).Name);
        p.ShowWithAnimation(null, PopupAnimationsType.SCALE_HORIZONTAL);
        return p;
    }

    public PopupInfomation ShowTutorial(string text, GameModeType type, Action callback = null)
    {
        var p = Create<PopupInfomation>(typeof(PopupInfomation).Name);
        p.SetUp(text, type, callback);
        p.ShowWithAnimation(null, PopupAnimationsType.MOVE_FROM_TOP);
        return p;
    }

    /// <summary>
    /// Reference-counts loading requests. Only when no request is pending is the shared
    /// PopupLoading set up and shown, created once and kept in singleDontDestroyPopUpList; later
    /// requests only queue their info. Example: ShowLoading("a", "k1") and then ShowLoading("b",
    /// "k2") display "a" and leave two entries.
    /// </summary>
    public void ShowLoading(string text = "", string key = "", bool isHaveAnimation = true) {
        var info = new PopupLoadingInfo(text, key, isHaveAnimation);
        if (ToShowLoadingPopupList.Count == 0) {
            if (!IsAlreadyHaveInstanceOf<PopupLoading>()) {
                // Built with AddChild directly, so it never enters showingPopups and gets no
                // seq-based stack handling.
                var prefab = GetPopupPrefabsFromPath(typeof(PopupLoading).Name);
                if (prefab == null) {
                    return;
                }
                var p = AddChild<PopupLoading>(initiateRoot, prefab);
                p.seq = ++_seq;
                p.gameObject.name = _seq.ToString("[00] ") + prefab.name;
                p.SetDimBackground(dimBackground);
                SetInstanceForTypeOf<PopupLoading>(p);
            }
            GetInstaceTypeOf<PopupLoading>().SetUp(info, false);
            GetInstaceTypeOf<PopupLoading>().Show();
        }
        ToShowLoadingPopupList.Add(info);
    }
    /// <summary>
    /// Removes the first pending request whose key equals key. The shared pop-up reacts only when
    /// it exists and its Info equals that request: it hides when no requests remain, or else
    /// switches to the oldest remaining one. Example: with k1 shown and k2 pending,
    /// HideLoading("k1") switches to k2, and a later HideLoading("k2") hides it.
    /// </summary>
    public void HideLoading(string key = "") {
        PopupLoadingInfo info = null;
        foreach (var i in ToShowLoadingPopupList) {
            if (i.key.Equals(key)) {
                info = i;
                // The break right after Remove means the enumerator is never advanced over the
                // modified list.
                ToShowLoadingPopupList.Remove(i);
                break;
            }
        }
        PopupLoading pLoading = GetInstaceTypeOf<PopupLoading>();
        if (pLoading != null && info != null && pLoading.Info.Equals(info)) {
            if (ToShowLoadingPopupList.Count <= 0) {
                pLoading.Hide();
            } else {
                pLoading.SetUp(ToShowLoadingPopupList.ElementAt(0), false);
            }
        }
    }

    public T Create<T>(GameObject prefab) where T : PopupBase {
        return Create(prefab) as T;
    }

    public PopupBase Create(GameObject prefab) {
        return InstantiatePopup(prefab);
    }

    public T Create<T>(string popupPrefabName, bool isUseMotion = true) where T : PopupBase {
        return Create(popupPrefabName, isUseMotion) as T;
    }

    /// <summary>
    /// Returns null when no prefab with that name carries a PopupBase. The generic overload then
    /// yields null too, as does its as-cast when the component is not a T.
    /// </summary>
    public PopupBase Create(string popupPrefabName, bool isUseMotion = true) {
        var prefab = GetPopupPrefabsFromPath(popupPrefabName);
        if (prefab == null) {
            return null;
        }
        return InstantiatePopup(prefab, isUseMotion);
    }
    /// <summary>
    /// Instantiates under parent's transform and returns the clone's T component, or null when its
    /// root has none.
    /// </summary>
    T AddChild<T>(GameObject parent, GameObject prefab) where T : PopupBase {
        var go = UnityEngine.Object.Instantiate(prefab, parent.transform);
        return go.GetComponent<T>();
    }
    #endregion

    /// <summary>
    /// Every pop-up made through Create passes here. It gets the next seq and a name such as "[03]
    /// PopupReward", goes on top of showingPopups, and the dim is re-evaluated before the caller
    /// starts the pop-up's show animation.
    /// </summary>
    PopupBase InstantiatePopup(GameObject prefab, bool isUseMotion = true) {
        var t = AddChild<PopupBase>(initiateRoot, prefab);
        t.seq = ++_seq;
        t.gameObject.name = _seq.ToString("[00] ") + prefab.name;
        showingPopups.Push(t);
        AdjustDimPanel();
        if (useBlur) {
            Blur(true);
        }
        return t;
    }

    public void Blur(bool enable) {
        foreach (Camera c in _contentsCameras) {
            if ( c == null ) {
                continue;
            }
        }
    }
    /// <summary>
    /// Shows the name at once only if the stack is empty; otherwise it waits until DestroyPopup
    /// finds the stack empty.
    /// </summary>
    public void Reserve(string popupPrefabName) {
        waitingPopupData.Enqueue(popupPrefabName);

        if ( showingPopups.Count == 0 ) {
            ShowNextReservedPopup();
        }
    }
    /// <summary>
    /// Dequeues and shows at most one name per call, using animationsType; with nothing queued it
    /// calls Blur(false). The dim is re-evaluated either way.
    /// </summary>
    public void ShowNextReservedPopup() {
        if ( waitingPopupData.Count > 0 ) {
            Create(waitingPopupData.Dequeue()).ShowWithAnimation(null, animationsType);
        }
        else {
            Blur(false);
        }
        AdjustDimPanel();
    }
    public void HideHighestOne() {
        StartCoroutine(HideReserve());
    }
    /// <summary>
    /// A coroutine, so a hide requested mid-animation waits until isMotioning is false. It then
    /// hides whatever is on top at that moment, which may differ from the top at call time.
    /// </summary>
    IEnumerator HideReserve() {
        yield return new WaitWhile(() => {
            return isMotioning;
        });
        if (showingPopups.Count > 0) {
            showingPopups.Peek().Hide(null);
        }
    }
    /// <summary>
    /// Removes targetPopup's entry from the stack by seq without destroying it. A null target, or
    /// one whose seq matches the top, pops the top and re-evaluates the dim. Otherwise the entries
    /// above it move to a temporary stack, the match is popped, and they are pushed back in order;
    /// this path returns without AdjustDimPanel. Example: seqs 5,4,3 from the top, Hide on seq 4
    /// leaves 5,3.
    /// </summary>
    public void Hide(GameObject targetPopup) {
        if (showingPopups.Count > 0) {
            if (targetPopup != null && targetPopup.GetComponent<PopupBase>().seq != ((PopupBase)showingPopups.Peek()).seq) {
                Stack<IPopup> back = new Stack<IPopup>();
                var seq = targetPopup.GetComponent<PopupBase>().seq;
                while (showingPopups.Count > 0) {
                    if (((PopupBase)showingPopups.Peek()).seq == seq) {
                        showingPopups.Pop();
                        while (back.Count > 0) {
                            showingPopups.Push(back.Pop());
                        }
                        back.Clear();
                        break;
                    } else {
                        back.Push(showingPopups.Pop());
                    }
                }
                // Has nothing to do after a match. After a full scan with no match, it rebuilds
                // the whole stack in its original order.
                while (back.Count > 0) {
                    showingPopups.Push(back.Pop());
                }
                return;
            } else {
                showingPopups.Pop();
            }
        }
        AdjustDimPanel();
    }
    public void RemovePopup(PopupBase targetPopup) {
        DestroyPopup(targetPopup);
    }
    /// <summary>
    /// Clears isMotioning before destroying, so a waiting HideReserve can proceed. It does not
    /// itself remove the pop-up from showingPopups; once the stack is empty, the next reserved
    /// pop-up is shown.
    /// </summary>
    void DestroyPopup(PopupBase popup) {
        isMotioning = false;
        Destroy(popup.gameObject);
        if (showingPopups.Count == 0) {
            ShowNextReservedPopup();
        }
    }
    /// <summary>
    /// Uses is, so subclasses of T match too; results come in stack order, top first.
    /// </summary>
    List<T> GetAllPopupOfTypes<T>() where T : PopupBase {
        var l = new List<T>();
        foreach (var p in showingPopups) {
            if (p is T) {
                l.Add(p as T);
            }
        }
        return l;
    }

    /// <summary>
    /// A null or empty type list hides every stacked pop-up; otherwise exact type matches, not
    /// subclasses, are kept and the others hidden.
    /// </summary>
    public void DestroyAllPopupOfKind(List<Type> types) {
        // Hide calls run only after the scan finishes, so nothing they do to showingPopups affects
        // the enumeration. Example: types = [PopupLoading] keeps a stacked PopupLoading and hides
        // a PopupReward.
        var popUps = new List<PopupBase>();
        foreach (PopupBase popup in showingPopups) {
            if ( types == null || types.Count == 0 ) {
                popUps.Add(popup);
            }
            else {
                int popupIndex = types.FindIndex(x => popup.GetType() == x);
                if (popupIndex < 0) {
                    popUps.Add(popup);
                }
            }
        }
        for ( int i = 0; i < popUps.Count; i++ ) {
            popUps[i].Hide();
        }
    }

    /// <summary>
    /// Hides each pop-up from top to bottom, then clears the stack and re-evaluates the dim;
    /// reservations stay in waitingPopupData.
    /// </summary>
    public void HideAllPopups() {
        if (showingPopups.Count > 0) {
            foreach (var popup in showingPopups) {
                popup.Hide(null);
            }
            showingPopups.Clear();
            AdjustDimPanel();
        }
    }

    /// <summary>
    /// Unlike HideAllPopups, this also drops pending reservations and destroys every stacked object
    /// without animation. Single-instance pop-ups such as the shared loading pop-up are untouched.
    /// </summary>
    public void DestroyAllPopupImmediately() {
        waitingPopupData.Clear();
        foreach (PopupBase popup in showingPopups) {
            Destroy(popup.gameObject);
        }
        showingPopups.Clear();
        AdjustDimPanel();
    }

    /// <summary>
    /// With useDim on, the dim fades to alpha 1 and blocks touches while anything counts as
    /// showing, and fades to 0 and lets touches through otherwise. With useDim off, it is always
    /// cleared.
    /// </summary>
    public void AdjustDimPanel() {
        if (dimBackground != null) {
            if (useDim) {
                dimBackground.FadeTo(IsHavePopupShowing() ? 1f : 0f);
                dimBackground.SetBlockTouched(IsHavePopupShowing());
            } else {
                dimBackground.FadeTo(0f);
                dimBackground.SetBlockTouched(false);
            }
        }
    }
    /// <summary>
    /// Checks the stack first, then any single-instance pop-up whose own GameObject is active, so
    /// the unstacked loading pop-up still keeps the dim up.
    /// </summary>
    private bool IsHavePopupShowing() {
        if (showingPopups.Count > 0) {
            return true;
        }
        var keys = singleDontDestroyPopUpList.Keys.ToArray();
        foreach (var k in keys) {
            if (singleDontDestroyPopUpList[k].gameObject.activeSelf) {
                return true;
            }
        }
        return false;
    }


    #region PRIVATE

    /// <summary>
    /// Searches only prefabList for an exact name match and keeps the last one found. The match is
    /// returned only when its root has a PopupBase component; otherwise the result is null.
    /// </summary>
    public GameObject GetPopupPrefabsFromPath(string filename) {
        UnityEngine.Object go = null;
        foreach (var pf in prefabList) {
            if (pf.name == filename) {
                go = pf;
            }
        }
        if (go != null && go.GetType() == typeof(GameObject) && ((GameObject) go).GetComponent<PopupBase>() != null) {
            return (GameObject) go;
        }
        return null;
    }

    /// <summary>
    /// type.ToString() gives the namespace-qualified name, so SELRATRA.PopupCommon is looked up by
    /// that full string.
    /// </summary>
    public GameObject GetPopupPrefabsFromType(System.Type type) {
        return GetPopupPrefabsFromPath(type.ToString());
    }

    /// <summary>
    /// InitAnimationsList uses Dictionary.Add, so it can run only once per instance; a second call
    /// would throw on the duplicate keys. The dim fade time becomes animationTime plus 0.2 s, which
    /// is 0.5 s with the default 0.3.
    /// </summary>
    protected override void AwakeEx() {
        if (GameObject.Find("SELRATRACoreInspector")) {
            transform.parent = GameObject.Find("SELRATRACoreInspector").transform;
        }
        SetBlurCameras();
        InitAnimationsList();
        if (dimBackground != null) {
            dimBackground.SetFadeTime(animationTime + 0.2f);
        }
    }

    /// <summary>
    /// Keeps each enabled camera not named PopupCamera whose depth is below that of the first
    /// Camera on this object or its children, that is, the content drawn under the pop-ups.
    /// </summary>
    void SetBlurCameras() {
        _contentsCameras.Initialize();
        var l = new List<Camera>();
        foreach (var c in Camera.allCameras) {
            if (c.gameObject.name != "PopupCamera" && c.depth < GetComponentInChildren<Camera>().depth) {
                l.Add(c);
            }
        }
        _contentsCameras = l.ToArray();
    }

    #endregion

    void Update() {
        // Restricted to Android, where the Escape key code reports the system back button.
        if ( Application.platform == RuntimePlatform.Android ) {
            // GetKeyDown is true only in the frame the key goes down, so one press closes one pop-up.
            if ( Input.GetKeyDown(KeyCode.Escape) ) {
                if ( showingPopups.Count > 0 ) {
                    // The top pop-up closes only if its isEnableBackButtonAction is set. Otherwise
                    // the press is ignored, and nothing beneath it is closed.
                    if ( ((PopupBase)showingPopups.Peek()).isEnableBackButtonAction ) {
                        showingPopups.Peek().Hide(null);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Keys by the short class name, without namespace.
    /// </summary>
    bool IsAlreadyHaveInstanceOf<T>() where T : PopupBase {
        return singleDontDestroyPopUpList.ContainsKey(typeof(T).Name);
    }

    /// <summary>
    /// Returns null when nothing is stored for the name or the stored pop-up is not a T.
    /// </summary>
    T GetInstaceTypeOf<T>() where T : PopupBase {
        if (!IsAlreadyHaveInstanceOf<T>()) {
            return null;
        }
        return singleDontDestroyPopUpList[typeof(T).Name] as T;
    }

    /// <summary>
    /// Indexer assignment replaces any earlier instance stored under the same name instead of
    /// throwing.
    /// </summary>
    void SetInstanceForTypeOf<T>(T mT) where T : PopupBase {
        singleDontDestroyPopUpList[typeof(T).Name] = mT;
    }

    #region ANIMATION

    /// <summary>
    /// forward true plays the show animation and false the hide one; callback runs when the tween
    /// completes.
    /// </summary>
    public delegate void animationDelegate(GameObject obj, bool forward, Action callback);

    void InitAnimationsList() {
        _animationDic.Add(PopupAnimationsType.SCALE, ScaleAnimation);
        _animationDic.Add(PopupAnimationsType.SCALE_VERTICAL, ScaleVerticalAnimation);
        _animationDic.Add(PopupAnimationsType.SCALE_HORIZONTAL, ScaleHorizontalAnimation);
        _animationDic.Add(PopupAnimationsType.FADE, FadeInOutAnimation);
        _animationDic.Add(PopupAnimationsType.MOVE_FROM_TOP, MoveFromTopAnimation);
    }

    /// <summary>
    /// Returns null for any type not registered in InitAnimationsList.
    /// </summary>
    public animationDelegate GetAnimationsByType(PopupAnimationsType type) {
        if (!_animationDic.ContainsKey(type)) {
            return null;
        }
        return _animationDic[type];
    }

    /// <summary>
    /// Show grows from zero to unit scale with an overshooting OutBack ease; hide shrinks from the
    /// current scale to zero with InBack. Killing the transform's tweens first stops a
    /// half-finished opposite animation before the start scale is forced.
    /// </summary>
    void ScaleAnimation(GameObject obj, bool forward, Action callbackAfterAnimation) {
        isMotioning = true;
        Vector3 from = new Vector3(0f, 0f, 0f);
        Vector3 to = new Vector3(1f, 1f, 1f);
        if (!forward) {
            to = new Vector3(0, 0, 0);
            from = obj.transform.localScale;
        }
        DOTween.Kill(obj.transform);
        obj.transform.localScale = from;
        obj.transform.DOScale(to, animationTime)
            .SetEase(forward ? Ease.OutBack : Ease.InBack)
            .OnComplete(() => {
                isMotioning = false;
                if (callbackAfterAnimation != null) {
                    callbackAfterAnimation();
                }
            });
    }

    /// <summary>
    /// Show starts with Y and Z at zero and X as it is, then ends at unit scale; hide collapses Y
    /// and Z to zero while keeping X.
    /// </summary>
    void ScaleVerticalAnimation(GameObject obj, bool forward, Action callbackAfterAnimation) {
        isMotioning = true;
        Vector3 from = new Vector3(obj.transform.localScale.x, 0f, 0f);
        Vector3 to = new Vector3(1f, 1f, 1f);
        if (!forward) {
            to = new Vector3(obj.transform.localScale.x, 0f, 0f);
            from = obj.transform.localScale;
        }
        DOTween.Kill(obj.transform);
        obj.transform.localScale = from;
        obj.transform.DOScale(to, animationTime)
            .SetEase(forward ? Ease.OutBack : Ease.InBack)
            .OnComplete(() => {
                isMotioning = false;
                if (callbackAfterAnimation != null) {
                    callbackAfterAnimation();
                }
            });
    }

    /// <summary>
    /// Show starts with X and Z at zero and Y as it is, then ends at unit scale; hide collapses X
    /// and Z to zero while keeping Y.
    /// </summary>
    void ScaleHorizontalAnimation(GameObject obj, bool forward, Action callbackAfterAnimation) {
        isMotioning = true;
        Vector3 from = new Vector3(0f, obj.transform.localScale.y, 0f);
        Vector3 to = new Vector3(1f, 1f, 1f);
        if (!forward) {
            to = new Vector3(0f, obj.transform.localScale.y, 0f);
            from = obj.transform.localScale;
        }
        DOTween.Kill(obj.transform);
        obj.transform.localScale = from;
        obj.transform.DOScale(to, animationTime)
            .SetEase(forward ? Ease.OutBack : Ease.InBack)
            .OnComplete(() => {
                isMotioning = false;
                if (callbackAfterAnimation != null) {
                    callbackAfterAnimation();
                }
            });
    }

    /// <summary>
    /// A CanvasGroup added only for this animation is destroyed when the fade completes, so a
    /// pop-up that had none ends without one. An existing CanvasGroup stays at its final alpha.
    /// </summary>
    void FadeInOutAnimation(GameObject obj, bool forward, Action callbackAfterAnimation) {
        isMotioning = true;
        bool isAlreadyHaveCanvasGroup = true;
        var mCanvas = obj.GetComponent<CanvasGroup>();
        if (mCanvas == null) {
            isAlreadyHaveCanvasGroup = false;
            mCanvas = obj.AddComponent<CanvasGroup>();
        }
        float to = 1f;
        float from = 0f;
        if (!forward) {
            to = 0f;
            from = mCanvas.alpha;
        }
        DOTween.Kill(mCanvas);
        mCanvas.alpha = from;
        mCanvas
            .DOFade(to, animationTime)
            .OnComplete(
                () => {
                    if (!isAlreadyHaveCanvasGroup) {
                        DestroyImmediate(mCanvas);
                    }
                    isMotioning = false;
                    if (callbackAfterAnimation != null) {
                        callbackAfterAnimation();
                    }
                });
    }

    /// <summary>
    /// Show slides in from a local Y of Screen.height to the current local position; hide slides
    /// from the current position up to Screen.height. Example: a pop-up resting at (0, 0) on a
    /// 1920-pixel-high screen starts at (0, 1920). The Vector2 conversion sets local Z to 0.
    /// </summary>
    void MoveFromTopAnimation(GameObject obj, bool forward, Action callbackAfterAnimation) {
        isMotioning = true;
        var to = (Vector2)obj.transform.localPosition;
        var from = new Vector2(to.x, Screen.height);
        if (!forward) {
            from = (Vector2)obj.transform.localPosition;
            to = new Vector2(to.x, Screen.height);
        }
        DOTween.Kill(obj.transform);
        obj.transform.localPosition = from;
        obj.transform.DOLocalMove(to, animationTime)
            .SetEase(forward ? Ease.OutBack : Ease.InBack)
            .OnComplete( () => {
                isMotioning = false;
                if (callbackAfterAnimation != null) {
                    callbackAfterAnimation();
                }
            });

        #region alpha
        // A parallel alpha fade runs over the same duration with Circ easing. Only the move's
        // completion clears isMotioning and runs the callback, and a CanvasGroup added here is
        // removed when the fade ends.
        bool isAlreadyHaveCanvasGroup = true;
        var mCanvas = obj.GetComponent<CanvasGroup>();
        if (mCanvas == null) {
            isAlreadyHaveCanvasGroup = false;
            mCanvas = obj.AddComponent<CanvasGroup>();
        }
        float toAlpha = 1f;
        float fromAlpha = 0f;
        if (!forward) {
            toAlpha = 0f;
            fromAlpha = mCanvas.alpha;
        }
        DOTween.Kill(mCanvas);
        mCanvas.alpha = fromAlpha;
        mCanvas
            .DOFade(toAlpha, animationTime)
            .SetEase(forward ? Ease.OutCirc : Ease.InCirc)
            .OnComplete(
                () => {
                    if (!isAlreadyHaveCanvasGroup) {
                        DestroyImmediate(mCanvas);
                    }
                });
        #endregion
    }

    #endregion
}

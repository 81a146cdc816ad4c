/*
 * Base for popups that show and hide either instantly or through an animation that PopupManager
 * looks up by AnimationType. Show and Hide check the cached game object. DoShow and DoHide then
 * either hand the object to the animation delegate or toggle it active directly. DoHide tells
 * PopupManager about the hide first, and removes the popup from it only once hiding finishes: at
 * once, or when the animation invokes its callback.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public abstract class PopupBase : MonoBehaviour, IPopup
{
	protected GameObject cachedGO;
	private int _seq;
	private bool _isEnableBackButtonAction;

	protected virtual void Awake()
	{
		cachedGO = gameObject;
	}

	#region IPopup

	// Seq number is to detect the order in container included more than 1 children
	public int seq { get { return _seq; } set { _seq = value; } }

	// Set Yes if you need this popup to be able to close when pressing back button
	public bool isEnableBackButtonAction { get { return _isEnableBackButtonAction; } set { _isEnableBackButtonAction = value; } }
	public PopupAnimationsType AnimationType { get; set; }

	/// <summary>
	/// The type stays set, so later Show or Hide calls reuse the same animation.
	/// </summary>
	public void ShowWithAnimation(Action callback = null, PopupAnimationsType type = PopupAnimationsType.NONE)
	{
		AnimationType = type;
		Show(callback);
	}

	public virtual void Show(Action didShowCallback = null)
	{
		if (cachedGO == null)
		{
			return;
		}
		Debug.Log("Show [" + cachedGO.name + "]PopupMgr");
		DoShow(didShowCallback, PopupManager.Instance.GetAnimationsByType(AnimationType));
	}

	public virtual void Hide(Action didHideCallback = null)
	{
		if (cachedGO == null)
		{
			Debug.LogError("Can not call Hide(). Popup is null, it's either you call Hide() 2 times, or you didn't create this popup ever");
			return;
		}
		Debug.Log("Hide [" + cachedGO.name + "]PopupMgr");
		DoHide(didHideCallback, PopupManager.Instance.GetAnimationsByType(AnimationType));
	}

	#endregion

	protected virtual void DoShow(Action callback, PopupManager.animationDelegate customAnimations = null)
	{
		CanvasGroup cg = gameObject.GetComponent<CanvasGroup>();
		if (cg == null)
		{
			cg = gameObject.AddComponent<CanvasGroup>();
		}

		if (customAnimations != null)
		{
			// The delegate takes over activating the object and invoking the callback, so the
			// activation and alpha reset below are skipped.
			customAnimations(gameObject, true, callback);

			return;
		}

		cachedGO.SetActive(true);

		cg.alpha = 1;

		if (callback != null)
			callback();
	}

	protected virtual void DoHide(Action callback, PopupManager.animationDelegate customAnimations = null)
	{
		// Removal is wrapped in the callback so an animated hide completes before the popup is
		// dropped from PopupManager.
		Action actionCallback = (() =>
		{
			PopupManager.Instance.RemovePopup(this);
			if (callback != null)
			{
				callback();
			}
		});

		PopupManager.Instance.Hide(gameObject);

		if (customAnimations != null)
		{
			customAnimations(gameObject, false, actionCallback);
		}
		else
		{
			cachedGO.SetActive(false);
			actionCallback();
		}
	}

	protected bool IsVisible()
	{
		if (cachedGO == null)
		{
			return false;
		}

		return cachedGO.activeInHierarchy;
	}
}

/*
 * Turns the first touch into static events: touch on begin, one drag per touch once it moves over
 * 100 pixels, and untouch on end. Only the touch event depends on the touchable flag. Each event
 * starts with an empty handler, so invoking it needs no null check.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class UserInteractManager : SingletonDontDestroy<UserInteractManager>
{
	// touch
	public static event Action<Vector2> OnUserTouch = delegate { };
	Vector2 beginTouchPos = Vector2.zero;

	// drag
	public static event Action<bool> OnUserDrag = delegate { };
	float distanceToAbleDrag = 100f;
	bool isAbleToDrag = true;

	// untouch
	public static event Action<Vector2> OnUserUnTouch = delegate { };

	bool _isAbleToTouch = true;

	public void SetTouchable(bool isTouchable)
	{
		_isAbleToTouch = isTouchable;
	}

	// Update is called once per frame
	void Update()
	{
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
		{
			Log("On broadcast user have just touched");
			beginTouchPos = Input.GetTouch(0).position;
			if (_isAbleToTouch)
			{
				OnUserTouch.Invoke(beginTouchPos);
			}
		}
		else if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
		{
			Vector2 difer = Input.GetTouch(0).position - beginTouchPos;
			// Straight-line distance from the touch's start position.
			float distance = Mathf.Sqrt(difer.x * difer.x + difer.y * difer.y);
			if (distance > distanceToAbleDrag && isAbleToDrag == true)
			{
				// Fires true when the finger moved right; isAbleToDrag then blocks more drags
				// until the touch ends.
				OnUserDrag.Invoke(difer.x > 0f);
				isAbleToDrag = false;
			}
		}
		else if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
		{
			isAbleToDrag = true;
			OnUserUnTouch.Invoke(Input.GetTouch(0).position);
		}
	}
}

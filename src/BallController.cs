/*
 * Drives one shootable ball. Spawn fades and scales it in and records its starting x. The
 * trajectory's begin and end hooks turn physics on and then hand the ball to the
 * GameEventBroadcaster. Hide can fade it out before it runs the dismiss callback and deactivates
 * the ball. While the ball is showing, every physics step checks whether it has moved right of its
 * starting x and, if so, reports it through the wrong-way callback.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Vexe.Runtime.Types;

public class BallController : BaseBehaviour {
	private delegate void UserContact();

	public BallView view;
	public CapsuleCollider BallCollider;

	public TrajectoryScript trajectory;

	public ParticleSystem showingParticle;

	public bool isShowing;
	public int scoredNumber;

	public float touchGroundTime;

	Rigidbody2D rigid2D;

	float _moveForce;
	float _bounceUpForce;

	List<UserContact> _userInteractList = new List<UserContact>();

	Action _dismissCallback = null;
	Action<BallController> _onGoWrongWay = null;

	float originalPosX;

	bool _isForwardAction = true;
	int perfectStreak = 0;

	void OnEnable() {
		rigid2D = gameObject.GetComponent<Rigidbody2D>();
		// Physics stays off until the trajectory reports that the shot has begun, so the ball
		// rests where it was placed.
		rigid2D.simulated = false;

		showingParticle.gameObject.SetActive(true);
	}

	void Start() {
		if (trajectory) {
			trajectory.OnBeginShootBall = OnBeforeShooting;
			trajectory.OnEndShootBall = OnAfterShooting;
		}
	}

	public CapsuleCollider GetBallCollider() {
		return BallCollider;
	}

	public void SetCallBackWhenBallGoWrongWay(Action<BallController> callback) {
		_onGoWrongWay = callback;
	}

	void CheckWrongWay() {
		if (!isShowing) {
			return;
		}
		// Fires on every physics step while the ball is past its start, so the callback repeats
		// until something hides the ball and clears isShowing.
		if (transform.position.x > originalPosX && _onGoWrongWay != null) {
			_onGoWrongWay(this);
		}
	}

	public float GetOriginalDistance() {
		return originalPosX;
	}

	void FixedUpdate() {
		CheckWrongWay();
	}

	public void SetTrajectoryStatus(bool isActive) {
		if (!trajectory) {
			return;
		}

		trajectory.isActive = isActive;
	}

	public void SetNumberOfDots(int numberDots) {
		if (!trajectory) {
			return;
		}
		trajectory.SetNumberOfDots(numberDots);
	}

	public void SetConfiguration(GameModeInfo info) {}

	public void Spawn(Action dismissCallback = null, Action callback = null) {
		Show();
		scoredNumber = 0;
		originalPosX = transform.position.x;
		_dismissCallback = dismissCallback;

		if (callback != null) {
			callback();
		}
	}

	public void Show() {
		isShowing = true;
		gameObject.SetActive(true);

		SpriteRenderer ballSprite = gameObject.GetComponent<SpriteRenderer>();
		Vector3 originalScale = gameObject.transform.localScale;
		// Starts flat with zero height and fully transparent; the 0.5 s tweens restore the saved
		// scale, with an overshoot, and full opacity.
		gameObject.transform.localScale = new Vector3(2f, 0f);
		ballSprite.color = new Color(1f, 1f, 1f, 0f);

		ballSprite.DOFade(1f, 0.5f);
		gameObject.transform.DOScale(originalScale, 0.5f).SetEase(Ease.OutBack);
	}

	public void Hide(bool isHaveEffect = false) {
		isShowing = false;

		if (isHaveEffect) {
			// With the effect on, the callback and deactivation wait until the 1 s fade finishes.
			gameObject.GetComponent<SpriteRenderer>().DOFade(0f, 1f).OnComplete(() => {
				if (_dismissCallback != null) {
					_dismissCallback();
				}
				gameObject.SetActive(false);
			});
			return;
		}

		if (_dismissCallback != null) {
			_dismissCallback();
		}

		gameObject.SetActive(false);
	}

	public void SetSkin(BallItem item) {
		view.SetSkin(item);
	}

	void OnBeforeShooting() {
		rigid2D.simulated = true;
	}

	void OnAfterShooting() {
		showingParticle.gameObject.SetActive(false);
		trajectory.isActive = false;
		SingletonDontDestroy<GameEventBroadcaster>.Instance.OnBallShooted(this);
	}

	void OnScore(int score, bool isPerfect) {
		_isForwardAction = !_isForwardAction;
	}
}

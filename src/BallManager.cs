/*
 * Keeps the balls in play and a reuse pool for all balls ever created. SpawnBall takes an inactive
 * pooled ball or makes a new one, then gives it the current dot count and skin and places it by
 * the current level's bounds or by a distance from the hoop. HideBall takes a ball out of play,
 * and an inactive ball can be reused. SetLongAim switches every ball and the prefab to the long
 * trajectory for a timed period, then SetNormal switches them back.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Vexe.Runtime.Types;

public class BallManager : Singleton<BallManager>
{
	#region configuration
	public Transform ballContainer;
	public GameObject ballPrefab;
	#endregion

	#region score
	/// <summary>
	/// Balls now in play; each is also in _ballPools, which keeps every ball created.
	/// </summary>
	public List<BallController> balls = new List<BallController>();
	private int numberOfDots;
	private BallItem currentBallItem;
	#endregion

	public Bounds[] validBounds;
	private int _level;
	private Tween _disableLongAimTweener;
	private int _oldNumberOfDots;

	#region for pooling
	public List<BallController> _ballPools = new List<BallController>();

	/// <summary>
	/// Returns the first pooled ball that is inactive in the hierarchy, and creates a new ball only
	/// when every pooled ball is active.
	/// </summary>
	private BallController GetBall()
	{
		foreach (BallController ball in _ballPools)
		{
			if (ball.gameObject.activeInHierarchy)
				continue;

			Debug.Log("BallManager: successfuly get the ball from pool");
			return ball;
		}

		return CreateBall();
	}
	#endregion
	#region level system
	public void IncreaseLevel()
	{
		// Clamped to the last index of validBounds, so with 3 bounds the level stops at 2 however
		// often this is called.
		_level = Mathf.Clamp(_level + 1, 0, validBounds.Length - 1);
		Debug.Log("BallManager : increase level : " + _level);
	}

	public void ResetLevel()
	{
		_level = 0;
	}

	public int GetLevel()
	{
		return _level;
	}

	Vector2 GetValidPosition(Bounds validBound)
	{
		// Picks a uniform random point inside the x and y extents of the bounds; z is ignored.
		float px = UnityEngine.Random.Range(validBound.min.x, validBound.max.x);
		float py = UnityEngine.Random.Range(validBound.min.y, validBound.max.y);
		return new Vector2(px, py);
	}

	Vector2 GetPositionByLevel(int level)
	{
		return GetValidPosition(validBounds[level]);
	}
	#endregion

	#region skin system
	public void UpdateSkin(BallItem item)
	{
		currentBallItem = item;
	}
	#endregion

	#region util
	public Vector2 GetFarestBallPosition()
	{
		// With no balls in play this returns the origin.
		if (balls.Count <= 0) return Vector2.zero;

		BallController farestBall = balls[0];
		// Keeps the ball with the largest x; on a tie the earlier ball in the list wins.
		balls.ForEach(b =>
		{
			if (b.transform.position.x > farestBall.transform.position.x)
			{
				farestBall = b;
			}
		});

		return farestBall.transform.position;
	}
	#endregion
	#region ball system
	BallController CreateBall()
	{
		GameObject ball = Instantiate(ballPrefab, ballContainer);
		BallController ballController = ball.GetComponent<BallController>();
		// A prefab without a BallController yields null, and nothing is added to the pool.
		if (ballController == null) return null;
		_ballPools.Add(ballController);

		// Each new ball's collider is registered once with the hoop's cloth; reused balls are not
		// registered again.
		Singleton<HoopController>.instance.AddColliderForCloth(ballController.GetBallCollider());
		Debug.Log("Ballmanager : create new one");
		return ballController;
	}

	public void DeleteAllBalls()
	{
		// Hides without the effect, then empties the in-play list in one step.
		for (int i = balls.Count - 1; i >= 0; i--)
		{
			balls[i].Hide(false);
		}
		balls.Clear();
	}

	public void SpawnBall(int distance = -1)
	{
		Debug.Log("Ballmanager : spawn ball");
		var ball = GetBall();

		balls.Add(ball);

		ball.SetNumberOfDots(numberOfDots);
		ball.SetSkin(currentBallItem);
		ball.SetTrajectoryStatus(true);

		var p = GetPositionByLevel(_level);

		// A negative distance means a random spot in the level bounds; otherwise x is the hoop's x
		// plus distance and only y comes from the bounds, so hoop x 2 and distance 3 give x 5.
		if (distance < 0)
		{
			ball.gameObject.transform.position = p;
		}
		else
		{
			float hoopx = Singleton<HoopController>.instance.GetHoopPosition().x;
			ball.gameObject.transform.position = new Vector2(hoopx + distance, p.y);
		}


		ball.Spawn();
		// A ball that goes the wrong way is routed back here and hidden with the effect.
		ball.SetCallBackWhenBallGoWrongWay(OnBallNeedToHideWithEffect);

		Singleton<GoldManager>.instance.RequestToSpawnGold(ball);
	}

	public void SetNumberOfDots(int number)
	{
		numberOfDots = number;
	}

	public void OnBallNeedToHideWithEffect(BallController ball)
	{
		// Only a ball that is still showing is hidden, so a later wrong-way report does nothing.
		if (ball.isShowing)
			HideBall(ball, true);
	}

	public void OnBallNeedToHide(BallController ball)
	{
		HideBall(ball);
	}

	void HideBall(BallController ball, bool isHaveEffect = false)
	{
		// The hide event is broadcast for any ball, but Hide runs only for a ball still in play.
		SingletonDontDestroy<GameEventBroadcaster>.Instance.OnBallHided(ball);
		if (balls.Contains(ball))
		{
			balls.Remove(ball);
			ball.Hide(isHaveEffect);
		}
	}

	public void SetLongAim()
	{
		// If a long-aim timer is still running, the saved count is restored before the timer is
		// killed, so _oldNumberOfDots keeps the pre-long-aim value and not 999.
		if (_disableLongAimTweener != null)
		{
			SetNumberOfDots(_oldNumberOfDots);
			_disableLongAimTweener.Kill();
		}

		_oldNumberOfDots = numberOfDots;

		SetNumberOfDots(999);
		BallController ballPrefabController = this.ballPrefab.GetComponent<BallController>();
		ballPrefabController.trajectory.SetTrajectoryType(TrajectoryType.LONG);

		balls.ForEach(b =>
		{
			b.trajectory.SetTrajectoryType(TrajectoryType.LONG);
			b.SetNumberOfDots(999);
		});

		_ballPools.ForEach(b =>
		{
			b.trajectory.SetTrajectoryType(TrajectoryType.LONG);
			b.SetNumberOfDots(999);
		});

		// After the effect duration the saved count comes back and SetNormal passes it to every
		// ball.
		_disableLongAimTweener = DOVirtual.DelayedCall(Constant.SPECIAL_EFEFCT_DURATION,
		() =>
		{
			SetNumberOfDots(_oldNumberOfDots);
			SetNormal();
		});
	}

	/// <summary>
	/// Resets the prefab, the balls in play and every pooled ball to the normal trajectory and the
	/// current dot count.
	/// </summary>
	public void SetNormal()
	{
		BallController ballPrefabController = this.ballPrefab.GetComponent<BallController>();
		ballPrefabController.trajectory.SetTrajectoryType(TrajectoryType.NORMAL);
		ballPrefabController.SetNumberOfDots(this.numberOfDots);
		balls.ForEach(b =>
		{
			b.trajectory.SetTrajectoryType(TrajectoryType.NORMAL);
			b.SetNumberOfDots(numberOfDots);
		});
		_ballPools.ForEach(b =>
		{
			b.trajectory.SetTrajectoryType(TrajectoryType.NORMAL);
			b.SetNumberOfDots(numberOfDots);
		});
	}
	#endregion

}

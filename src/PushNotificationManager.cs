/*
 * Keeps one Android notification scheduler for the app's lifetime. At start it clears reminders
 * left from before. When the app pauses, it schedules reminders from the fixed texts plus the
 * messages of unlocked balls, and it cancels them on resume. Pause events that arrive before Start
 * has built the scheduler are ignored.
 */
using System.Collections.Generic;
using UnityEngine;

public class PushNotificationManager : SingletonDontDestroy<PushNotificationManager>
{
	ILocalPushNoti pusher;

	void Start()
	{
		pusher = new AOSLocalPushNoti();
		pusher.InitNotification();
		StopPushSchedule();
	}

	public List<string> notiText = new List<string>();

	List<string> GetNotiUnlockBallTextList()
	{
		List<string> retVal = new List<string>();
		// Only balls the player has unlocked and that carry a non-empty message add a text.
		SingletonDontDestroy<ItemHolder>.instance.ballItems.ForEach((BallItem b) =>
		{
			if (SingletonDontDestroy<GameManager>.instance.IsUnlockThisBall(b) &&
				!string.IsNullOrEmpty(b.notiString))
			{
				retVal.Add(b.notiString);
			}
		});
		return retVal;
	}

	List<string> GetNotiList()
	{
		List<string> totalNotiList = new List<string>(notiText);
		totalNotiList.AddRange(GetNotiUnlockBallTextList());
		return totalNotiList;
	}

	string GetRandomNotiString()
	{
		List<string> v = GetNotiList();
		return v[UnityEngine.Random.Range(0, v.Count)];
	}

	void StopPushSchedule()
	{
		if (pusher == null)
		{
			return;
		}
		pusher.CancelTheSchedule();
	}

	private void OnApplicationPause(bool isPause)
	{
		if (pusher == null)
		{
			return;
		}

		if (isPause)
		{
			pusher.StartTheSchedule(GetNotiList(), Constant.NOTIFICATION_WAIT_TIME);
		}
		else
		{
			pusher.CancelTheSchedule();
		}
	}
}

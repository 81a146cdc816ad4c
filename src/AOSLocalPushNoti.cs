/*
 * Schedules six Android local notifications, one a day for six days, each with a text picked at
 * random from the given list, and cancels all of them at once. StartTheSchedule turns each target
 * time into a whole-second delay through AddSchedule. AddPostNotification then adds a fixed title,
 * icon, sound and vibration before passing it to NotificationManager.
 */
using Assets.SimpleAndroidNotifications;
using System;
using System.Collections.Generic;
using UnityEngine;

public class AOSLocalPushNoti : ILocalPushNoti
{
	public AOSLocalPushNoti()
	{

	}

	public void InitNotification()
	{

	}

	public void StartTheSchedule(List<string> textList, long remindDuration)
	{
		// Each text is drawn on its own, so texts can repeat. An empty list makes Range(0, 0)
		// return 0, and indexing with it throws.
		float perHour = 24;
		AddSchedule(textList[UnityEngine.Random.Range(0, textList.Count)],
			DateTime.Now.AddHours(perHour * 1));
		AddSchedule(textList[UnityEngine.Random.Range(0, textList.Count)],
			DateTime.Now.AddHours(perHour * 2));
		AddSchedule(textList[UnityEngine.Random.Range(0, textList.Count)],
			DateTime.Now.AddHours(perHour * 3));
		AddSchedule(textList[UnityEngine.Random.Range(0, textList.Count)],
			DateTime.Now.AddHours(perHour * 4));
		AddSchedule(textList[UnityEngine.Random.Range(0, textList.Count)],
			DateTime.Now.AddHours(perHour * 5));
		AddSchedule(textList[UnityEngine.Random.Range(0, textList.Count)],
			DateTime.Now.AddHours(perHour * 6));
	}

	void AddSchedule(string notiText, DateTime time)
	{
		TimeSpan scheduleTimeSpan = time - DateTime.Now;
		// The second DateTime.Now is read slightly later, so the span falls just under whole days.
		// Dividing ticks truncates, so a 24-hour target gives 86399 seconds.
		long delayTime = scheduleTimeSpan.Ticks / TimeSpan.TicksPerSecond;
		AddPostNotification(notiText, delayTime);
	}

	void AddPostNotification(string content, long delayTime)
	{
		var notificationParams = new NotificationParams
		{
			Id = UnityEngine.Random.Range(0, int.MaxValue),
			Delay = TimeSpan.FromSeconds(delayTime),
			Title = Application.productName,
			Message = content,
			Ticker = "Basketball Shoot",
			Sound = true,
			Vibrate = true,
			Light = true,
			SmallIcon = NotificationIcon.Event,
			SmallIconColor = new Color(0.0f, 0.5f, 0.0f),
			LargeIcon = "app_icon",
		};

		NotificationManager.SendCustom(notificationParams);
	}

	public void CancelTheSchedule()
	{
		NotificationManager.CancelAll();
	}
}

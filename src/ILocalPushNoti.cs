using System.Collections.Generic;

/// <summary>
/// Local reminder scheduler of one platform.
/// </summary>
public interface ILocalPushNoti
{
    void InitNotification();

    void StartTheSchedule(List<string> textList, long remindDuration);

    void CancelTheSchedule();
}

/*
 * Test component whose public methods call PopupManager to hide the top popup, reserve one, and
 * show message, yes/no and loading popups.
 */
using System.Collections;
using UnityEngine;

public class PopupManagerTest : MonoBehaviour
{
    public void OnTouchHideTheHighestPopup()
    {
        SingletonDontDestroy<PopupManager>.Instance.HideHighestOne();
    }

    public void TestReservePopup()
    {
        SingletonDontDestroy<PopupManager>.Instance.Reserve("PopupMessage");
    }


    public void TestPopupLoading()
	{
        StartCoroutine(TestPopuploadingCoroutine());
	}

    public void TestTweakablePopupLoading() 
    {
        StartCoroutine(TestTweakablePopuploading());
    }

	public void TestPopupMessage()
	{
        SingletonDontDestroy<PopupManager>.Instance.ShowMessage("This is the message popup", "OK");
	}

	public void TestPopupYesNo()
	{
        SingletonDontDestroy<PopupManager>.Instance.ShowYesNo("This is the Yes No popup", "OK", "Cancel");
	}

    IEnumerator TestTweakablePopuploading()
    {
        yield return null;

        // The returned loading popup is kept so its text can be changed at 2 and 4 seconds and it
        // can be hidden at 6 seconds.
        var popup = SingletonDontDestroy<PopupManager>.Instance.ShowTweakableLoading("I going to change this text");

        yield return new WaitForSeconds(2f);

        popup.SetText("I already changed it");

        yield return new WaitForSeconds(2f);

        popup.SetText("I changed it again and it will be disabled in 2 next secs");

        yield return new WaitForSeconds(2f);

        popup.Hide();
    }

    System.Collections.IEnumerator TestPopuploadingCoroutine()

    {
        yield return null;
        // The "DelayMessage" key makes this popup wait one second before it appears.
        SingletonDontDestroy<PopupManager>.Instance.ShowLoading("Just test the Delay Message 1 - Next normal loading have text", "DelayMessage", true);

        SingletonDontDestroy<PopupManager>.Instance.ShowLoading("Testing message 2 - Next only have text no animation", "msg2", true);

        // Animations are off here, so only the text is shown.
        SingletonDontDestroy<PopupManager>.Instance.ShowLoading("Testing message 3 - next only have animations no text", "msg3", false);

        // An empty text hides the label, leaving only the animation.
        SingletonDontDestroy<PopupManager>.Instance.ShowLoading(string.Empty, "msg4", true);

        yield return new WaitForSeconds(3);

        // Each loading is hidden by its key, three seconds apart, at 3, 6, 9 and 12 seconds.
        SingletonDontDestroy<PopupManager>.Instance.HideLoading("DelayMessage");

        yield return new WaitForSeconds(3);

        SingletonDontDestroy<PopupManager>.Instance.HideLoading("msg2");

        yield return new WaitForSeconds(3);

        SingletonDontDestroy<PopupManager>.Instance.HideLoading("msg3");

        yield return new WaitForSeconds(3);

        SingletonDontDestroy<PopupManager>.Instance.HideLoading("msg4");
    }

	// Test callback function
	void OnCallbackFinishSomething()
	{
        Debug.Log("<color=red>PopupManager test callback </color>");
	}

	void OnCallbackFinishSomething2()
	{
        Debug.Log("<color=red>PopupManager test callback - 2 </color>");
	}
}

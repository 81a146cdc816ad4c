/*
 * Keeps a list of the enabled BackButtons, in the order they registered, and handles Escape by
 * pressing the last one added, or by offering to quit when the list is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackButtonManager : SingletonDontDestroy<BackButtonManager> {
    public List<BackButton> buttons;
    protected override void AwakeEx()
    {
        base.AwakeEx();
        // The list is created in AwakeEx, so it exists only on the instance that won the singleton
        // check.
        buttons = new List<BackButton>();
    }

    public void AddButton(BackButton button)
    {
        // The Contains check keeps each button in the list at most once, even if it is enabled
        // again.
        if (!buttons.Contains(button))
        {
            buttons.Add(button);
        }
    }

    public void RemoveButton(BackButton button)
    {
        if (buttons.Contains(button))
        {
            buttons.Remove(button);
        }
    }


    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnClickBack();
        }
    }

    void OnClickBack()
    {
        Debug.Log("OnClickBack, buttons.Count = " + buttons.Count);
        // An empty list means no screen has claimed the back key, so a yes/no popup appears, and
        // yes calls Application.Quit.
        if (buttons.Count == 0)
        {
            SingletonDontDestroy<PopupManager>.Instance.ShowYesNo(
                "Quit Application ?",
                string.Empty,
                string.Empty,
                Application.Quit,
                null);
        }
        else
        {
            // The last entry is the button registered most recently, usually the topmost screen.
            var lastButton = buttons[buttons.Count - 1];
            lastButton.OnClickBack();
        }
    }
}

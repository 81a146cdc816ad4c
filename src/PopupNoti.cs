/*
 * Popup with no behavior of its own beyond PopupBase.
 */
using UnityEngine;

public class PopupNoti : PopupBase {

    public PopupNoti() { }

}

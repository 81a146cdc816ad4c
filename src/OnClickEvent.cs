/*
 * A MonoBehaviour with a parameterless OnClick method whose body is empty, so calling it does
 * nothing.
 */
using UnityEngine;

public class OnClickEvent : MonoBehaviour {
    void OnClick() {

    }
}

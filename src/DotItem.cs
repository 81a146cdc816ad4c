/*
 * Shows or hides the child object that marks a dot as active.
 */
using UnityEngine;

public class DotItem : MonoBehaviour
{
	public GameObject activeObj;

	public void SetActive(bool flag)
	{
		activeObj.SetActive(flag);
	}
}

/*
 * Each frame, moves this object to the world position of the transform given to SetFollow; with
 * none set, it stays where it is.
 */
using UnityEngine;

public class ItemPicker : MonoBehaviour
{
	private Transform follower;

	public void SetFollow(Transform obj)
	{
		follower = obj;
	}

	private void Update()
	{
		if (follower != null)
		{
			transform.position = follower.position;
		}
	}
}

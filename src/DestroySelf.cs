/*
 * Destroys the GameObject this component sits on when DestroyThisObject is called; Unity finishes
 * the removal after the current update.
 */
using UnityEngine;

public class DestroySelf : MonoBehaviour {
	public void DestroyThisObject () {
		Destroy (gameObject);
	}
}

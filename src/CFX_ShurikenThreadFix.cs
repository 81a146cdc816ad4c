/*
 * Turns off emission on every child particle system when enabled, then one frame later turns it
 * back on and replays each system along with its children.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CFX_ShurikenThreadFix : MonoBehaviour
{
	ParticleSystem[] systems;

	void OnEnable()
	{
		this.systems = this.GetComponentsInChildren<ParticleSystem>();
		foreach (var v in this.systems)
		{
			v.enableEmission = false;
		}
		this.StartCoroutine("WaitFrame");
	}

	IEnumerator WaitFrame()
	{
		yield return null;
		foreach (var v in this.systems)
		{
			v.enableEmission = true;
			v.Play(true);
		}
	}
}

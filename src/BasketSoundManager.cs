/*
 * Plays sound effects picked by sound type, from clips set in the inspector list. On wake it sets
 * the volume to 1 or 0 from the music setting and builds the type-to-clip map.
 */
using System.Collections.Generic;
using UnityEngine;

public class BasketSoundManager : SingletonDontDestroy<BasketSoundManager>
{
	public List<SoundStruct> sounds = new List<SoundStruct>();
	private Dictionary<SoundType, AudioClip> _soundMap = new Dictionary<SoundType, AudioClip>();

	#region class
	protected override void AwakeEx()
	{
		SoundManager.SetVolume(DataUtil.GetMusic() ? 1f : 0f);
		// If two entries share a type, the later clip replaces the earlier one.
		sounds.ForEach(s => _soundMap[s.type] = s.clip);
	}
	#endregion

	public void PlaySound(SoundType type)
	{
		// A type with no clip is skipped without a sound.
		if (_soundMap.ContainsKey(type))
		{
			Debug.Log("BasketSoundManager OnPlay: " + type);
			SoundManager.PlaySFX(_soundMap[type]);
		}
	}
}

// Stand-in for the Unity engine (not Unity's code): sound prints "sound <clip name>" instead of
// playing.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;

		public void Play()
		{
			if (clip != null && !mute && AudioListener.volume != 0f)
			{
				Console.WriteLine("sound " + clip.name);
			}
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}
}

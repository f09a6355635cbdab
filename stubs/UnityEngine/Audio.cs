// Stand-in for the Unity engine's audio. There is no sound device: plays are recorded (clip and
// volume) in Host.Played so that a run or a test can see what played. A plain stand-in.
namespace UnityEngine
{
	/// <summary>A named blank placeholder for a sound.</summary>
	public sealed class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public sealed class AudioSource : Behaviour
	{
		public float volume = 1;
		public float pitch = 1;
		public AudioClip clip;

		public void PlayOneShot(AudioClip clip)
		{
			PlayOneShot(clip, 1);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			Record(clip, volume * volumeScale);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Record(clip, 1);
		}

		internal static void Record(AudioClip clip, float volume)
		{
			if (clip != null)
				Host.Played.Add(clip.name + "@" + volume.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume = 1;
	}
}

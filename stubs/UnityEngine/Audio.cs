// Stands in for the engine's audio: sources hold their settings, nothing is heard.
namespace UnityEngine
{
	/// <summary>A blank sound: it has no length.</summary>
	public sealed class AudioClip : Object
	{
	}

	/// <summary>Plays blank clips, which end at once, so it is never playing.</summary>
	public sealed class AudioSource : Behaviour
	{
		private AudioClip m_clip;

		private float m_volume = 1f;

		private bool m_loop;

		public AudioClip clip
		{
			get { return m_clip; }
			set { m_clip = value; }
		}

		public float volume
		{
			get { return m_volume; }
			set { m_volume = value; }
		}

		public bool loop
		{
			get { return m_loop; }
			set { m_loop = value; }
		}

		public bool isPlaying
		{
			get { return false; }
		}

		public void Play()
		{
		}

		public void PlayOneShot(AudioClip clip)
		{
		}

		public void Pause()
		{
		}

		public void Stop()
		{
		}
	}
}

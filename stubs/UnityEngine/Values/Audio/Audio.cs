// Stand-in for UnityEngine.AudioSource, AudioListener, AudioClip and UnityEngine.Audio.AudioMixerGroup (headless engine stub).
// No sound is made: sources keep their state (clip, volume, playing, time) and time runs with the frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }
		public float length => frequency > 0 ? (float)samples / frequency : 0f;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			if (lengthSamples < 0 || channels <= 0 || frequency <= 0) throw new ArgumentException("AudioClip.Create: bad format");
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
		}
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	/// <summary>
	/// isPlaying stays true while time &lt; clip length (or the source loops); time advances by the
	/// unscaled frame time (audio ignores Time.timeScale) at the start of each frame, on active and enabled
	/// sources. playOnAwake sources with a clip start on the first frame they are active.
	/// PlayOneShot records the clips in OneShots (their volume scales in OneShotVolumes); PlayClipAtPoint in PlayedAtPoint.
	/// </summary>
	public sealed class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_audioClip;
		[SerializeField] float m_Volume = 1f;
		[SerializeField] float m_Pitch = 1f;
		[SerializeField] bool m_Loop;
		[SerializeField] bool m_Mute;
		[SerializeField] bool m_PlayOnAwake = true;
		[SerializeField] int m_Priority = 128;
		[SerializeField] Audio.AudioMixerGroup m_OutputAudioMixerGroup;

		float m_Time;
		bool playing, paused, awoken;

		/// <summary>Clips played with PlayOneShot on this source, in order.</summary>
		public readonly List<AudioClip> OneShots = new List<AudioClip>();
		/// <summary>The volumeScale of each PlayOneShot, in the order of OneShots.</summary>
		public readonly List<float> OneShotVolumes = new List<float>();
		/// <summary>Clips played with the static PlayClipAtPoint, in order.</summary>
		public static readonly List<AudioClip> PlayedAtPoint = new List<AudioClip>();

		static readonly List<AudioSource> live = new List<AudioSource>();

		static AudioSource() { Headless.Player.FrameStarted += Tick; }

		public AudioSource() { lock (live) live.Add(this); }

		public AudioClip clip
		{
			get => m_audioClip;
			set
			{
				if (value == m_audioClip) return;
				m_audioClip = value;
				m_Time = 0f;
				if (!paused) playing = false;
			}
		}

		public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
		public float pitch { get => m_Pitch; set => m_Pitch = value; }
		public bool loop { get => m_Loop; set => m_Loop = value; }
		public bool mute { get => m_Mute; set => m_Mute = value; }
		public bool playOnAwake { get => m_PlayOnAwake; set => m_PlayOnAwake = value; }
		public int priority { get => m_Priority; set => m_Priority = Mathf.Clamp(value, 0, 256); }
		public Audio.AudioMixerGroup outputAudioMixerGroup { get => m_OutputAudioMixerGroup; set => m_OutputAudioMixerGroup = value; }
		public bool isPlaying => playing && !paused;

		public float time
		{
			get => m_Time;
			set => m_Time = m_audioClip == null ? 0f : Mathf.Clamp(value, 0f, m_audioClip.length);
		}

		/// <summary>Plays the clip from the current time (from the start once the clip has ended or stopped).</summary>
		public void Play()
		{
			awoken = true;
			if (m_audioClip == null) return;
			if (m_Time >= m_audioClip.length) m_Time = 0f;
			playing = true;
			paused = false;
		}

		public void Stop() { playing = false; paused = false; m_Time = 0f; }
		public void Pause() { if (playing) paused = true; }
		public void UnPause() { paused = false; }

		public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null) { Debug.LogWarning("PlayOneShot was called with a null AudioClip."); return; }
			OneShots.Add(clip);
			OneShotVolumes.Add(volumeScale);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			if (clip != null) PlayedAtPoint.Add(clip);
		}

		static void Tick()
		{
			AudioSource[] sources;
			lock (live)
			{
				live.RemoveAll(s => s == null);
				sources = live.ToArray();
			}
			float dt = Time.unscaledDeltaTime;
			foreach (AudioSource s in sources)
			{
				if (s.gameObject.isPrefabAsset || !s.isActiveAndEnabled) continue;
				if (!s.awoken)
				{
					s.awoken = true;
					if (s.m_PlayOnAwake && s.m_audioClip != null) s.Play();
					continue;
				}
				if (!s.playing || s.paused || s.m_audioClip == null) continue;
				float len = s.m_audioClip.length;
				s.m_Time += dt * Math.Abs(s.m_Pitch);
				if (s.m_Time >= len)
				{
					if (s.m_Loop && len > 0f) s.m_Time %= len;
					else s.Stop();
				}
			}
		}
	}
}

namespace UnityEngine.Audio
{
	/// <summary>A mixer group the game routes sources to; only held as a reference.</summary>
	public class AudioMixerGroup : Object { }
}

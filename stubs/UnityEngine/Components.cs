// Stand-in for the Unity engine (UnityEngine.Camera, AudioSource, Renderer, MeshRenderer, MeshFilter):
// component holders; no drawing, no sound.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		float aspectValue = -1f;

		public float orthographicSize { get; set; } = 5f;

		/// <summary>Width / height of the screen unless set.</summary>
		public float aspect
		{
			get { return aspectValue > 0f ? aspectValue : (float)Screen.width / Screen.height; }
			set { aspectValue = value; }
		}

		public int pixelWidth
		{
			get { return Screen.width; }
		}

		public int pixelHeight
		{
			get { return Screen.height; }
		}
	}

	public class AudioSource : Behaviour
	{
		bool playing;

		public AudioClip clip { get; set; }

		public float volume { get; set; } = 1f;

		/// <summary>True after Play (with a clip) until Stop or Pause: nothing is played, so no clip ends.</summary>
		public bool isPlaying
		{
			get { return playing; }
		}

		public void Play()
		{
			playing = clip != null;
		}

		public void Pause()
		{
			playing = false;
		}

		public void Stop()
		{
			playing = false;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}
	}

	public class Renderer : Component
	{
		Material materialValue;

		public bool castShadows { get; set; }
		public bool receiveShadows { get; set; }

		/// <summary>The renderer's own material (created blank on first use).</summary>
		public Material material
		{
			get
			{
				if (materialValue == null)
				{
					materialValue = new Material { name = "Default-Material (Instance)" };
				}
				return materialValue;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
	}
}

// Stand-in for Unity's built-in components: audio sources (play state kept, a blank clip plays
// for its length), cameras, renderers, colliders, mesh filters and particle systems keep the
// values the code sets and draw nothing.
using System;
using System.Linq;

namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		float _startAt = -1;
		float _pausedAt = -1;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float pitch { get; set; } = 1;
		public float volume { get; set; } = 1;
		public bool playOnAwake { get; set; } = true;

		public bool isPlaying
		{
			get
			{
				if (_startAt < 0 || _pausedAt >= 0 || clip == null || Time.time < _startAt)
					return false;
				return loop || Time.time - _startAt < clip.length;
			}
		}

		public float time
		{
			get
			{
				if (_startAt < 0 || clip == null)
					return 0;
				float t = (_pausedAt >= 0 ? _pausedAt : Time.time) - _startAt;
				return Math.Max(0, loop ? t % clip.length : Math.Min(t, clip.length));
			}
		}

		public void Play() { PlayDelayed(0); }

		public void PlayDelayed(float delay)
		{
			if (_pausedAt >= 0 && delay == 0)
				_startAt += Time.time - _pausedAt;
			else
				_startAt = Time.time + delay;
			_pausedAt = -1;
		}

		public void Pause()
		{
			if (isPlaying)
				_pausedAt = Time.time;
		}

		public void Stop()
		{
			_startAt = -1;
			_pausedAt = -1;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera[] allCameras { get { return Engine.LiveComponents().OfType<Camera>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToArray(); } }
		public float aspect { get; set; } = 4f / 3f;
		public float depth { get; set; }
		public Rect pixelRect { get; set; } = new Rect(0, 0, Screen.width, Screen.height);
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }
		public RenderTexture targetTexture { get; set; }
		/// <summary>
		/// Draws nothing; Unity renders the camera's view into its target.
		/// </summary>
		public void Render() { }
		/// <summary>
		/// Both conversions return the point unchanged; Unity projects it through the camera's view
		/// and projection.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public class Renderer : Component
	{
		public Material material { get; set; } = new Material();
		public bool castShadows { get; set; }
		public bool useLightProbes { get; set; }
	}

	public sealed class LineRenderer : Renderer
	{
		public bool useWorldSpace { get; set; }
		Vector3[] _positions = new Vector3[0];
		public void SetVertexCount(int count) { Array.Resize(ref _positions, count); }
		public void SetPosition(int index, Vector3 position) { _positions[index] = position; }
		/// <summary>
		/// Colours and widths are ignored here; Unity's line renderer stores and draws them.
		/// </summary>
		public void SetColors(Color start, Color end) { }
		public void SetWidth(float start, float end) { }
	}

	public class Collider : Component { }

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; }
	}

	public sealed class MeshFilter : Component
	{
		public Mesh mesh { get; set; } = new Mesh();
	}

	public sealed class ParticleSystem : Component
	{
		public int emitted { get; private set; }
		public void Emit(int count) { emitted += count; }
	}
}

// Stand-in for the Unity engine's components (UnityEngine): Renderer, SpriteRenderer, Material, Shader,
// Collider, BoxCollider, Animation, AudioSource, AudioClip and ParticleSystem. Not the real engine:
// they hold the state the game's scripts set; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material ();
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = new Color (1, 1, 1, 1);
	}

	public class Material
	{
		public Shader shader;
		public Color color = new Color (1, 1, 1, 1);
		public Vector2 textureOffset;

		public void SetTextureOffset (string propertyName, Vector2 offset)
		{
			textureOffset = offset;
		}

		internal Material Copy ()
		{
			return (Material)MemberwiseClone ();
		}
	}

	public class Shader : Object
	{
		public static Shader Find (string name)
		{
			return new Shader { name = name };
		}
	}

	// A plain collider is a 1 x 1 x 1 box about the object's position; rotation is ignored.
	public class Collider : Component
	{
		public bool enabled = true;

		internal virtual Vector3 extent { get { return new Vector3 (1, 1, 1); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3 (1, 1, 1);

		internal override Vector3 extent { get { return size; } }
	}

	// Remembers the clip last played.
	public class Animation : Component
	{
		public string clip;

		public void Play (string animation)
		{
			clip = animation;
		}
	}

	public class AudioClip : Object
	{
	}

	// Remembers what plays: the clip and its state, and the one-shots that were loud enough to hear.
	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying;
		public List<AudioClip> heard = new List<AudioClip> ();

		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}

		public void Pause ()
		{
			isPlaying = false;
		}

		public void PlayOneShot (AudioClip shot)
		{
			if (volume > 0)
				heard.Add (shot);
		}
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public bool isPlaying;

		public void Play ()
		{
			isPlaying = true;
		}
	}
}

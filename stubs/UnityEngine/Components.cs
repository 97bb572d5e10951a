// Stand-in for the Unity engine (UnityEngine): physics, camera and audio components (plain data:
// no geometry, nothing heard) and the inspector attributes.
using System;

namespace UnityEngine
{
	public class Collider : Behaviour { }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
		public float drag;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
	}

	public class AudioClip : Object { }
	public class Sprite : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float volume = 1;
		public int priority = 128;
		public bool isPlaying;
		/// <summary>
		/// isPlaying stays true after Play until Stop is called, while in Unity it turns false once
		/// a non-looping clip ends.
		/// </summary>
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
		public void PlayOneShot (AudioClip clip) { isPlaying = true; }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public struct RaycastHit
	{
		public float distance;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator LayerMask (int value) { return new LayerMask { value = value }; }
	}

	public static class Physics
	{
		/// <summary>There is no geometry here, so a ray hits nothing.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit ();
			return false;
		}
	}

	/// <summary>
	/// Nothing reads these attributes in this stub, while Unity's inspector draws from them.
	/// </summary>
	public class HeaderAttribute : Attribute { public int order { get; set; } public HeaderAttribute (string header) { } }
	public class TooltipAttribute : Attribute { public TooltipAttribute (string tooltip) { } }
	public class RangeAttribute : Attribute { public RangeAttribute (float min, float max) { } }
	public class MultilineAttribute : Attribute { }
	public class HideInInspector : Attribute { }
	public class AddComponentMenu : Attribute { public AddComponentMenu (string menuName) { } }
}

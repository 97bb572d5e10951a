// The host's helpers for building scenes: named objects with the components a designer would
// add. Sprites and clips are blank placeholders with names.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Creates named GameObjects and attaches UI, audio and physics components to them. Every
/// object-making helper goes through Go, which sets the parent and tag before the active state.
/// </summary>
public static class Kit
{
	public static GameObject Go (string name, GameObject parent = null, bool active = true, string tag = null)
	{
		var g = new GameObject (name);
		// A Unity object tests false when it is null, so a null parent leaves the new object at
		// the scene root.
		if (parent) g.transform.parent = parent.transform;
		if (tag != null) g.tag = tag;
		// The active state is applied last, so an inactive object already sits under its parent
		// with its tag.
		g.SetActive (active);
		return g;
	}

	public static T Add<T> (string name, GameObject parent = null, bool active = true) where T : Component, new()
	{
		return Go (name, parent, active).AddComponent<T> ();
	}

	public static Text Txt (string name, GameObject parent, string text = "", bool active = true)
	{
		var t = Add<Text> (name, parent, active);
		t.text = text;
		return t;
	}

	public static Button Btn (string name, GameObject parent, UnityAction click = null, bool interactable = true)
	{
		var b = Add<Button> (name, parent);
		b.interactable = interactable;
		if (click != null) b.onClick.AddListener (click);
		return b;
	}

	public static Image Img (string name, GameObject parent, string sprite = null)
	{
		var image = Add<Image> (name, parent);
		image.sprite = Sprite (sprite);
		return image;
	}

	/// <summary>
	/// A null name gives no sprite at all, so an Img built without a sprite name shows no bracketed
	/// name in Show. Clip, by contrast, always builds a clip.
	/// </summary>
	public static Sprite Sprite (string name) { return name == null ? null : new Sprite { name = name }; }
	public static AudioClip Clip (string name) { return new AudioClip { name = name }; }

	public static AudioSource Audio (GameObject g)
	{
		return g.AddComponent<AudioSource> ();
	}

	public static Vector3 At (float x, float y, float z) { return new Vector3 (x, y, z); }
}

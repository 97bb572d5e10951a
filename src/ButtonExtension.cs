/*
 * Lets a UI Button take a click listener through an extension method.
 */
using UnityEngine.Events;
using UnityEngine.UI;

public static class ButtonExtension
{
	public static void AddEventListener (this Button button, UnityAction action)
	{
		button.onClick.AddListener (action);
	}
}

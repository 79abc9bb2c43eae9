/*
 * Stand-in for the GoogleAnalytics plug-in: sends nothing. The object's script sets instance when
 * it wakes, and LogScreen keeps the screen titles it is given.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
	public static GoogleAnalytics instance;
	public readonly List<string> screens = new List<string>();

	void Awake()
	{
		instance = this;
	}

	public void LogScreen(string title)
	{
		screens.Add(title);
	}
}

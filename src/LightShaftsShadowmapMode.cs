/*
 * Two shadowmap modes; Dynamic is explicitly zero, so Static is one.
 */
using UnityEngine;

public enum LightShaftsShadowmapMode
{
	Dynamic = 0,
	Static
}

using UnityEngine;
using App.Battle2;

/// <summary>
/// The souls (A/KL.cs, A/NL.cs) and the camera controller reach the entities' properties through
/// accessor-style names (get_N(), set_O(..)); which property a name means depends on the entity's
/// type, as the overloads below set out. Each one forwards to the property.
/// </summary>
public static class EntityAccessors
{
	// Any entity: N = position (with a scalar, the height scale), O = side scale, G = scale,
	// K = game object.
	public static GameObject get_K(this WorldObject o) { return o.GameObject; }

	// Models: N = side, O = collisions, P = alive, Q = dead.

	// Level objects: N = type (set: effect state), O = collapse, P = damage shading.

	// Warriors: N = kind (set: black-out), J = heading, P = poison, O = poison pulse.

	// The camera: N = up axis; N(point) = screen point; N(factor, point) = zoom.
	public static CQ get_N(this A.PB camera) { return new CQ(0, 0, 1); }
	public static CQ? N(this A.PB camera, CQ worldPoint) { return camera.WorldToScreen(worldPoint); }
	public static void N(this A.PB camera, ZP factor, CQ point) { camera.Zoom(factor, point); }
}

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
	public static CQ get_N(this WorldObject o) { return o.Position; }
	public static void set_N(this WorldObject o, CQ position) { o.Position = position; }
	public static void set_N(this WorldObject o, ZP scaleUp) { o.ScaleZ = scaleUp; }
	public static ZP get_O(this WorldObject o) { return o.ScaleXY; }
	public static void set_O(this WorldObject o, ZP scaleSides) { o.ScaleXY = scaleSides; }
	public static ZP get_G(this WorldObject o) { return o.Scale; }
	public static void set_G(this WorldObject o, ZP scale) { o.Scale = scale; }
	public static GameObject get_K(this WorldObject o) { return o.GameObject; }

	// Models: N = side, O = collisions, P = alive, Q = dead.
	public static ESide get_N(this A.W w) { return w.Side; }
	public static bool get_O(this A.W w) { return w.CollisionEnabled; }
	public static void set_O(this A.W w, bool collisionEnabled) { w.CollisionEnabled = collisionEnabled; }
	public static bool get_P(this A.W w) { return w.IsAlive; }
	public static bool get_Q(this A.W w) { return w.IsDead; }

	// Level objects: N = type (set: effect state), O = collapse, P = damage shading.
	public static ELevelObj get_N(this A.V v) { return v.LevelObjType; }
	public static void set_N(this A.V v, A.V.EEffectState state) { v.EffectState = state; }
	public static void set_O(this A.V v, ZP collapse) { v.Collapse = collapse; }
	public static void set_P(this A.V v, ZP damage) { v.Damage = damage; }

	// Warriors: N = kind (set: black-out), J = heading, P = poison, O = poison pulse.
	public static EWarrior get_N(this WarriorView w) { return w.WarriorType; }
	public static void set_N(this WarriorView w, ZP blackOut) { w.BlackOut = blackOut; }
	public static ZP get_J(this WarriorView w) { return w.Rotation; }
	public static void set_J(this WarriorView w, ZP heading) { w.Rotation = heading; }
	public static ZP get_P(this WarriorView w) { return w.Poison; }
	public static void set_P(this WarriorView w, ZP poison) { w.Poison = poison; }
	public static void set_O(this WarriorView w, ZP poisonPulse) { w.PoisonPulse = poisonPulse; }

	// The camera: N = up axis; N(point) = screen point; N(factor, point) = zoom.
	public static CQ get_N(this A.PB camera) { return new CQ(0, 0, 1); }
	public static ZP get_P(this A.PB camera) { return camera.GUIAlphaMult; }
	public static CQ? N(this A.PB camera, CQ worldPoint) { return camera.WorldToScreen(worldPoint); }
	public static void N(this A.PB camera, ZP factor, CQ point) { camera.Zoom(factor, point); }
}

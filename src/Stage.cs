using System;
using UnityEngine;

using App.Battle2;

/// <summary>
/// Base of every stage. StageManager calls SetupWorld, UpdateWorld and CleanupWorld; each step
/// forwards through the names the subclasses override (Enter → C, Update → E → UpdateBattle,
/// D → OnStageRefresh), so whichever name a subclass overrides runs once and its base call reaches
/// the shared work. The per-frame event is raised by the base update, before the subclass's body.
/// </summary>
public abstract class Stage : MonoBehaviour
{
	/// <summary>Layout reference size; the Fix factors scale positions made for it.</summary>
	private const int ReferenceWidth = 1024, ReferenceHeight = 768;

	public static int ScreenWidth
	{
		get { return Screen.width; }
	}

	public static int ScreenHeight
	{
		get { return Screen.height; }
	}

	public static FixedPoint FixX
	{
		get { return (FixedPoint)ScreenWidth / (FixedPoint)ReferenceWidth; }
	}

	public static FixedPoint FixY
	{
		get { return (FixedPoint)ScreenHeight / (FixedPoint)ReferenceHeight; }
	}

	/// <summary>One factor for both axes, so shapes keep their proportions.</summary>
	public static FixedPoint FixNoStretch
	{
		get { return MathFixed.Min(FixX, FixY); }
	}

	public Game Game { get; set; }

	public SharedState SharedState
	{
		get { return Game.SharedState; }
	}

	public World World
	{
		get { return Game.World; }
	}

	/// <summary>The platform wrappers, as the obfuscated stages name them.</summary>
	protected HQ G
	{
		get { return Game.Wrappers; }
	}

	public event EventHandler UpdateEvent;

	public event EventHandler EFinished
	{
		add { UpdateEvent += value; }
		remove { UpdateEvent -= value; }
	}

	public void add_G(EventHandler handler)
	{
		UpdateEvent += handler;
	}

	public void remove_G(EventHandler handler)
	{
		UpdateEvent -= handler;
	}

	public void SetupWorld(World world)
	{
		Enter(world);
	}

	public void UpdateWorld(World world, FixedPoint deltaTime)
	{
		Update(world, deltaTime);
	}

	public void CleanupWorld(World world)
	{
		D(world);
	}

	public void RenderWorld(World world)
	{
		OnCameraRender(world);
	}

	public virtual void Enter(World world)
	{
		C(world);
	}

	public virtual void C(World world)
	{
	}

	public virtual void Update(World world, FixedPoint deltaTime)
	{
		E(world, deltaTime);
	}

	public virtual void E(World world, FixedPoint deltaTime)
	{
		UpdateBattle(world, deltaTime);
	}

	public virtual void UpdateBattle(World world, FixedPoint deltaTime)
	{
		EventHandler handler = UpdateEvent;
		if (handler != null)
		{
			handler(this, EventArgs.Empty);
		}
	}

	public virtual void D(World world)
	{
		OnStageRefresh(world);
	}

	public virtual void OnStageRefresh(World world)
	{
	}

	public virtual void OnCameraRender(World world)
	{
	}
}

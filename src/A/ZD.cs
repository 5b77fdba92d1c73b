using A;
using System;
using UnityEngine;

namespace A
{
	/// <summary>
	/// A pressable screen element (also named Button). The element's look per state (scale, vertical
	/// offset) comes from its BE surfaces; the owning UG group presses, releases and clicks it.
	/// </summary>
	public class ZD
	{
		/// <summary>The states a button rests in between presses.</summary>
		public enum EStableState
		{
			Off,
			On,
			Disabled
		}

		/// <summary>How the button appears: at once, or after its delay has run.</summary>
		public enum XD
		{
			Immediate,
			Delayed
		}

		private readonly K entity;
		private readonly BE[] surfaces;
		private EStableState state = EStableState.Off;
		private bool active = true;
		private PanelPosition position;
		private readonly Measure baseScale;
		private EventHandler onClick;
		private readonly ZDC slot;
		private readonly Phase appearPhase = new Phase();
		private Measure appearDelay;
		private XD appearMode = XD.Immediate;

		public ZD(K entity)
		{
			this.entity = entity;
			this.position = entity.Position;
			this.baseScale = entity.Scale;
			this.surfaces = new BE[Enum.GetValues(typeof(EStableState)).Length];
			for (int i = 0; i < surfaces.Length; i++)
			{
				surfaces[i] = new BE();
			}
			this.slot = new ZDC(this);
		}

		public K Entity
		{
			get { return entity; }
		}

		public bool Active
		{
			get { return active; }
			set
			{
				active = value;
				state = value ? EStableState.Off : EStableState.Disabled;
				UpdateSurface();
			}
		}

		public EStableState State
		{
			get { return state; }
			set
			{
				state = value;
				UpdateSurface();
			}
		}

		public AudioClip ClickSound { get; set; }

		public FixedPoint FloatValue { get; set; }

		public event EventHandler OnClickEvent
		{
			add { onClick += value; }
			remove { onClick -= value; }
		}

		/// <summary>ZD.C: the click event (+=), the appear mode (XD), the appear delay (ZP) and, read back, the appear phase (.C).</summary>
		public ZDC C
		{
			get { return slot; }
			set { value.ApplyTo(this); }
		}

		public Phase AppearPhase
		{
			get { return appearPhase; }
		}

		public Measure AppearDelay
		{
			get { return appearDelay; }
			set { appearDelay = value; }
		}

		public XD AppearMode
		{
			get { return appearMode; }
			set { appearMode = value; }
		}

		/// <summary>A delayed button takes no input until its appear phase has run out.</summary>
		public bool IsShown
		{
			get { return appearMode == XD.Immediate || appearPhase.IsAtMax(); }
		}

		public BE GetSurface(EStableState forState)
		{
			return surfaces[(int)forState];
		}

		public void SetPositionForAllStates(PanelPosition pos)
		{
			position = pos;
		}

		public void SetAlphaForAllStates(Measure alpha)
		{
			entity.Alpha = alpha;
		}

		/// <summary>Puts the entity where the current state's surface says.</summary>
		public void UpdateSurface()
		{
			BE surface = surfaces[(int)state];
			UB face = entity as UB;
			if (face != null)
				face.SetStatePicture((int)state);
			entity.Scale = baseScale * surface.Scale;
			entity.Position = new PanelPosition(position.x, position.y + surface.D);
		}

		/// <summary>Runs the appear delay; the owning group calls it every frame.</summary>
		public void Update(Measure deltaTime)
		{
			if (appearMode == XD.Delayed && !appearPhase.IsAtMax())
			{
				// No delay left to run: the button is there at once.
				if (appearDelay <= FixedPoint.Zero)
					appearPhase.Value = Phase.MAX;
				else
					appearPhase.Increment(deltaTime, appearDelay);
			}
		}

		public bool IsPointWithinArea(int x, int y)
		{
			return entity.IsPointWithinArea(x, y);
		}

		/// <summary>HitArea.D(x, y): IsPointWithinArea under the letter ShopSwipeController uses.</summary>
		public bool D(int x, int y)
		{
			return IsPointWithinArea(x, y);
		}

		internal void RaiseClick()
		{
			EventHandler handler = onClick;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}
	}

	/// <summary>The value of ZD.C.</summary>
	public sealed class ZDC
	{
		private readonly ZD owner;
		private readonly object value;

		internal ZDC(ZD owner)
		{
			this.owner = owner;
		}

		private ZDC(object value)
		{
			this.value = value;
		}

		public static implicit operator ZDC(ZD.XD mode) { return new ZDC(mode); }
		public static implicit operator ZDC(FixedPoint delay) { return new ZDC(delay); }

		public static ZDC operator +(ZDC slot, EventHandler handler)
		{
			slot.owner.OnClickEvent += handler;
			return slot;
		}

		public static ZDC operator -(ZDC slot, EventHandler handler)
		{
			slot.owner.OnClickEvent -= handler;
			return slot;
		}

		/// <summary>The appear phase's value.</summary>
		public Measure C
		{
			get { return owner.AppearPhase.Value; }
			set { owner.AppearPhase.Value = value; }
		}

		internal void ApplyTo(ZD button)
		{
			if (value is ZD.XD)
				button.AppearMode = (ZD.XD)value;
			else if (value is FixedPoint)
				button.AppearDelay = (FixedPoint)value;
		}
	}

	/// <summary>The look of a button in one state: scale (also E) and vertical offset D.</summary>
	public sealed class BE
	{
		private Measure scale = (Measure)1;
		private Measure offsetY;

		public Measure Scale
		{
			get { return scale; }
			set { scale = value; }
		}

		public Measure E
		{
			get { return scale; }
			set { scale = value; }
		}

		public Measure D
		{
			get { return offsetY; }
			set { offsetY = value; }
		}
	}


	/// <summary>
	/// Wraps screen elements into buttons (also named ButtonFactory). The variants differ only in
	/// the element they are given; every state starts with the element's own look.
	/// </summary>
	public static class AE
	{
		public static ZD C(K entity)
		{
			return new ZD(entity);
		}

		public static ZD E(K entity)
		{
			return new ZD(entity);
		}

		public static ZD F(K entity)
		{
			return new ZD(entity);
		}

		/// <summary>Lays the button out again at its current state.</summary>
		public static void F(ZD button)
		{
			button.UpdateSurface();
		}

		public static ZD CreateMainMenuButton(K entity)
		{
			return C(entity);
		}

		public static ZD CreatePowerupButton(K entity)
		{
			return E(entity);
		}
	}
}

/// <summary>ZD and BE members as the A code calls them.</summary>
public static class ZDLetters
{
	public static void C(this ZD button, PanelPosition pos) { button.SetPositionForAllStates(pos); }
	public static BE C(this ZD button, ZD.EStableState state) { return button.GetSurface(state); }
	/// <summary>C(): clicks the button, as a tap on it would.</summary>
	public static void C(this ZD button) { button.RaiseClick(); }
	public static void D(this ZD button) { button.UpdateSurface(); }
	public static void E(this ZD button, Measure alpha) { button.SetAlphaForAllStates(alpha); }
	public static void add_C(this ZD button, EventHandler handler) { button.OnClickEvent += handler; }
}

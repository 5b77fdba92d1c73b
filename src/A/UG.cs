using A;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace A
{
	/// <summary>
	/// A group of buttons that share one stylus (also named RelatedButtons and ButtonGroup). Its
	/// per-frame handler, hooked to the stage's update event, presses the button under the stylus and
	/// clicks it when the stylus is lifted over it.
	/// </summary>
	public class UG
	{
		/// <summary>Arguments of the group's click event: the button that was clicked.</summary>
		public class ButtonSelectedEventArgs : EventArgs
		{
			public ButtonSelectedEventArgs(ZD button)
			{
				Button = button;
			}

			public ZD Button { get; private set; }
		}

		public sealed class SG : ButtonSelectedEventArgs
		{
			public SG(ZD button) : base(button)
			{
			}
		}

		private readonly OL stylus;
		private readonly AudioSource soundPlayer;
		private readonly List<ZD> buttons = new List<ZD>();
		private readonly UGC slot;
		private EventHandler onClick;
		private ZD pressed;
		private bool wasDown;
		private bool active = true;

		public UG(OL stylus, AudioSource soundPlayer)
		{
			this.stylus = stylus;
			this.soundPlayer = soundPlayer;
			this.slot = new UGC(this);
		}

		public bool Active
		{
			get { return active; }
			set
			{
				active = value;
				if (!value)
				{
					Reset();
				}
			}
		}

		/// <summary>UG.D: Active under its letter.</summary>
		public bool D
		{
			get { return Active; }
			set { Active = value; }
		}

		public AudioClip DefaultClickSound { get; set; }

		/// <summary>The first active button under the point, or null.</summary>
		public ZD ElementAt(int x, int y)
		{
			foreach (ZD button in buttons)
			{
				if (button.Active && button.IsPointWithinArea(x, y))
				{
					return button;
				}
			}
			return null;
		}

		public IEnumerable<ZD> Buttons
		{
			get { return buttons; }
		}

		public event EventHandler OnClickEvent
		{
			add { onClick += value; }
			remove { onClick -= value; }
		}

		public event EventHandler Click
		{
			add { onClick += value; }
			remove { onClick -= value; }
		}

		/// <summary>UG.C: see UGC.</summary>
		public UGC C
		{
			get { return slot; }
			set { value.ApplyTo(this); }
		}

		public void Add(ZD button)
		{
			buttons.Add(button);
		}

		/// <summary>Releases every button without clicking it.</summary>
		public void Reset()
		{
			pressed = null;
			foreach (ZD button in buttons)
			{
				if (button.Active && button.State != ZD.EStableState.Off)
				{
					button.State = ZD.EStableState.Off;
				}
			}
		}

		/// <summary>The per-frame handler.</summary>
		public void Update(object sender, EventArgs e)
		{
			Measure deltaTime = (Measure)Time.deltaTime;
			foreach (ZD button in buttons)
			{
				button.Update(deltaTime);
			}
			bool down = stylus.IsDown;
			if (!active)
			{
				wasDown = down;
				return;
			}
			int x = stylus.PosX;
			int y = stylus.PosY;
			if (down && !wasDown)
			{
				pressed = null;
				foreach (ZD button in buttons)
				{
					if (button.Active && button.IsShown && button.IsPointWithinArea(x, y))
					{
						pressed = button;
						button.State = ZD.EStableState.On;
						break;
					}
				}
			}
			else if (down && pressed != null)
			{
				ZD.EStableState state = pressed.IsPointWithinArea(x, y) ? ZD.EStableState.On : ZD.EStableState.Off;
				if (pressed.State != state)
				{
					pressed.State = state;
				}
			}
			else if (!down && wasDown && pressed != null)
			{
				ZD button = pressed;
				pressed = null;
				if (button.Active)
				{
					button.State = ZD.EStableState.Off;
				}
				if (button.IsPointWithinArea(x, y))
				{
					AudioClip sound = button.ClickSound != null ? button.ClickSound : DefaultClickSound;
					if (sound != null && soundPlayer != null)
					{
						soundPlayer.PlayOneShot(sound);
					}
					button.RaiseClick();
					EventHandler handler = onClick;
					if (handler != null)
					{
						handler(this, new SG(button));
					}
				}
			}
			wasDown = down;
		}
	}

	/// <summary>The value of UG.C: the click event (+=), the per-frame handler (as an EventHandler), and set from a default click sound or the active flag.</summary>
	public sealed class UGC
	{
		private readonly UG owner;
		private readonly object value;

		internal UGC(UG owner)
		{
			this.owner = owner;
		}

		private UGC(object value)
		{
			this.value = value;
		}

		public static implicit operator UGC(AudioClip sound) { return new UGC(sound); }
		public static implicit operator UGC(bool active) { return new UGC(active); }
		public static implicit operator bool(UGC slot) { return slot.owner.Active; }
		public static implicit operator EventHandler(UGC slot) { return new EventHandler(slot.owner.Update); }

		/// <summary>Enumerates the group's buttons (foreach over UG.C).</summary>
		public IEnumerator<ZD> GetEnumerator()
		{
			return owner.Buttons.GetEnumerator();
		}

		public static UGC operator +(UGC slot, EventHandler handler)
		{
			slot.owner.OnClickEvent += handler;
			return slot;
		}

		public static UGC operator -(UGC slot, EventHandler handler)
		{
			slot.owner.OnClickEvent -= handler;
			return slot;
		}

		internal void ApplyTo(UG group)
		{
			if (value is bool)
				group.Active = (bool)value;
			else if (owner == null)
				group.DefaultClickSound = value as AudioClip;
		}
	}

}

/// <summary>UG members as the A code calls them.</summary>
public static class UGLetters
{
	public static void C(this UG group, ZD button) { group.Add(button); }
	public static void C(this UG group) { group.Reset(); }
	/// <summary>C(x, y): the active button under the point, or null (ElementAt).</summary>
	public static ZD C(this UG group, int x, int y) { return group.ElementAt(x, y); }
	public static void add_C(this UG group, EventHandler handler) { group.OnClickEvent += handler; }
}

using App.Battle2;
using System;
using UnityEngine;

namespace App.Battle2
{
	/// <summary>
	/// The other names the callers use for ScreenElement's members: the descriptive names of the
	/// panel code (CenterPos, Colour, Height, Activate …) and the one-letter names of the A code
	/// (K: C alpha, D position, E depth, F tint, G scale, H width, I height, J rotation, N batch key).
	/// </summary>
	public abstract partial class ScreenElement
	{
		/// <summary>World2 draws lower depths first; inside one depth, elements of one batch key stay together.</summary>
		public int RenderingLayer
		{
			get { return this.Depth; }
		}

		public int RenderingOrder
		{
			get { return this.Layer; }
		}

		public World2 World
		{
			set { this.Engine = value; }
		}

		public PanelPosition CenterPos
		{
			get { return this.Position; }
			set { this.Position = value; }
		}

		public virtual Measure Height
		{
			get { return this.Height2; }
			set { this.Height2 = value; }
		}

		public Color Colour
		{
			get { return this.Tint; }
			set { this.Tint = value; }
		}

		public Color Color
		{
			get { return this.Tint; }
			set { this.Tint = value; }
		}

		public Measure Opacity
		{
			get { return this.Alpha; }
			set { this.Alpha = value; }
		}

		/// <summary>The batch key, as the renderer reads it.</summary>
		public int TextureId
		{
			get { return this.Layer; }
			set { this.Layer = value; }
		}

		/// <summary>Pool hand-out: the screen size gives the culling margins.</summary>
		public void Activate(Measure screenWidth, Measure screenHeight)
		{
			this.Freeze(screenWidth, screenHeight);
		}

		public void Deactivate()
		{
			this.Unfreeze();
		}

		public void FillScreen()
		{
			this.FitToStage();
		}

		public void ResizeToFullScreen()
		{
			this.FitToStage();
		}

		/// <summary>Without bounds a rectangle covers the screen; a sprite takes its texture's size.</summary>
		public virtual void SetBounds()
		{
			this.FitToStage();
		}

		public void ResizeToScreenPixelArea(Measure left, Measure top, Measure right, Measure bottom)
		{
			this.SetBounds(left, top, right, bottom);
		}

		/// <summary>The hit area decides when one is set, else the element's own scaled box.</summary>
		public bool IsPointWithinArea(int x, int y)
		{
			if (this.ScreenArea != null)
				return this.ScreenArea.C(x, y);
			Measure halfWidth = this.Width * this.Scale / (Measure)2;
			Measure halfHeight = this.Height2 * this.Scale / (Measure)2;
			return (Measure)x >= this.Position.x - halfWidth && (Measure)x <= this.Position.x + halfWidth
				&& (Measure)y >= this.Position.y - halfHeight && (Measure)y <= this.Position.y + halfHeight;
		}

		public Measure C
		{
			get { return this.Alpha; }
			set { this.Alpha = value; }
		}

		public PanelPosition D
		{
			get { return this.Position; }
			set { this.Position = value; }
		}

		public int E
		{
			get { return this.Depth; }
			set { this.Depth = value; }
		}

		public Color F
		{
			get { return this.Tint; }
			set { this.Tint = value; }
		}

		public Measure G
		{
			get { return this.Scale; }
			set { this.Scale = value; }
		}

		public Measure H
		{
			get { return this.Width; }
			set { this.Width = value; }
		}

		public Measure I
		{
			get { return this.Height2; }
			set { this.Height2 = value; }
		}

		public Measure J
		{
			get { return this.Rotation; }
			set { this.Rotation = value; }
		}

		public int N
		{
			get { return this.Layer; }
			set { this.Layer = value; }
		}

		public int L
		{
			get { return this.Depth; }
			set { this.Depth = value; }
		}
	}

}

/// <summary>
/// The A code calls K's property accessors as methods (get_C(), set_E(3) …) and a few one-letter
/// methods; C# cannot declare those beside the properties, so they live here.
/// </summary>
public static class ScreenElementLetters
{
	public static void set_C(this ScreenElement e, Measure value) { e.Alpha = value; }
	public static PanelPosition get_D(this ScreenElement e) { return e.Position; }
	public static void set_D(this ScreenElement e, PanelPosition value) { e.Position = value; }
	public static void set_E(this ScreenElement e, int value) { e.Depth = value; }
	public static void set_F(this ScreenElement e, Color value) { e.Tint = value; }
	public static void set_G(this ScreenElement e, Measure value) { e.Scale = value; }
	public static Measure get_H(this ScreenElement e) { return e.Width; }
	public static void set_H(this ScreenElement e, Measure value) { e.Width = value; }
	public static Measure get_I(this ScreenElement e) { return e.Height2; }
	public static void set_I(this ScreenElement e, Measure value) { e.Height2 = value; }
	public static void set_J(this ScreenElement e, Measure value) { e.Rotation = value; }
	public static Matrix4x4 N(this ScreenElement e) { return e.BuildMatrix(); }
	public static void O(this ScreenElement e) { e.Deactivate(); }
	public static void T(this ScreenElement e) { e.FitToStage(); }
}

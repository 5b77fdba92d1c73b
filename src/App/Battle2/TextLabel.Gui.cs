using App.Battle2;
using UnityEngine;

namespace App.Battle2
{
	/// <summary>
	/// TextLabel under the names of the other code versions (Text: Value, ResizeToFitTextFixNoStretch;
	/// A.WB: N, S(), R(), V(); the descriptive A code: DefaultColour, Setup()).
	/// </summary>
	public sealed partial class TextLabel
	{
		public string Value
		{
			get { return this.Text; }
			set { this.Text = value; }
		}

		public Color DefaultColour
		{
			get { return this.Tint; }
			set { this.Tint = value; }
		}

		/// <summary>WB.N: the text, the font or (set once) the world, by the value's type.</summary>
		public new TextLabelN N
		{
			get { return new TextLabelN(this); }
			set { value.ApplyTo(this); }
		}

		public void ResizeToFitTextFixNoStretch()
		{
			this.FitToTextureIdFixed();
		}

		public void Setup()
		{
			this.FitToTextureIdFixed();
		}

		/// <summary>The HUD's name (BattleGUITextBox.Update): size from the text.</summary>
		public void Update()
		{
			this.FitToTextureIdFixed();
		}

		/// <summary>Width over height.</summary>
		public Measure Aspect
		{
			get { return this.Height == Measure.Zero ? Measure.Zero : this.Width / this.Height; }
		}

		public void S()
		{
			this.FitToTextureIdFixed();
		}

		public void R()
		{
			this.FitToTextureId();
		}

		public void V()
		{
			this.AllignPositionToPixels();
		}

		/// <summary>Rounds the centre to whole pixels so glyphs are not sampled between texels.</summary>
		public void AllignPositionToPixels()
		{
			this.Position = new PanelPosition(Mathf.Round(this.Position.x.ToFloat()), Mathf.Round(this.Position.y.ToFloat()));
		}
	}

	/// <summary>The value of TextLabel.N: reads as the text or the font, is set from a text, a font or a world.</summary>
	public struct TextLabelN
	{
		private readonly TextLabel label;
		private readonly object value;

		public TextLabelN(TextLabel label)
		{
			this.label = label;
			this.value = null;
		}

		private TextLabelN(object value)
		{
			this.label = null;
			this.value = value;
		}

		public static implicit operator TextLabelN(string text) { return new TextLabelN(text); }
		public static implicit operator TextLabelN(AngelFont font) { return new TextLabelN(font); }
		public static implicit operator TextLabelN(World2 world) { return new TextLabelN(world); }

		public static implicit operator string(TextLabelN n) { return n.label != null ? n.label.Text : n.value as string; }
		public static implicit operator AngelFont(TextLabelN n) { return n.label != null ? n.label.Font : n.value as AngelFont; }

		public int Length
		{
			get { return ((string)this).Length; }
		}

		public FastTexture Texture
		{
			get { return ((AngelFont)this).Texture; }
		}

		internal void ApplyTo(TextLabel target)
		{
			if (value is World2)
				target.Engine = (World2)value;
			else if (value is AngelFont)
				target.Font = (AngelFont)value;
			else
				target.Text = (string)value ?? string.Empty;
		}
	}

}

namespace App.Battle2
{
	/// <summary>CountdownTimer under the A names (YB, YB.XB, C).</summary>
	public sealed partial class CountdownTimer
	{
		public static class XB
		{
			public static readonly CountdownTimer.TimeFormat D = CountdownTimer.TimeFormat.ShortFormat;

			public static readonly CountdownTimer.TimeFormat hz = CountdownTimer.TimeFormat.LongFormat;
		}

		public void C(System.TimeSpan remaining, Measure deltaTime)
		{
			this.Display(remaining, deltaTime);
		}
	}
}

public static class TextLabelLetters
{
}

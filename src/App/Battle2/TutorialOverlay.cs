/*
 * Runs the battle tutorial's narration overlay. ShowText lays out a narrator sprite, a tilted text
 * box and wrapped text. Each frame, Update grows them in along an eased scale curve, advances a
 * reading timer and then a wait timer, and turns an edge-triggered click into a story skip once an
 * ignore-clicks window has run out. Hide, Reset, Pause and Resume change only alphas, the Visible
 * flag and the timers, so the sprites that ShowText creates are reused for later lines and must
 * exist before Reset is called. The same file also has a label that sizes itself from its font, a
 * countdown that flashes its label at the limit, and a warrior view that rebuilds its shader, tint
 * and texture whenever a status that affects its look changes.
 */
using System;
using UnityEngine;

namespace App.Battle2
{
	/// <summary>
	/// Holds three kinds of state: script-set switches (the public bool properties), layout
	/// computed once per show (positions, tilt, line count), and timers that Update advances every
	/// frame.
	/// </summary>
	public sealed class TutorialOverlay
	{
		private readonly Battle battle;
		private readonly TutorialElements elements;
		private readonly World2 world;
		private readonly GuiManager gui;
		private readonly AudioClip openSound;
		private readonly int depth;
		private readonly TextLabel continueLabel;
		/// <summary>
		/// While this timer is still running, Update only advances it, so skip clicks and the
		/// continue flash are both held back until it has finished.
		/// </summary>
		private readonly AnimationTimer ignoreClicksTimer;
		private readonly AnimationTimer narratorTimer;
		private readonly AnimationTimer textBoxTimer;
		private readonly AnimationTimer flashTimer;
		/// <summary>
		/// The wait timer and text timer start at EndValue, so a fresh overlay begins in the
		/// after-text state until ShowText rewinds textTimer.
		/// </summary>
		private readonly AnimationTimer waitTimer;
		private readonly AnimationTimer textTimer;

		private int lineCount;

		/// <summary>
		/// Holds the previous frame's ClickAttempt so that a skip fires on the press edge and not
		/// on every frame the button is held; it is only refreshed while the pointer is over no GUI
		/// element and Skippable is set.
		/// </summary>
		private bool lastClickAttempt;

		/// <summary>
		/// Written by Pause and read by Resume to put the continue label back to one of its two
		/// alphas.
		/// </summary>
		private bool continueWasVisible;

		private ArrowSprite narratorSprite;

		private ArrowSprite textBoxSprite;

		private TextBlock textBlock;

		private PanelPosition textBoxPos;

		private PanelPosition narratorPos;

		/// <summary>
		/// Built in ShowText to cover the whole screen and handed to the input device while a skip
		/// is possible.
		/// </summary>
		private ClickArea blockedArea;

		private Measure tilt;

		private Measure textDelay;

		private Measure waitDuration;

		/// <summary>
		/// Set by Update when the pointer is pressed where no skip applies; the next ShowText
		/// restarts the ignore-clicks window only when this is set.
		/// </summary>
		private bool restartIgnoreClicks;

		private bool allowContinue;

		protected bool isCompact;

		private ETutorialNarrator narrator;

		private bool skippable;

		private bool clickAttack;

		private bool clickDefend;

		private bool clickTarget;

		private bool purchaseTower;

		private bool purchaseKnights;

		private bool purchasePaladins;

		private bool skipStory;

		private string text;

		private GameFont font;

		private PanelPosition customPos;

		private ESide side;

		private bool visible;

		public TutorialOverlay(World2 world, Battle battle, GuiManager gui, AudioClip openSound, ESide side, int depth)
		{
			// All timers are created before anything reads them, and the lookups read here set the
			// initial values of AllowContinue, IsCompact and Narrator.
			this.ignoreClicksTimer = new AnimationTimer();
			this.narratorTimer = new AnimationTimer();
			this.textBoxTimer = new AnimationTimer();
			this.flashTimer = new AnimationTimer();
			this.waitTimer = new AnimationTimer(AnimationTimer.EndValue);
			this.textTimer = new AnimationTimer(AnimationTimer.EndValue);
			this.allowContinue = (ConstLookup.GetInt(3104) != 0);
			this.isCompact = (ConstLookup.GetInt(3108) != 0);
			this.narrator = (ETutorialNarrator)ConstLookup.GetInt(3112);
			this.world = world;
			this.battle = battle;
			this.elements = this.battle.TutorialElements;
			this.gui = gui;
			this.Side = side;
			this.Font = this.battle.CommonElements.FontSmall;
			this.depth = depth;
			this.openSound = openSound;
			// The label's Font is assigned before its Text, and both before FitToTextureIdFixed,
			// because the fit measures Text with that font.
			this.continueLabel = world.Texts.Create();
			this.continueLabel.Font = this.Font;
			this.continueLabel.Text = this.battle.Game.SharedState.Texts.Get(ResourceText.ReadString(6533));
			this.continueLabel.Depth = this.depth + ConstLookup.GetInt(3116);
			// For example, a 720-high screen with a strip ratio of 0.2 and a divisor of 2 gives a
			// strip of 72, which puts the label at y = 648.
			Measure stripHeight = (Measure)Stage.ScreenHeight * Global.Consts.Tutorial.CinematicStrips.StripToScreenHeightRatio / (Measure)ConstLookup.GetInt(3120);
			this.continueLabel.Position = new PanelPosition((Measure)(Stage.ScreenWidth / ConstLookup.GetFloat(3124)), (Measure)Stage.ScreenHeight - stripHeight);
			this.continueLabel.FitToTextureIdFixed();
			this.continueLabel.Alpha = (Measure)ConstLookup.GetFloat(3128);
		}
		public bool Skippable
		{
			get
			{
				return this.skippable;
			}
			set
			{
				this.skippable = value;
			}
		}
		public bool AllowContinue
		{
			get
			{
				return this.allowContinue;
			}
			set
			{
				this.allowContinue = value;
			}
		}
		public bool ClickAttack
		{
			get
			{
				return this.clickAttack;
			}
			set
			{
				this.clickAttack = value;
			}
		}
		public bool ClickDefend
		{
			get
			{
				return this.clickDefend;
			}
			set
			{
				this.clickDefend = value;
			}
		}
		public bool ClickTarget
		{
			get
			{
				return this.clickTarget;
			}
			set
			{
				this.clickTarget = value;
			}
		}
		public bool PurchaseTower
		{
			get
			{
				return this.purchaseTower;
			}
			set
			{
				this.purchaseTower = value;
			}
		}
		public bool PurchaseKnights
		{
			get
			{
				return this.purchaseKnights;
			}
			set
			{
				this.purchaseKnights = value;
			}
		}
		public bool PurchasePaladins
		{
			get
			{
				return this.purchasePaladins;
			}
			set
			{
				this.purchasePaladins = value;
			}
		}
		public bool SkipStory
		{
			get
			{
				return this.skipStory;
			}
			set
			{
				this.skipStory = value;
			}
		}
		public string Text
		{
			get
			{
				return this.text;
			}
			private set
			{
				this.text = value;
			}
		}
		public GameFont Font
		{
			get
			{
				return this.font;
			}
			private set
			{
				this.font = value;
			}
		}
		public PanelPosition CustomPos
		{
			get
			{
				return this.customPos;
			}
			set
			{
				this.customPos = value;
			}
		}
		public ESide Side
		{
			get
			{
				return this.side;
			}
			set
			{
				this.side = value;
			}
		}
		public bool Visible
		{
			get
			{
				return this.visible;
			}
			private set
			{
				this.visible = value;
			}
		}
		public bool IsCompact
		{
			get
			{
				return this.isCompact;
			}
		}
		public AnimationTimer TextTimer
		{
			get
			{
				return this.textTimer;
			}
		}
		public AnimationTimer WaitTimer
		{
			get
			{
				return this.waitTimer;
			}
		}
		public ETutorialNarrator Narrator
		{
			get
			{
				return this.narrator;
			}
			set
			{
				this.narrator = value;
			}
		}
		/// <summary>
		/// Narrators not listed keep narratorPos and tilt from the previous call.
		/// </summary>
		/// <summary>
		/// A value set through C: a narrator picks the narrator, a flag sets AllowContinue.
		/// </summary>
		public struct Setting
		{
			/// <summary>
			/// isNarrator chooses which of the other two fields ApplyTo uses, so a default Setting,
			/// with every field zero, sets AllowContinue to false.
			/// </summary>
			private readonly bool isNarrator;
			private readonly ETutorialNarrator narrator;
			private readonly bool flag;

			private Setting(bool isNarrator, ETutorialNarrator narrator, bool flag)
			{
				this.isNarrator = isNarrator;
				this.narrator = narrator;
				this.flag = flag;
			}

			public static implicit operator Setting(ETutorialNarrator narrator) { return new Setting(true, narrator, false); }
			public static implicit operator Setting(bool flag) { return new Setting(false, default(ETutorialNarrator), flag); }

			internal void ApplyTo(TutorialOverlay overlay)
			{
				if (this.isNarrator)
				{
					overlay.Narrator = this.narrator;
				}
				else
				{
					overlay.AllowContinue = this.flag;
				}
			}
		}

		/// <summary>
		/// The property has only a setter: assigning a narrator or a bool runs through the implicit
		/// conversions into ApplyTo, so the value can only be read back through Narrator or
		/// AllowContinue.
		/// </summary>
		public Setting C
		{
			set { value.ApplyTo(this); }
		}

		/// <summary>
		/// The wait after the text (also named WaitTimer).
		/// </summary>
		public AnimationTimer D
		{
			get { return this.waitTimer; }
		}

		/// <summary>
		/// Each listed case writes a preset anchor and a looked-up tilt, and both girl narrators
		/// share one layout; ShowText calls this before it applies CustomPos and stage scaling.
		/// </summary>
		public void ApplyNarratorLayout(ETutorialNarrator narrator)
		{
			switch (narrator)
			{
			case ETutorialNarrator.OrderRecklessCommander:
				this.narratorPos = (PanelPosition)Global.Consts.Tutorial.Position.Left;
				this.tilt = (Measure)ConstLookup.GetFloat(2856);
				break;
			case ETutorialNarrator.OrderExperiencedCommander:
				this.narratorPos = (PanelPosition)Global.Consts.Tutorial.Position.Center;
				this.tilt = (Measure)ConstLookup.GetFloat(2860);
				break;
			case ETutorialNarrator.OrderSoldier:
				this.narratorPos = (PanelPosition)Global.Consts.Tutorial.Position.Right;
				this.tilt = (Measure)ConstLookup.GetFloat(2864);
				break;
			case ETutorialNarrator.ChaosGoblin:
				this.narratorPos = (PanelPosition)Global.Consts.Tutorial.Position.RightCenter;
				this.tilt = (Measure)ConstLookup.GetFloat(2868);
				break;
			case ETutorialNarrator.ChaosCommander:
				this.narratorPos = (PanelPosition)Global.Consts.Tutorial.Position.Right;
				this.tilt = (Measure)ConstLookup.GetFloat(2872);
				break;
			case ETutorialNarrator.OrderGirlScared:
			case ETutorialNarrator.OrderGirlNormal:
				this.narratorPos = (PanelPosition)Global.Consts.Tutorial.Position.LeftCenter;
				this.tilt = (Measure)ConstLookup.GetFloat(2876);
				break;
			}
		}
		/// <summary>
		/// Every call rewinds the text and text-box timers and recomputes textDelay for the new
		/// length. The full layout runs only when the overlay is not yet Visible, so a call made
		/// while it is visible keeps the old text and positions.
		/// </summary>
		public void ShowText(string text)
		{
			this.textTimer.Progress = AnimationTimer.StartValue;
			this.battle.SetDebugTimeScale((Measure)ConstLookup.GetInt(2880));
			if (this.battle.Tutorial != null)
			{
				// Tutorial may be null, so the step animation and arrows are only touched when a
				// tutorial is running.
				this.battle.Tutorial.StepAnimation.Running = (ConstLookup.GetInt(2884) != 0);
				this.battle.Tutorial.ShowArrows = (ConstLookup.GetInt(2888) != 0);
			}
			// In non-compact mode the narrator timer is not rewound, so after the first show the
			// narrator keeps its final size and only the text box grows in again.
			if (this.isCompact)
			{
				this.narratorTimer.Progress = AnimationTimer.StartValue;
			}
			this.textBoxTimer.Progress = AnimationTimer.StartValue;
			// The ignore-clicks window restarts only after a press outside the skip path, and the
			// flag is reset from a lookup once it has been used.
			if (this.restartIgnoreClicks)
			{
				this.ignoreClicksTimer.Progress = AnimationTimer.StartValue;
				this.restartIgnoreClicks = (ConstLookup.GetInt(2892) != 0);
			}
			// Reading time grows linearly with text length: with a base of 1 and a multiplier of
			// 0.05, a 40-character line gives 1 + 40 × 0.05 = 3.
			this.textDelay = Global.Consts.Tutorial.TextDelayBase + (Measure)text.Length * Global.Consts.Tutorial.TextDelayMult;
			if (!this.Visible)
			{
				this.battle.Game.SoundPlayer.PlayOneShot(this.openSound);
				this.Visible = (ConstLookup.GetInt(2896) != 0);
				// Text is stored only on this branch, which is the one the layout below uses.
				this.Text = text;
				this.ApplyNarratorLayout(this.narrator);
				// A CustomPos of Zero means none is set, so the preset anchor from
				// ApplyNarratorLayout stays.
				if (this.CustomPos != PanelPosition.Zero)
				{
					this.narratorPos = this.CustomPos;
				}
				// Scaling is applied after the override, so CustomPos is given in the same
				// unscaled units as the presets, and the text box offset is then added in scaled
				// units.
				this.narratorPos = this.narratorPos * Stage.FixNoStretch;
				this.textBoxPos = this.narratorPos + new PanelPosition((Measure)ConstLookup.GetInt(2900) * Stage.FixNoStretch, (Measure)ConstLookup.GetInt(2904) * Stage.FixNoStretch);
				if (this.textBlock == null)
				{
					this.textBlock = new TextBlock(this.world, this.Font, Global.Consts.Tutorial.TextBox.Scale.Min * Global.Consts.Tutorial.TextBox.Scale.Ratio, this.depth + ConstLookup.GetInt(2908), (EHorizontalAlignment)ConstLookup.GetInt(2912));
				}
				// The line count comes from wrapping against one fixed text-box texture width, and
				// it then drives both the box's vertical offset and the choice of its texture.
				this.lineCount = this.textBlock.CountLines(this.Text, this.Font, (Measure)this.elements.m_texTextBoxes[ConstLookup.GetInt(2916)].Width * Stage.FixNoStretch);
				if (this.narratorSprite == null)
				{
					this.narratorSprite = this.world.Sprites.Create();
				}
				// The narrator enum's integer value indexes the narrator texture array directly.
				this.narratorSprite.Texture = this.elements.m_texNarrators[(int)this.narrator];
				this.narratorSprite.FitToTextureFixed();
				this.narratorSprite.Depth = this.depth;
				this.narratorSprite.Scale = Global.Consts.Tutorial.Narrator.Scale.LinearMin;
				this.narratorSprite.Position = this.narratorPos;
				// Each extra line pushes the box down by a fixed looked-up step, so the box moves
				// with the text's height.
				PanelPosition lineOffset = new PanelPosition((Measure)ConstLookup.GetInt(2920), (Measure)(this.lineCount * ConstLookup.GetInt(2924)) * Stage.FixNoStretch);
				this.textBoxPos = this.textBoxPos + lineOffset;
				if (this.textBoxSprite == null)
				{
					this.textBoxSprite = this.world.Sprites.Create();
				}
				// With empty text the box texture, text layout, alphas and blocked area are all
				// skipped, but the scale lines below still run on the sprite and text block.
				if (this.Text != string.Empty)
				{
					// The switch picks a box texture by line count relative to a looked-up base:
					// the next three counts each get their own texture, and every other count
					// falls to the default.
					switch (this.lineCount - ConstLookup.GetInt(2928))
					{
					case 0:
						this.textBoxSprite.Texture = this.elements.m_texTextBoxes[ConstLookup.GetInt(2932)];
						break;
					case 1:
						this.textBoxSprite.Texture = this.elements.m_texTextBoxes[ConstLookup.GetInt(2936)];
						break;
					case 2:
						this.textBoxSprite.Texture = this.elements.m_texTextBoxes[ConstLookup.GetInt(2940)];
						break;
					default:
						this.textBoxSprite.Texture = this.elements.m_texTextBoxes[ConstLookup.GetInt(2944)];
						break;
					}
					this.textBoxSprite.FitToTextureFixed();
					// Beyond a looked-up line count the box is stretched by a fixed amount per
					// extra line, because there is no larger texture to switch to.
					if (this.lineCount > ConstLookup.GetInt(2948))
					{
						this.textBoxSprite.Height = this.textBoxSprite.Height + (Measure)(ConstLookup.GetInt(2952) * (this.lineCount - ConstLookup.GetInt(2956))) * Stage.FixNoStretch;
					}
					this.textBoxSprite.Depth = this.depth + ConstLookup.GetInt(2960);
					this.textBoxSprite.Scale = Global.Consts.Tutorial.TextBox.Scale.Min;
					this.textBoxSprite.Position = this.textBoxPos;
					this.textBoxSprite.Rotation = this.tilt;
					PanelPosition boxSize = new PanelPosition(this.textBoxSprite.Width, this.textBoxSprite.Height);
					PanelPosition textPos = this.textBoxPos + new PanelPosition((Measure)ConstLookup.GetInt(2964), (Measure)ConstLookup.GetInt(2968) * Stage.FixNoStretch);
					this.textBlock.Layout(textPos, boxSize, this.Text);
					this.textBlock.SetRotation(this.tilt);
					this.narratorSprite.Alpha = (Measure)ConstLookup.GetFloat(2972);
					this.textBoxSprite.Alpha = (Measure)ConstLookup.GetFloat(2976);
					this.textBlock.SetAlpha((Measure)ConstLookup.GetFloat(2980));
					// The blocked area spans the full screen size, so a skip click anywhere is
					// kept from reaching the game underneath.
					this.blockedArea = new ClickArea(ClickArea.FromRect((Measure)ConstLookup.GetInt(2984), (Measure)ConstLookup.GetInt(2988), (Measure)Stage.ScreenWidth, (Measure)Stage.ScreenHeight));
				}
				// This replaces the minimum scales set above with the curve value at each timer's
				// current progress, so the first frame matches what Update will go on to animate.
				this.narratorSprite.Scale = this.ComputeNarratorScale(this.narratorTimer.Progress) * Global.Consts.Tutorial.Narrator.Scale.Final;
				this.textBoxSprite.Scale = this.ComputeNarratorScale(this.textBoxTimer.Progress) * Global.Consts.Tutorial.TextBox.Scale.Final;
				this.textBlock.Scale = this.textBoxSprite.Scale * Global.Consts.Tutorial.TextBox.Scale.Ratio;
			}
		}
		/// <summary>
		/// The wait only starts counting once the text timer has finished; until then Update leaves
		/// waitTimer where this sets it.
		/// </summary>
		public void BeginWait(Measure duration)
		{
			this.waitDuration = duration;
			this.waitTimer.Progress = (Measure)ConstLookup.GetFloat(2992);
		}
		public void BeginDefaultWait()
		{
			this.BeginWait(Global.Consts.Tutorial.DefaultWait);
		}
		/// <summary>
		/// Combines a linear ramp with a bump that vanishes at both ends: at phase 0 it gives
		/// LinearMin, and at phase 1 sin(π) is 0, so it gives LinearMax. At phase 0.5 the bump is
		/// sin(0.125π) × SinMult ≈ 0.38 × SinMult, and it peaks near phase 0.79, where phase³ =
		/// 0.5.
		/// </summary>
		protected Measure ComputeNarratorScale(Measure phase)
		{
			Measure linear = MathUtil.Lerp(Global.Consts.Tutorial.Narrator.Scale.LinearMin, Global.Consts.Tutorial.Narrator.Scale.LinearMax, phase);
			Measure wobble = MathUtil.Sin(phase * phase * phase * MathUtil.Pi) * Global.Consts.Tutorial.Narrator.Scale.SinMult;
			return linear + wobble;
		}
		public void Update(Measure deltaTime, StylusDevice input)
		{
			// Tutorial is read once per frame and may be null, so every use of it below checks for
			// null.
			Tutorial tutorial = this.battle.Tutorial;
			if (this.ignoreClicksTimer.IsFinished())
			{
				// A skip is possible only when Skippable is set and the pointer is over no GUI
				// element, so clicks on buttons are not taken as skips.
				if (this.Skippable && this.gui.ElementAt(input.PosX, input.PosY) == null)
				{
					input.DisabledClickArea = this.blockedArea;
					// Both conditions together mean a skip fires only on the frame the click
					// attempt turns on.
					if (input.ClickAttempt && this.lastClickAttempt != input.ClickAttempt)
					{
						this.battle.StoryManager.SkipCurrent();
						// The step animation is forced to its end only if it had already left its
						// start, so a step that has not started is left alone.
						if (tutorial != null && tutorial.StepAnimation.Progress != AnimationTimer.StartValue)
						{
							tutorial.StepAnimation.Progress = AnimationTimer.EndValue;
						}
						this.Hide();
					}
					this.lastClickAttempt = input.ClickAttempt;
				}
				else if (input.IsDown)
				{
					// The flag is consumed by the next ShowText, which then makes the
					// ignore-clicks window run again.
					this.restartIgnoreClicks = (ConstLookup.GetInt(2996) != 0);
				}
				// The continue prompt flashes only once the box has finished growing, the reading
				// time has run out, the overlay is still visible and continuing is allowed.
				if (this.textBoxTimer.IsFinished() && this.textTimer.IsFinished() && this.Visible && this.allowContinue)
				{
					this.FlashContinue(deltaTime);
				}
			}
			else
			{
				this.ignoreClicksTimer.Advance(deltaTime, Global.Consts.Tutorial.IgnoreClicksDuration);
			}
			if (this.textTimer.IsFinished())
			{
				// A wait duration at or below a looked-up value counts as no wait, and the timer
				// jumps to its end instead of being advanced over a zero or negative length.
				if (this.waitDuration <= (Measure)ConstLookup.GetInt(3000))
				{
					this.waitTimer.Progress = AnimationTimer.EndValue;
				}
				else
				{
					this.waitTimer.Advance(deltaTime, this.waitDuration);
				}
			}
			else
			{
				this.textTimer.Advance(deltaTime, this.textDelay);
				// The scale is taken from the progress before this frame's advance, so the applied
				// scale lags the timer by one frame.
				this.narratorSprite.Scale = this.ComputeNarratorScale(this.narratorTimer.Progress) * Global.Consts.Tutorial.Narrator.Scale.Final;
				this.narratorTimer.Advance(deltaTime, Global.Consts.Tutorial.Narrator.FadeInDuration);
				// The text box begins growing only after the narrator's progress passes
				// StartPhase, which staggers the two animations.
				if (this.narratorTimer.Progress >= Global.Consts.Tutorial.TextBox.StartPhase)
				{
					this.textBoxSprite.Scale = this.ComputeNarratorScale(this.textBoxTimer.Progress) * Global.Consts.Tutorial.TextBox.Scale.Final;
					this.textBlock.Scale = this.textBoxSprite.Scale * Global.Consts.Tutorial.TextBox.Scale.Ratio;
					this.textBoxTimer.Advance(deltaTime, Global.Consts.Tutorial.TextBox.FadeInDuration);
				}
				// The arrows are switched on partway through the narrator's growth, and again
				// every frame after that until the text timer finishes.
				if (this.narratorTimer.Progress >= Global.Consts.Tutorial.Arrow.StartPhase && tutorial != null)
				{
					tutorial.ShowArrows = (ConstLookup.GetInt(3004) != 0);
				}
			}
		}
		/// <summary>
		/// Ends the current narration at once: the text counts as fully shown and its wait as over.
		/// </summary>
		public void SkipCurrent()
		{
			this.textTimer.Progress = AnimationTimer.EndValue;
			this.waitTimer.Progress = AnimationTimer.EndValue;
		}

		/// <summary>
		/// Only acts when the overlay is visible and continuing is allowed, so a hide during a
		/// script step that disallows continuing does nothing.
		/// </summary>
		public void Hide()
		{
			if (this.Visible && this.allowContinue)
			{
				this.Visible = (ConstLookup.GetInt(3008) != 0);
				// The narrator's alpha is changed only in compact mode; otherwise its alpha is
				// left as ShowText set it.
				if (this.isCompact)
				{
					this.narratorSprite.Alpha = (Measure)ConstLookup.GetFloat(3012);
				}
				this.textBoxSprite.Alpha = (Measure)ConstLookup.GetFloat(3016);
				this.textBlock.SetAlpha((Measure)ConstLookup.GetFloat(3020));
				this.continueLabel.Alpha = (Measure)ConstLookup.GetFloat(3024);
				// Forcing the text timer to its end moves Update into the wait phase on the next
				// frame.
				this.textTimer.Progress = AnimationTimer.EndValue;
			}
		}
		/// <summary>
		/// Unlike Hide, this ignores AllowContinue and Visible and writes straight to the sprites,
		/// so it needs a ShowText to have created them first.
		/// </summary>
		public void Reset()
		{
			this.Visible = (ConstLookup.GetInt(3028) != 0);
			this.narratorSprite.Alpha = (Measure)ConstLookup.GetFloat(3032);
			this.textBoxSprite.Alpha = (Measure)ConstLookup.GetFloat(3036);
			this.textBlock.SetAlpha((Measure)ConstLookup.GetFloat(3040));
			this.continueLabel.Alpha = (Measure)ConstLookup.GetFloat(3044);
			this.textTimer.Progress = AnimationTimer.EndValue;
		}
		public void Pause()
		{
			if (this.Visible)
			{
				this.narratorSprite.Alpha = (Measure)ConstLookup.GetFloat(3048);
				this.textBoxSprite.Alpha = (Measure)ConstLookup.GetFloat(3052);
				this.textBlock.SetAlpha((Measure)ConstLookup.GetFloat(3056));
				// Records whether the continue label was at a looked-up alpha, before that alpha
				// is overwritten just below.
				this.continueWasVisible = this.continueLabel.Alpha == (Measure)ConstLookup.GetFloat(3060);
			}
			// The continue label's alpha is set even when the overlay is not visible.
			this.continueLabel.Alpha = (Measure)ConstLookup.GetFloat(3064);
		}
		public void Resume()
		{
			if (this.Visible)
			{
				this.narratorSprite.Alpha = (Measure)ConstLookup.GetFloat(3068);
				this.textBoxSprite.Alpha = (Measure)ConstLookup.GetFloat(3072);
				this.textBlock.SetAlpha((Measure)ConstLookup.GetFloat(3076));
				// Resume changes nothing when the overlay is not visible, so the continue label
				// keeps the alpha Pause gave it.
				this.continueLabel.Alpha = (Measure)((!this.continueWasVisible) ? ConstLookup.GetFloat(3084) : ConstLookup.GetFloat(3080));
			}
		}
		/// <summary>
		/// Only when continuing is allowed, both timers are set to fixed looked-up progress values;
		/// otherwise the timers keep running as before.
		/// </summary>
		public void FreezeTimers()
		{
			if (this.allowContinue)
			{
				this.textTimer.Progress = (Measure)ConstLookup.GetFloat(3088);
				this.waitTimer.Progress = (Measure)ConstLookup.GetFloat(3092);
			}
		}
		/// <summary>
		/// Over each loop, sin(progress × π) rises from 0 to 1 and back, so the alpha runs from
		/// ContinueFlashMinAlpha up to the looked-up peak and back down. At progress 0.25 the wave
		/// is about 0.71, and at 0.5 it reaches the peak.
		/// </summary>
		protected void FlashContinue(Measure deltaTime)
		{
			if (this.allowContinue)
			{
				this.flashTimer.AdvanceLooped(deltaTime, Global.Consts.Tutorial.ContinueFlashDuration);
				Measure wave = MathUtil.Sin(this.flashTimer.Progress * MathUtil.Pi);
				this.continueLabel.Alpha = MathUtil.Lerp(Global.Consts.Tutorial.ContinueFlashMinAlpha, (Measure)ConstLookup.GetFloat(3096), wave);
				return;
			}
			// When continuing is not allowed, the label is held at a fixed looked-up alpha instead
			// of flashing.
			this.continueLabel.Alpha = (Measure)ConstLookup.GetInt(3100);
		}
	}
	public sealed partial class TextLabel : ScreenRectangle
	{
		/// <summary>
		/// Text starts empty so the FitToTextureId variants can measure it before any Text is
		/// assigned.
		/// </summary>
		private string text = string.Empty;

		private GameFont font;

		public string Text
		{
			get
			{
				return this.text;
			}
			set
			{
				this.text = value;
			}
		}
		public GameFont Font
		{
			get
			{
				return this.font;
			}
			set
			{
				this.font = value;
				// TextureId follows the font's texture, and falls back to a looked-up id when the
				// font or its texture is null.
				this.TextureId = (this.font == null || this.font.Texture == null) ? ConstLookup.GetInt(3132) : this.font.Texture.MainTextureUniqueID;
			}
		}
		/// <summary>
		/// Measures the font itself without any text; every fit method reads this.font, so calling
		/// one with no Font set throws a NullReferenceException.
		/// </summary>
		public void FitToTexture()
		{
			Measure width;
			Measure height;
			this.font.GetSize(out width, out height);
			this.Width = width;
			this.Height = height;
		}
		public void FitToTextureX()
		{
			this.FitToTexture();
			this.Width = this.Width * Stage.FixX;
			this.Height = this.Height * Stage.FixY;
		}
		/// <summary>
		/// The X variants scale width and height separately by FixX and FixY, while the Fixed
		/// variants scale both by FixNoStretch so the aspect ratio is kept.
		/// </summary>
		public void FitToTextureFixed()
		{
			this.FitToTexture();
			this.Width = this.Width * Stage.FixNoStretch;
			this.Height = this.Height * Stage.FixNoStretch;
		}
		/// <summary>
		/// Unlike FitToTexture, this measures the current Text, so the label's size follows the
		/// string.
		/// </summary>
		public void FitToTextureId()
		{
			Measure width;
			Measure height;
			this.font.GetSize(out width, out height, this.Text);
			this.Width = width;
			this.Height = height;
		}
		public void FitToTextureIdX()
		{
			this.FitToTextureId();
			this.Width = this.Width * Stage.FixX;
			this.Height = this.Height * Stage.FixY;
		}
		public void FitToTextureIdFixed()
		{
			this.FitToTextureId();
			this.Width = this.Width * Stage.FixNoStretch;
			this.Height = this.Height * Stage.FixNoStretch;
		}
	}
	public sealed partial class CountdownTimer
	{
		/// <summary>
		/// The label is shared with the caller; Display rewrites its Text and Alpha on every call.
		/// </summary>
		private readonly TextLabel label;

		private readonly CountdownTimer.TimeFormat format;

		private readonly AnimationTimer flashTimer;

		public CountdownTimer(TextLabel label, CountdownTimer.TimeFormat format)
		{
			this.label = label;
			this.format = format;
			this.flashTimer = new AnimationTimer();
		}
		public void Display(TimeSpan remaining, Measure deltaTime)
		{
			// Above a looked-up threshold in milliseconds the time is shown at a steady alpha; at
			// or below it the display is pinned to zero and flashes, so negative remaining time
			// never appears.
			if (remaining.TotalMilliseconds > ConstLookup.GetDouble(3136))
			{
				this.label.Text = this.format.Format(remaining);
				this.label.Alpha = (Measure)ConstLookup.GetFloat(3144);
				return;
			}
			this.label.Text = this.format.Format(TimeSpan.Zero);
			this.FlashLimit(deltaTime);
		}
		private void FlashLimit(Measure deltaTime)
		{
			// Uses the same looped sin(progress × π) pulse as the tutorial's continue prompt, with
			// limit-specific duration and minimum alpha.
			this.flashTimer.AdvanceLooped(deltaTime, Global.Consts.Battle.Resources.MaxLimit.FlashDuration);
			Measure wave = MathUtil.Sin(this.flashTimer.Progress * MathUtil.Pi);
			this.label.Alpha = MathUtil.Lerp(Global.Consts.Battle.Resources.MaxLimit.FlashMinAlpha, (Measure)ConstLookup.GetFloat(3148), wave);
		}
		public sealed class TimeFormat
		{
			/// <summary>
			/// The two shared formats are built once from resource strings, and the private
			/// constructor means only these two exist.
			/// </summary>
			public static readonly CountdownTimer.TimeFormat ShortFormat = new CountdownTimer.TimeFormat(ResourceText.ReadString(6560));

			public static readonly CountdownTimer.TimeFormat LongFormat = new CountdownTimer.TimeFormat(ResourceText.ReadString(6601));

			private readonly string pattern;

			private TimeFormat(string pattern)
			{
				this.pattern = pattern;
			}
			/// <summary>
			/// TimeSpan.Hours alone wraps within a day, so Days times a looked-up factor is added
			/// to the first argument; the pattern receives three positional values in the order
			/// hours, minutes, seconds.
			/// </summary>
			public string Format(TimeSpan value)
			{
				return string.Format(this.pattern, new object[]
				{
					value.Hours + value.Days * ConstLookup.GetInt(3152),
					value.Minutes,
					value.Seconds
				});
			}
		}
	}
	public sealed partial class WarriorView : Unit
	{
		/// <summary>
		/// The initial type and active flag come from lookups, so a new view does not start from
		/// the enum and bool defaults.
		/// </summary>
		protected EWarrior warriorType = (EWarrior)ConstLookup.GetInt(3292);

		protected UnitNodes statsBlock = new UnitNodes();

		protected Texture2D appliedTexture;

		protected Texture2D baseTexture;

		protected bool isActive = (ConstLookup.GetInt(3296) != 0);

		private WarriorView.BodyVariant variant;

		protected WarriorView.ShaderKind shaderKind;

		private bool isStoneSkin;

		private bool isZombie;

		private Measure blackOut;

		private Measure poisonPulse;

		private Measure poison;

		private bool isGhost;

		private bool isBerserk;

		private bool isTagged;

		private Texture2D texStoneSkin;

		private Texture2D texZombie;

		private Measure mass;

		private bool summoned;

		private bool shieldReady;

		public enum BodyVariant
		{
			Standard,
			Armored,
			Elite,
			Veteran
		}
		protected enum ShaderKind
		{
			Default,
			Alternate,
			Special,
			Highlight
		}
		public EWarrior WarriorType
		{
			get
			{
				return this.warriorType;
			}
			set
			{
				this.warriorType = value;
			}
		}
		public WarriorSoul Soul
		{
			get
			{
				return this.soul;
			}
			set
			{
				this.soul = value;
			}
		}
		public UnitNodes Nodes
		{
			get
			{
				return this.statsBlock;
			}
			set
			{
				this.statsBlock = value;
			}
		}
		/// <summary>
		/// This swaps the material on the first skinned renderer found among the children and then
		/// has the base refresh its material state.
		/// </summary>
		public void SetMaterial(Material material)
		{
			SkinnedMeshRenderer componentInChildren = base.GameObject.GetComponentInChildren<SkinnedMeshRenderer>();
			componentInChildren.material = material;
			base.RefreshMaterial();
		}
		/// <summary>
		/// The new base texture takes effect at once through RefreshAppearance, unless the current
		/// state picks another texture.
		/// </summary>
		public void SetBaseTexture(Texture2D texture)
		{
			this.baseTexture = texture;
			this.RefreshAppearance();
		}
		/// <summary>
		/// Setting TexStoneSkin or TexZombie does not trigger a refresh, so a new texture only
		/// appears on the next change that does.
		/// </summary>
		public Texture2D TexStoneSkin
		{
			get
			{
				return this.texStoneSkin;
			}
			set
			{
				this.texStoneSkin = value;
			}
		}
		public Texture2D TexZombie
		{
			get
			{
				return this.texZombie;
			}
			set
			{
				this.texZombie = value;
			}
		}
		public Texture GetMainTexture()
		{
			SkinnedMeshRenderer componentInChildren = base.GameObject.GetComponentInChildren<SkinnedMeshRenderer>();
			return componentInChildren.material.mainTexture;
		}
		public Measure Mass
		{
			get
			{
				return this.mass;
			}
			set
			{
				this.mass = value;
			}
		}
		public bool Summoned
		{
			get
			{
				return this.summoned;
			}
			set
			{
				this.summoned = value;
			}
		}
		/// <summary>
		/// This and the other look-affecting setters refresh only when the value actually changes,
		/// which keeps repeated per-frame assignments from reapplying shader and texture.
		/// </summary>
		public bool IsActive
		{
			get
			{
				return this.isActive;
			}
			set
			{
				if (this.isActive != value)
				{
					this.isActive = value;
					this.RefreshAppearance();
				}
			}
		}
		public WarriorView.BodyVariant Variant
		{
			get
			{
				return this.variant;
			}
			set
			{
				if (this.variant != value)
				{
					this.variant = value;
					this.RefreshAppearance();
				}
			}
		}
		public bool IsStoneSkin
		{
			get
			{
				return this.isStoneSkin;
			}
			set
			{
				if (this.isStoneSkin != value)
				{
					this.isStoneSkin = value;
					this.RefreshAppearance();
				}
			}
		}
		public bool IsZombie
		{
			get
			{
				return this.isZombie;
			}
			set
			{
				if (this.isZombie != value)
				{
					this.isZombie = value;
					this.RefreshAppearance();
				}
			}
		}
		public Measure BlackOut
		{
			get
			{
				return this.blackOut;
			}
			set
			{
				if (this.blackOut != value)
				{
					this.blackOut = value;
					this.RefreshAppearance();
				}
			}
		}
		public Measure PoisonPulse
		{
			get
			{
				return this.poisonPulse;
			}
			set
			{
				if (this.poisonPulse != value)
				{
					this.poisonPulse = value;
					this.RefreshAppearance();
				}
			}
		}
		public Measure Poison
		{
			get
			{
				return this.poison;
			}
			set
			{
				if (this.poison != value)
				{
					this.poison = value;
					this.RefreshAppearance();
				}
			}
		}
		public bool IsGhost
		{
			get
			{
				return this.isGhost;
			}
			set
			{
				if (this.isGhost != value)
				{
					this.isGhost = value;
					this.RefreshAppearance();
				}
			}
		}
		public bool IsBerserk
		{
			get
			{
				return this.isBerserk;
			}
			set
			{
				if (this.isBerserk != value)
				{
					this.isBerserk = value;
					this.RefreshAppearance();
				}
			}
		}
		public bool IsTagged
		{
			get
			{
				return this.isTagged;
			}
			set
			{
				if (this.isTagged != value)
				{
					this.isTagged = value;
					this.RefreshAppearance();
				}
			}
		}
		public bool ShieldReady
		{
			get
			{
				return this.shieldReady;
			}
			set
			{
				this.shieldReady = value;
			}
		}
		/// <summary>
		/// Builds shader kind, texture and tint from status in priority order: ghost, then
		/// blackout, then inactive, then the active look. Each starts from the current shader, the
		/// base texture and white, with poison or berserk colouring applied first.
		/// </summary>
		protected void RefreshAppearance()
		{
			WarriorView.ShaderKind kind = this.shaderKind;
			Texture2D texture = this.baseTexture;
			Color color = Color.white;
			// Poison tints the body between the light and dark colours in proportion to
			// PoisonPulse; berserk then replaces that tint outright.
			if (this.Poison > (Measure)ConstLookup.GetFloat(3156))
			{
				color = Color.Lerp(Global.Consts.Battle.Warriors.PoisonedColourLight, Global.Consts.Battle.Warriors.PoisonedColourDark, this.PoisonPulse.ToFloat());
			}
			if (this.IsBerserk)
			{
				color = Global.Consts.Battle.Warriors.BerserkerColour;
			}
			if (this.IsGhost)
			{
				kind = (WarriorView.ShaderKind)ConstLookup.GetInt(3160);
				// The ghost tint's alpha drops as BlackOut rises, and the ghost branch overrides
				// every earlier colour.
				color = new Color(ConstLookup.GetFloat(3164), ConstLookup.GetFloat(3168), ConstLookup.GetFloat(3172), (((Measure)ConstLookup.GetInt(3176) - this.BlackOut) * (Measure)ConstLookup.GetFloat(3180)).ToFloat());
			}
			else if (this.BlackOut > (Measure)ConstLookup.GetFloat(3184))
			{
				// The current shader is kept unless it equals one looked-up kind, in which case a
				// second looked-up kind is used instead.
				kind = ((int)this.shaderKind != ConstLookup.GetInt(3188)) ? this.shaderKind : (WarriorView.ShaderKind)ConstLookup.GetInt(3192);
				if (!this.IsGhost)
				{
					// Blackout blends from the poison or berserk tint toward the blackout colour
					// and keeps the texture already on the material; two looked-up variants
					// replace that blend with their own shader and colour.
					color = Color.Lerp(color, Global.Consts.Battle.Warriors.BlackOutBodyColour, this.BlackOut.ToFloat());
					texture = this.appliedTexture;
					int bodyVariant = (int)this.variant;
					if (bodyVariant == ConstLookup.GetInt(3196))
					{
						kind = (WarriorView.ShaderKind)ConstLookup.GetInt(3204);
						color = VariantColours.First;
					}
					else if (bodyVariant == ConstLookup.GetInt(3200))
					{
						kind = (WarriorView.ShaderKind)ConstLookup.GetInt(3208);
						color = VariantColours.Second;
					}
				}
			}
			else if (!this.IsActive)
			{
				// Inactive warriors always show the base texture with a flat tint chosen per
				// variant, which discards any poison or berserk colour.
				kind = (WarriorView.ShaderKind)ConstLookup.GetInt(3212);
				texture = this.baseTexture;
				int bodyVariant = (int)this.variant;
				if (bodyVariant == ConstLookup.GetInt(3216))
				{
					color = new Color(ConstLookup.GetFloat(3224), ConstLookup.GetFloat(3228), ConstLookup.GetFloat(3232), ConstLookup.GetFloat(3236));
				}
				else if (bodyVariant == ConstLookup.GetInt(3220))
				{
					color = new Color(ConstLookup.GetFloat(3240), ConstLookup.GetFloat(3244), ConstLookup.GetFloat(3248), ConstLookup.GetFloat(3252));
				}
				else
				{
					color = new Color(ConstLookup.GetFloat(3256), ConstLookup.GetFloat(3260), ConstLookup.GetFloat(3264), ConstLookup.GetFloat(3268));
				}
			}
			else
			{
				// Stone skin takes precedence over zombie when both are set.
				if (this.IsStoneSkin)
				{
					texture = this.TexStoneSkin;
				}
				else if (this.IsZombie)
				{
					texture = this.TexZombie;
				}
				else
				{
					texture = this.baseTexture;
				}
				// The variant is offset by a looked-up base: the three cases after it each set
				// shader and colour, and any other variant keeps the poison or berserk tint
				// computed earlier.
				switch ((int)this.variant - ConstLookup.GetInt(3272))
				{
				case 0:
					kind = (WarriorView.ShaderKind)ConstLookup.GetInt(3276);
					color = Global.Consts.Battle.Powerups.Colour.ForceNoEffect;
					break;
				case 1:
					kind = (WarriorView.ShaderKind)ConstLookup.GetInt(3280);
					color = VariantColours.First;
					break;
				case 2:
					kind = (WarriorView.ShaderKind)ConstLookup.GetInt(3284);
					color = VariantColours.Second;
					break;
				default:
					kind = (WarriorView.ShaderKind)ConstLookup.GetInt(3288);
					break;
				}
			}
			this.ApplyShader(kind);
			base.Tint = color;
			// The texture is written only when it differs from the last one applied, and
			// appliedTexture is updated with it so later comparisons and the blackout branch see
			// the current texture.
			if (texture != this.appliedTexture)
			{
				SkinnedMeshRenderer componentInChildren = base.GameObject.GetComponentInChildren<SkinnedMeshRenderer>();
				componentInChildren.material.mainTexture = texture;
				this.appliedTexture = texture;
			}
		}
		protected void ApplyShader(WarriorView.ShaderKind kind)
		{
			// A repeated kind returns early. Because shaderKind starts at Default, a first request
			// for Default leaves the material's existing shader in place.
			if (this.shaderKind == kind)
			{
				return;
			}
			SkinnedMeshRenderer componentInChildren = base.GameObject.GetComponentInChildren<SkinnedMeshRenderer>();
			switch (kind)
			{
			case WarriorView.ShaderKind.Highlight:
				componentInChildren.material.shader = Shader.Find(ResourceText.ReadString(6628));
				break;
			case WarriorView.ShaderKind.Default:
				componentInChildren.material.shader = Shader.Find(ResourceText.ReadString(6368));
				break;
			case WarriorView.ShaderKind.Special:
				componentInChildren.material.shader = Shader.Find(ResourceText.ReadString(6667));
				break;
			case WarriorView.ShaderKind.Alternate:
				componentInChildren.material.shader = Shader.Find(ResourceText.ReadString(6383));
				break;
			}
			this.shaderKind = kind;
		}
	}
}

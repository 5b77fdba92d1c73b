/*
 * Builds and drives several UI pieces for campaign and battle screens: a campaign button bar, a
 * two-choice options panel, a tutorial overlay with cinematic strips, a skip button and a progress
 * bar, a periodically shining sprite, and a base menu that tracks which menu owns the touch. Each
 * class creates its sprites from a world or stage in its constructor. It registers the clickable
 * ones with a button group, then repositions them every frame from an Update or C method that
 * takes a time delta. Animations run on QM tweens advanced by that delta. Layout is recomputed
 * from screen size and Stage scale factors on each call rather than cached. AbstractMenu keeps a
 * single static active menu that every instance shares.
 */
using System;

using UnityEngine;

namespace A
{
	// ================================================================================================================
	public sealed class CampaignMenus
	{
		/// <summary>
		/// Advanced once per Update through D, before the layout pass runs.
		/// </summary>
		private readonly OJ animations = new OJ ();
		/// <summary>
		/// Created with QM.MAX. Update drives it from IsOn with separate show and hide durations,
		/// and UpdateLayout reads its InvValue to slide the buttons.
		/// </summary>
		private readonly QM openingTween = new QM (QM.MAX);
		/// <summary>
		/// Backing field for IsOn. It is assigned directly here, so RelatedButtons.Active is only
		/// brought in line with it once the IsOn setter runs.
		/// </summary>
		private bool isOn = XQ.C (10952) != 0;

		/// <summary>
		/// Creates the change-side, multiplayer, achievements and options buttons, all at argDepth.
		/// Each sprite is wrapped with AE.C and added to RelatedButtons. The stage's add_G event is
		/// wired to RelatedButtons.C, so the group's handler runs whenever the stage raises that
		/// event.
		/// </summary>
		public CampaignMenus (Stage argStage, CommonElements argCommonElements, FastTexture argFastTextureChange, FastTexture argFastTextureMultiplayer, FastTexture argFastTextureOptions, FastTexture argFastTextureAchievements, int argDepth)
		{
			RelatedButtons = new UG (argStage.Game.Stylus, argStage.Game.SoundPlayer);
			// When the group raises its add_C event, HandleOnProcess calls back into the group's
			// parameterless C.
			RelatedButtons.add_C (new EventHandler (HandleOnProcess));
			argStage.add_G ((EventHandler) (RelatedButtons.C));
			
			DC argGPWorld = argStage.Game.World;
			
			var spriteBtnChangeSide = new I (argGPWorld, argFastTextureChange, argCommonElements.m_texBtnEmpty, argCommonElements.FontMain, argStage.Game.SharedState.Side);
			spriteBtnChangeSide.set_E (argDepth);
			// The text key depends on how the shared Side compares with a constant, so the button
			// shows one of two team texts for the current side.
			string varTempLeftTeam = (int)argStage.Game.SharedState.Side != XQ.C (10956) ? WQ.C (7732) : WQ.C (7721);
			spriteBtnChangeSide.Text = argStage.Game.SharedState.Texts.C (varTempLeftTeam);
			spriteBtnChangeSide.FontScale = ZP.D (XQ.csv (10960));
			
			// Starting position: x is scaled by Stage.FixX, and y is derived from screen height
			// and the sprite's own get_I value. UpdateLayout replaces y every frame and keeps only
			// this x.
			spriteBtnChangeSide.set_D (new BQ (ZP.C (ZP.D (XQ.C (10964)), Stage.FixX), ZP.F (ZP.D (Stage.ScreenHeight), ZP.C (spriteBtnChangeSide.get_I (), ZP.D (XQ.csv (10968))))));
			BtnChangeSide = AE.C (spriteBtnChangeSide);
			RelatedButtons.C (BtnChangeSide);
			
			// Texture set for the multiplayer button, filled from entries of m_texBtnEmpty; the
			// change-side button takes that whole array instead.
			FastTexture[] multiplayerTextures = new FastTexture[XQ.C (10972)];
			multiplayerTextures [XQ.C (10976)] = argCommonElements.m_texBtnEmpty[XQ.C (10980)];
			multiplayerTextures [XQ.C (10984)] = argCommonElements.m_texBtnEmpty[XQ.C (10988)];
			multiplayerTextures [XQ.C (10992)] = argCommonElements.m_texBtnEmpty[XQ.C (10996)];
			multiplayerTextures [XQ.C (11000)] = argCommonElements.m_texBtnEmpty[XQ.C (11004)];
			multiplayerTextures [XQ.C (11008)] = argCommonElements.m_texBtnEmpty[XQ.C (11012)];
			
			var spriteBtnMultiplayer = new I (argGPWorld, argFastTextureMultiplayer, multiplayerTextures, argCommonElements.FontMain, argStage.Game.SharedState.Side);
			spriteBtnMultiplayer.set_E (argDepth);
			spriteBtnMultiplayer.Text = argStage.Game.SharedState.Texts.C (WQ.C (7743));
			spriteBtnMultiplayer.FontScale = ZP.D (XQ.csv (11016));
			// Unlike the other buttons, x here is a fraction of Stage.ScreenWidth rather than a
			// FixX-scaled constant.
			spriteBtnMultiplayer.set_D (new BQ (ZP.D (Stage.ScreenWidth * XQ.csv (11020)), ZP.F (ZP.D (Stage.ScreenHeight), ZP.C (spriteBtnMultiplayer.get_I (), ZP.D (XQ.csv (11024))))));
			BtnMultiplayer = AE.C (spriteBtnMultiplayer);
			RelatedButtons.C (BtnMultiplayer);
			
			TB spriteBtnAchievements = argGPWorld.Sprites.C ();
			spriteBtnAchievements.Texture = argFastTextureAchievements;
			spriteBtnAchievements.P ();
			spriteBtnAchievements.set_E (argDepth);
			// Both coordinates go through Stage.FixX and Stage.FixY; the y is later replaced by
			// UpdateLayout as well.
			spriteBtnAchievements.set_D (new BQ (ZP.C (ZP.D (XQ.C (11028)), Stage.FixX), ZP.C (ZP.D (XQ.C (11032)), Stage.FixY)));
			BtnAchievements = AE.C (spriteBtnAchievements);
			RelatedButtons.C (BtnAchievements);
			
			TB spriteBtnOptions = argGPWorld.Sprites.C ();
			spriteBtnOptions.Texture = argFastTextureOptions;
			spriteBtnOptions.P ();
			spriteBtnOptions.set_E (argDepth);
			spriteBtnOptions.set_D (new BQ (ZP.C (ZP.D (XQ.C (11036)), Stage.FixX), ZP.C (ZP.D (XQ.C (11040)), Stage.FixY)));
			BtnOptions = AE.C (spriteBtnOptions);
			RelatedButtons.C (BtnOptions);
		}

		public UG RelatedButtons { get; protected set; }
		public ZD BtnChangeSide { get; protected set; }
		public ZD BtnMultiplayer { get; protected set; }
		public ZD BtnAchievements { get; protected set; }
		public ZD BtnOptions { get; protected set; }
		
		/// <summary>
		/// The setter also switches RelatedButtons.Active, so the group's activity follows the flag
		/// at once while the tween eases the buttons over the show or hide duration.
		/// </summary>
		public bool IsOn {
			get {
				return this.isOn;
			}
			set {
				this.isOn = value;
				this.RelatedButtons.Active = value;
			}
		}

		// --- Handling methods ---
		private void HandleOnProcess (object argSender, EventArgs argE)
		{
			this.RelatedButtons.C ();
		}

		// --- Custom methods ---
		private void UpdateLayout ()
		{
			// Both ends of the slide are offsets from Stage.ScreenHeight scaled by
			// Stage.FixNoStretch, so they follow the screen size on every call.
			ZP varCoordY = ZP.E (ZP.D (Stage.ScreenHeight), ZP.C (ZP.D (XQ.C (10928)), Stage.FixNoStretch));
			ZP varYEnd = ZP.F (ZP.D (Stage.ScreenHeight), ZP.C (ZP.D (XQ.C (10932)), Stage.FixNoStretch));
			// The factor is built from EQ.Pow of openingTween.InvValue and passed to EQ.Lerp
			// between varCoordY and varYEnd. Because it reads the tween, UpdateLayout has to run
			// after openingTween.C in Update.
			ZP varOpeningPercentage = ZP.F (ZP.D (XQ.csv (10936)), EQ.Pow (openingTween.InvValue, ZP.D (XQ.csv (10940))));
			ZP varCustomValue = EQ.Lerp (varCoordY, varYEnd, varOpeningPercentage);
			foreach (ZD button in RelatedButtons.Buttons) {
				// A fresh copy per button, so the per-button offsets below never carry over to the
				// next button in the loop.
				var customValue = varCustomValue;
				if (button == BtnChangeSide) {
					customValue = ZP.F (customValue, ZP.C (ZP.D (XQ.csv (10944)), Stage.FixNoStretch));
				}
				// The multiplayer button's extra offset applies only outside Metro, WP8 and
				// WebPlayer builds; on those platforms it uses the shared y.
				if (!Platform.IsUnityMetro && !Platform.IsUnityWP8 && !Platform.IsUnityWebPlayer && button == BtnMultiplayer) {
					customValue = ZP.F (customValue, ZP.C (ZP.D (XQ.csv (10948)), Stage.FixNoStretch));
				}
				// Only y changes. x is read back from the entity, so the constructor's x placement
				// persists.
				button.C (new BQ (button.Entity.get_D ().x, customValue));
			}
		}

		public void Update (ZP argTimeDelta)
		{
			openingTween.C (IsOn, argTimeDelta, Global.Consts.Campaign.Buttons.ShowDuration, Global.Consts.Campaign.Buttons.HideDuration);
			animations.D ();
			UpdateLayout ();
		}
	}

	// ================================================================================================================
	public sealed class OptionsMenu : BG
	{
		/// <summary>Whether its buttons take taps (the tutorial's choice dialog switches it).</summary>
		public bool Active
		{
			get { return RelatedButtons.Active; }
			set { RelatedButtons.Active = value; }
		}

		private readonly TB spriteBtnChoice1;
		private readonly TB spriteBtnChoice2;
		private readonly WB spriteLabelChoice1;
		private readonly WB spriteLabelChoice2;
		private readonly R infoText;
		/// <summary>
		/// Set once in the constructor and applied to both choice positions every frame by
		/// UpdateChoiceButtons.
		/// </summary>
		private BQ choiceOffset;
		private ZD btnChoice1;
		private ZD btnChoice2;

		/// <summary>
		/// BG receives the position, title, icon and depth. This constructor adds an info text
		/// block and two choice buttons with labels, each at a depth offset from argDepth.
		/// </summary>
		public OptionsMenu (Stage argStage, CommonElements argCommonElements, ZP argPosX, ZP argPosY, FastTexture argFastTextureChoice, FastTexture argFastTextureIcon, int argDepth, string argTitle, string argInfo, string argChoice1, string argChoice2) : base (argStage, argCommonElements, argPosX, argPosY, argTitle, argFastTextureIcon, argDepth)
		{
			choiceOffset = new BQ (ZP.D (XQ.csv (11060)), ZP.D (XQ.csv (11064)));
			var choiceButtonsPos = new BQ (ZP.F (argPosX, ZP.C (ZP.D (XQ.C (11068)), Stage.FixNoStretch)), ZP.F (argPosY, ZP.C (ZP.D (XQ.C (11072)), Stage.FixNoStretch)));
			var spanningRectSize = BQ.L (get_F (), new BQ (ZP.C (ZP.D (XQ.C (11076)), Stage.FixNoStretch), ZP.C (ZP.D (XQ.C (11080)), Stage.FixNoStretch)));
			
			infoText = new R (get_F (), argCommonElements.FontSmall, ZP.D (XQ.csv (11084)), argDepth + XQ.C (11088), (EHorizontalAlignment)XQ.C (11092));
			// The info text is laid out once here inside spanningRectSize at choiceButtonsPos;
			// afterwards UpdateChoiceButtons only moves its Position to get_F().
			infoText.I (spanningRectSize, choiceButtonsPos, argInfo);
			infoText.H (Global.Consts.UI.FontColour.OrderMenuInfoTextColour);
			infoText.set_J (ZP.D (XQ.csv (11096)));
			
			spriteBtnChoice1 = get_F ().Sprites.C ();
			spriteBtnChoice1.Texture = argFastTextureChoice;
			spriteBtnChoice1.P ();
			spriteBtnChoice1.set_E (argDepth + XQ.C (11100));
			spriteBtnChoice1.set_C (ZP.D (XQ.csv (11104)));
			BtnChoice1 = AE.C (spriteBtnChoice1);
			RelatedButtons.C (BtnChoice1);
			
			spriteLabelChoice1 = get_F ().Texts.C ();
			spriteLabelChoice1.Font = argCommonElements.FontMain;
			spriteLabelChoice1.set_E (argDepth + XQ.C (11108));
			spriteLabelChoice1.set_G (ZP.D (XQ.csv (11112)));
			// The label colour follows the player's side: Order's panel title colour when Side
			// matches the constant, Chaos's otherwise.
			spriteLabelChoice1.set_F ((int)argStage.Game.SharedState.Side != XQ.C (11116) ? Global.Consts.UI.FontColour.ChaosPanelTitleTextColour : Global.Consts.UI.FontColour.OrderPanelTitleTextColour);
			spriteLabelChoice1.Text = argChoice1;
			spriteLabelChoice1.S ();
			// The starting label position is the button entity's current position plus a fixed
			// offset; this sets the label's relation to its button before the pairing below.
			spriteLabelChoice1.set_D (BQ.L (BtnChoice1.Entity.get_D (), new BQ (ZP.D (XQ.C (11120)), ZP.C (ZP.D (XQ.C (11124)), Stage.FixNoStretch))));
			spriteLabelChoice1.set_C (ZP.D (XQ.C (11128)));
			
			spriteBtnChoice2 = get_F ().Sprites.C ();
			spriteBtnChoice2.Texture = argFastTextureChoice;
			spriteBtnChoice2.P ();
			spriteBtnChoice2.set_E (argDepth + XQ.C (11132));
			spriteBtnChoice2.set_C (ZP.D (XQ.csv (11136)));
			BtnChoice2 = AE.C (spriteBtnChoice2);
			RelatedButtons.C (BtnChoice2);
			
			spriteLabelChoice2 = get_F ().Texts.C ();
			spriteLabelChoice2.Font = argCommonElements.FontMain;
			spriteLabelChoice2.set_E (argDepth + XQ.C (11140));
			spriteLabelChoice2.set_G (ZP.D (XQ.csv (11144)));
			spriteLabelChoice2.set_F ((int)argStage.Game.SharedState.Side != XQ.C (11148) ? Global.Consts.UI.FontColour.ChaosPanelTitleTextColour : Global.Consts.UI.FontColour.OrderPanelTitleTextColour);
			spriteLabelChoice2.Text = argChoice2;
			spriteLabelChoice2.S ();
			spriteLabelChoice2.set_D (BQ.L (BtnChoice2.Entity.get_D (), new BQ (ZP.D (XQ.C (11152)), ZP.C (ZP.D (XQ.C (11156)), Stage.FixNoStretch))));
			spriteLabelChoice2.set_C (ZP.D (XQ.C (11160)));
			
			// Each label is paired with its button sprite. m_lockedEntitiesManager.D in C runs after the buttons are
			// moved, so the labels follow them in the same frame.
			m_lockedEntitiesManager.C (spriteLabelChoice1, spriteBtnChoice1);
			m_lockedEntitiesManager.C (spriteLabelChoice2, spriteBtnChoice2);
		}

		public ZD BtnChoice1 {
			get {
				return this.btnChoice1;
			}
			private set {
				this.btnChoice1 = value;
			}
		}
		public ZD BtnChoice2 {
			get {
				return this.btnChoice2;
			}
			private set {
				this.btnChoice2 = value;
			}
		}

		/// <summary>
		/// Recomputed every frame from get_F() and the current SpritePanelBackground width and
		/// height, so the choices track the panel. The two buttons use the same y rule with
		/// separate constants, and differ in how the width term combines with choiceOffset.x.
		/// </summary>
		private void UpdateChoiceButtons ()
		{
			infoText.Position = get_F ();
			BtnChoice1.C (BQ.L (get_F (), new BQ (ZP.E (ZP.D (ZP.D (SpritePanelBackground.get_H ()), ZP.D (XQ.C (11044))), choiceOffset.x), ZP.E (ZP.D (SpritePanelBackground.get_I (), ZP.D (XQ.C (11048))), choiceOffset.y))));
			BtnChoice1.D ();
			BtnChoice2.C (BQ.L (get_F (), new BQ (ZP.F (ZP.D (SpritePanelBackground.get_H (), ZP.D (XQ.C (11052))), choiceOffset.x), ZP.E (ZP.D (SpritePanelBackground.get_I (), ZP.D (XQ.C (11056))), choiceOffset.y))));
			BtnChoice2.D ();
		}

		/// <summary>
		/// base.C runs first, so UpdateChoiceButtons reads get_F() and the background size as they
		/// stand after it.
		/// </summary>
		public override void C (ZP argTimeDelta)
		{
			base.C (argTimeDelta);
			this.UpdateChoiceButtons ();
			m_lockedEntitiesManager.D ();
		}
	}

	// ================================================================================================================
	public sealed class TutorialOverlay
	{
		protected Battle battle;
		protected UG buttons;
		protected MB topStrip;
		protected MB bottomStrip;
		/// <summary>
		/// Two-slot tap history: each recorded press moves the currentTap time and position into
		/// lastTap before storing the new press.
		/// </summary>
		protected ZP lastTapTime;
		protected UnityEngine.Vector2 lastTapPos;
		protected ZP currentTapTime;
		protected UnityEngine.Vector2 currentTapPos;
		protected ZD skipButton;
		protected QM stripTween;
		/// <summary>
		/// Assigned on every press seen in Update; the release branch acts only while this is set,
		/// and assigns it again afterwards.
		/// </summary>
		protected bool waitingForRelease;
		/// <summary>
		/// Gates whether a press is written into the tap history; it is reassigned after a press is
		/// recorded and after a gesture is rejected.
		/// </summary>
		protected bool tapReady;
		protected bool isOn;
		protected bool isFastForward;
		protected bool forceTimeScale;
		protected TutorialOverlay.ProgressBar progressBar;
		/// <summary>
		/// Public. Update pushes it to both strips, the skip button and the progress bar every
		/// frame, so a change shows on all of them by the next Update.
		/// </summary>
		public ZP BarAlpha;

		/// <summary>
		/// Creates its own button group hooked to the battle's add_G event, and two black strips as
		/// wide as the screen, each a ratio of the screen height tall. It also creates the skip
		/// button, registered with the battle's RelatedButtons rather than this.buttons, and the
		/// progress bar.
		/// </summary>
		public TutorialOverlay (DC argGPWorld, Battle argBattle, TutorialElements argTutorialElements, int argDepth)
		{
			this.lastTapTime = ZP.D (XQ.csv (11244));
			this.lastTapPos = UnityEngine.Vector2.zero;
			this.currentTapTime = ZP.D (XQ.csv (11248));
			this.currentTapPos = UnityEngine.Vector2.zero;
			this.stripTween = new QM ();
			this.tapReady = XQ.C (11252) != 0;
			this.BarAlpha = Global.Consts.Tutorial.CinematicStrips.Alpha;
			this.battle = argBattle;
			this.buttons = new UG (argBattle.Game.Stylus, argBattle.Game.SoundPlayer);
			argBattle.add_G ((EventHandler) (buttons.C));
			
			this.topStrip = argGPWorld.Rectangles.C ();
			this.topStrip.set_H (ZP.D (Stage.ScreenWidth));
			this.topStrip.set_I (ZP.C (ZP.D (Stage.ScreenHeight), Global.Consts.Tutorial.CinematicStrips.StripToScreenHeightRatio));
			this.topStrip.set_F (UnityEngine.Color.black);
			this.topStrip.set_C (this.BarAlpha);
			this.topStrip.set_E (argDepth);
			
			this.bottomStrip = argGPWorld.Rectangles.C ();
			this.bottomStrip.set_H (ZP.D (Stage.ScreenWidth));
			this.bottomStrip.set_I (ZP.C (ZP.D (Stage.ScreenHeight), Global.Consts.Tutorial.CinematicStrips.StripToScreenHeightRatio));
			this.bottomStrip.set_F (UnityEngine.Color.black);
			this.bottomStrip.set_C (this.BarAlpha);
			this.bottomStrip.set_E (argDepth);
			
			TB varSpriteBtnSkip = argGPWorld.Sprites.C ();
			varSpriteBtnSkip.Texture = argTutorialElements.m_texSkip;
			varSpriteBtnSkip.P ();
			varSpriteBtnSkip.set_E (argDepth + XQ.C (11256));
			varSpriteBtnSkip.set_C (this.BarAlpha);
			this.skipButton = AE.C (varSpriteBtnSkip);
			// Pressing skip runs HandleOnProcess.
			this.skipButton.add_C (new EventHandler (HandleOnProcess));
			battle.RelatedButtons.C (this.skipButton);
			
			this.progressBar = new TutorialOverlay.ProgressBar (argGPWorld, battle.Game.SharedState.Texts, battle.CommonElements.FontSmall, argDepth);
		}

		public ZD SkipButton {
			get {
				return this.skipButton;
			}
			set {
				this.skipButton = value;
			}
		}

		public bool IsOn {
			get {
				return this.isOn;
			}
			set {
				this.isOn = value;
			}
		}

		public bool IsFastForward {
			get {
				return this.isFastForward;
			}
			set {
				this.isFastForward = value;
			}
		}

		public bool ForceTimeScale {
			get {
				return this.forceTimeScale;
			}
			set {
				this.forceTimeScale = value;
			}
		}

		/// <summary>
		/// Toggles the battle's pause button only while the overlay is on; the battle group's C
		/// runs either way.
		/// </summary>
		protected void HandleOnProcess (object argSender, EventArgs argE)
		{
			if (IsOn) {
				this.battle.GUI.TogglePauseButton ();
			}
			this.battle.RelatedButtons.C ();
		}

		protected void HandleOnToggle (object argSender, EventArgs argE)
		{
			// forceTimeScale becomes whether its 0 or 1 form equals a constant.
			this.forceTimeScale = (this.forceTimeScale ? 1 : 0) == XQ.C (11164);
			this.battle.RelatedButtons.C ();
		}

		/// <summary>
		/// Writes a time multiplier through battle.J: FastFwdTimeMult in fast-forward mode, a
		/// constant otherwise, each only when its check on battle.DebugTimeMult passes.
		/// </summary>
		protected void ApplyTimeScale ()
		{
			if (isFastForward) {
				if (ZP.C (battle.DebugTimeMult, ZP.D (XQ.C (11168)))) {
					battle.J (Global.Consts.Tutorial.FastFwdTimeMult);
				}
			} else if (ZP.D (battle.DebugTimeMult, ZP.D (XQ.C (11172)))) {
				battle.J (ZP.D (XQ.C (11176)));
			}
		}

		public void Update (ZP argTimeDelta)
		{
			// Tap tracking runs only when battle.DebugTimeMult passes this check. Presses made
			// while the tutorial's get_C() element is Visible are not recorded.
			if (ZP.C (battle.DebugTimeMult, ZP.D (XQ.C (11180)))) {
				if (battle.Game.Stylus.IsDown && !battle.Tutorial.get_C ().Visible) {
					this.waitingForRelease = XQ.C (11184) != 0;
					if (tapReady) {
						ZP varCurrTime = ZP.D (UnityEngine.Time.realtimeSinceStartup);
						
						// Shift the history: the previous press becomes lastTap and this press
						// becomes currentTap.
						lastTapTime = currentTapTime;
						lastTapPos = currentTapPos;
						currentTapTime = varCurrTime;
						currentTapPos = new UnityEngine.Vector2 (battle.Game.Stylus.PosX, battle.Game.Stylus.PosY);
						tapReady = XQ.C (11188) != 0;
					}
				} else 
					if (waitingForRelease) {
						ZP varCurrTime = ZP.D (UnityEngine.Time.realtimeSinceStartup);
						ZP varTimeAfterSwipe = ZP.F (varCurrTime, lastTapTime);
						// Both measures run from lastTap, the press before the most recent one, to
						// this release. Example: lastTapPos (100,200) and release at (103,204)
						// give a Vector2 magnitude of 5.
						ZP varDistAfterSwipe = ZP.D ((new UnityEngine.Vector2 (battle.Game.Stylus.PosX, battle.Game.Stylus.PosY) - lastTapPos).magnitude);
						// The gesture is accepted when both ZP.G checks pass: one against the
						// double-tap distance scaled by Stage.FixNoStretch, one against
						// TimeBetweenTapsForReset. An accepted gesture applies the time scale; a
						// rejected one reassigns tapReady.
						if (ZP.G (varDistAfterSwipe, ZP.C (Global.Consts.UI.DoubleTap.ActivationDistance, Stage.FixNoStretch)) && ZP.G (varTimeAfterSwipe, Global.Consts.Battle.Camera.TimeBetweenTapsForReset)) {
							this.ApplyTimeScale ();
						} else {
							this.tapReady = XQ.C (11192) != 0;
						}
						this.waitingForRelease = XQ.C (11196) != 0;
					}
			}
			
			// The strips ease in over ShowDuration while on and out over HideDuration while off.
			// The tween is left alone once stripTween.D() is true, or once it is at its minimum.
			if (this.isOn) {
				// With forceTimeScale set, the time scale is applied on every frame without any
				// gesture.
				if (this.forceTimeScale) {
					this.ApplyTimeScale ();
				}
				if (!this.stripTween.D ()) {
					this.stripTween.Increment (argTimeDelta, Global.Consts.Tutorial.CinematicStrips.ShowDuration);
				}
			} else if (!this.stripTween.IsAtMin ()) {
				this.stripTween.Decrement (argTimeDelta, Global.Consts.Tutorial.CinematicStrips.HideDuration);
			}
			
			// Each strip's y comes from EQ.Lerp between two values derived from its own height and
			// the screen height, weighted by stripTween.C, so the strips move as the tween moves.
			ZP varHeight = ZP.D (ZP.D (this.topStrip.get_I ()), ZP.D (XQ.C (11200)));
			ZP varBarY = ZP.D (this.topStrip.get_I (), ZP.D (XQ.C (11204)));
			this.topStrip.set_D (new BQ (ZP.D (Stage.ScreenWidth / XQ.C (11208)), EQ.Lerp (varHeight, varBarY, this.stripTween.C)));
			
			ZP varTopStart = ZP.E (ZP.D (Stage.ScreenHeight), ZP.D (this.bottomStrip.get_I (), ZP.D (XQ.C (11212))));
			ZP varBottomStart = ZP.F (ZP.D (Stage.ScreenHeight), ZP.D (this.bottomStrip.get_I (), ZP.D (XQ.C (11216))));
			this.bottomStrip.set_D (new BQ (ZP.D (Stage.ScreenWidth / XQ.C (11220)), EQ.Lerp (varTopStart, varBottomStart, this.stripTween.C)));
			
			// The skip button is placed from the top strip's position, with an x offset from
			// Stage.FixX and its own width, so it follows that strip.
			this.skipButton.C (BQ.L (this.topStrip.get_D (), new BQ (ZP.F (ZP.C (ZP.D (XQ.csv (11224)), Stage.FixX), ZP.D (this.skipButton.Entity.get_H (), ZP.D (XQ.C (11228)))), ZP.D (XQ.C (11232)))));
			this.skipButton.E (this.BarAlpha);
			
			this.bottomStrip.set_C (this.BarAlpha);
			this.topStrip.set_C (this.BarAlpha);
			// Progress derives from battle.Tutorial.TechnicalTimePassed and
			// MechanicalTimeToComplete; the setter clamps the stored value.
			this.progressBar.Progress = ZP.D (battle.Tutorial.TechnicalTimePassed, Global.Consts.Tutorial.MechanicalTimeToComplete);
			this.progressBar.Pos (BQ.L (this.topStrip.get_D (), new BQ (ZP.C (ZP.D (XQ.C (11236)), Stage.FixX), ZP.D (XQ.C (11240)))));
			this.progressBar.Alpha (this.BarAlpha);
		}

		/// <summary>
		/// A text label, a white border rectangle and a black inner rectangle, each at a depth
		/// offset from argDepth. The owner sets Progress, Pos and Alpha every frame.
		/// </summary>
		public sealed class ProgressBar
		{
			protected WB spriteLabel;
			protected MB spriteBarBorder;
			protected MB spriteBarBG;
			/// <summary>
			/// barSize is the border thickness constant. barAvailableSize is the inner width,
			/// computed once from the border width. barWidth holds the last clamped progress.
			/// </summary>
			protected ZP barSize;
			protected ZP barAvailableSize;
			protected ZP barWidth;

			public ProgressBar (DC argWorld, WM argTexts, VO argFont, int argDepth)
			{
				this.barSize = Global.Consts.Tutorial.CinematicStrips.ProgressBarBorderSize;
				this.spriteLabel = argWorld.Texts.C ();
				this.spriteLabel.Font = argFont;
				this.spriteLabel.set_F (UnityEngine.Color.white);
				this.spriteLabel.set_E (argDepth + XQ.C (11292));
				this.spriteLabel.set_G (ZP.D (XQ.csv (11296)));
				this.spriteLabel.Text = argTexts.C (WQ.C (7766));
				this.spriteLabel.R ();
				
				this.spriteBarBorder = argWorld.Rectangles.C ();
				this.spriteBarBorder.set_H (ZP.C (ZP.D (XQ.C (11300)), Stage.FixNoStretch));
				this.spriteBarBorder.set_I (ZP.C (ZP.D (XQ.C (11304)), Stage.FixNoStretch));
				this.spriteBarBorder.set_F (UnityEngine.Color.white);
				this.spriteBarBorder.set_E (argDepth + XQ.C (11308));
				
				this.spriteBarBG = argWorld.Rectangles.C ();
				// The inner rectangle's width and height derive from the border's and from barSize
				// scaled by Stage.FixNoStretch, computed only here.
				this.barAvailableSize = ZP.F (this.spriteBarBorder.get_H (), ZP.C (ZP.C (this.barSize, ZP.D (XQ.C (11312))), Stage.FixNoStretch));
				this.spriteBarBG.set_H (this.barAvailableSize);
				this.spriteBarBG.set_I (ZP.F (this.spriteBarBorder.get_I (), ZP.C (ZP.C (this.barSize, ZP.D (XQ.C (11316))), Stage.FixNoStretch)));
				this.spriteBarBG.set_F (UnityEngine.Color.black);
				this.spriteBarBG.set_E (argDepth + XQ.C (11320));
			}

			public ZP Progress {
				get {
					return this.barWidth;
				}
				set {
					// Acts only when the ZP.D check between the stored and new progress passes. It
					// stores the EQ.Clamp01 result and rebuilds the inner width from
					// barAvailableSize and that value.
					if (ZP.D (this.barWidth, value)) {
						this.barWidth = EQ.Clamp01 (value);
						this.spriteBarBG.set_H (ZP.F (this.barAvailableSize, ZP.D (this.barAvailableSize, ZP.D (ZP.D (XQ.C (11260)), this.barWidth))));
					}
				}
			}

			/// <summary>
			/// Applies one alpha to all three parts so they fade together.
			/// </summary>
			public void Alpha (ZP argValue)
			{
				this.spriteLabel.set_C (argValue);
				this.spriteBarBorder.set_C (argValue);
				this.spriteBarBG.set_C (argValue);
			}

			/// <summary>
			/// The label and border are placed from argPos; the inner rectangle is then placed from
			/// the border's new position, so the border must be moved first, as here. Its x uses
			/// both scaled widths and barSize, so a width change from Progress also shifts its x.
			/// </summary>
			public void Pos (BQ argPos)
			{
				this.spriteLabel.set_D (BQ.L (argPos, new BQ (ZP.D (XQ.C (11264)), ZP.D (ZP.D (this.spriteBarBorder.get_I ()), ZP.D (XQ.C (11268))))));
				this.spriteBarBorder.set_D (BQ.L (argPos, new BQ (ZP.D (XQ.C (11272)), ZP.D (this.spriteBarBorder.get_I (), ZP.D (XQ.C (11276))))));
				ZP varBorderWidth = ZP.C (this.spriteBarBorder.get_H (), this.spriteBarBorder.Scale);
				ZP varBackgroundWidth = ZP.C (this.spriteBarBG.get_H (), this.spriteBarBG.Scale);
				this.spriteBarBG.set_D (BQ.L (this.spriteBarBorder.get_D (), new BQ (ZP.F (ZP.F (ZP.D (varBorderWidth, ZP.D (XQ.C (11280))), this.barSize), ZP.D (varBackgroundWidth, ZP.D (XQ.C (11284)))), ZP.D (XQ.C (11288)))));
			}
		}
	}

	// ================================================================================================================
	public sealed class FlashyButton
	{
		/// <summary>
		/// phase cycles over totalAnimationTime; shine holds that cycle position mapped against
		/// shiningTime.
		/// </summary>
		private readonly QM phase = new QM ();
		private readonly QM shine = new QM ();
		private readonly ZP totalAnimationTime = Global.Consts.Campaign.ShopButton.Shining.TotalAnimationTime;
		private readonly ZP shiningTime = Global.Consts.Campaign.ShopButton.Shining.ShiningTime;
		private readonly ZP angle = Global.Consts.Campaign.ShopButton.Shining.Angle;
		private readonly ZP radiusMult = Global.Consts.Campaign.ShopButton.Shining.RadiusMult;
		private readonly TB sprite;
		private ZP currentScale;

		public ZP CurrentScale {
			get {
				return this.currentScale;
			}
			private set {
				this.currentScale = value;
			}
		}

		public FlashyButton (DC argStage, FastTexture argFastTexture, int argDepth)
		{
			// A random start phase means buttons created at the same time shine at different
			// moments.
			this.phase.C = ZP.D (UnityEngine.Random.value);
			this.sprite = argStage.Sprites.C ();
			this.sprite.Texture = argFastTexture;
			this.sprite.set_E (argDepth);
			this.sprite.P ();
			TB varTempSprite = this.sprite;
			// The sprite's height is scaled once here by a constant.
			varTempSprite.set_I (ZP.C (varTempSprite.get_I (), ZP.D (XQ.csv (11348))));
		}

		/// <summary>
		/// Each frame advances phase and derives shine. Inside the window it sets position,
		/// rotation, scale and alpha; outside it only alpha is set, so the sprite keeps its last
		/// position and scale.
		/// </summary>
		public void Update (ZP argTimeDelta, BQ argPosition, ZP argLargestButtonHeight)
		{
			this.phase.IncrementCycled (argTimeDelta, this.totalAnimationTime);
			this.shine.C = ZP.D (ZP.C (this.phase.C, this.totalAnimationTime), this.shiningTime);
			ZP varSkippedPart = this.shine.C;
			if (ZP.H (varSkippedPart, ZP.D (XQ.csv (11324))) && ZP.G (varSkippedPart, ZP.D (XQ.csv (11328)))) {
				ZP varOffsetX = EQ.Cos (ZP.C (ZP.E (ZP.D (XQ.C (11332)), varSkippedPart), EQ.PI));
				this.CurrentScale = EQ.Cos (ZP.C (ZP.C (varOffsetX, EQ.PI), ZP.D (XQ.csv (11336))));
				// The offset runs from argPosition along the (sin angle, cos-derived) direction,
				// scaled by argLargestButtonHeight, varOffsetX and radiusMult. varOffsetX changes
				// with shine through EQ.Cos, so the sprite moves along that line as the cycle
				// advances.
				this.sprite.set_D (BQ.L (argPosition, BQ.J (BQ.J (BQ.J (new BQ (EQ.Sin (this.angle), ZP.D (EQ.Cos (this.angle))), argLargestButtonHeight), varOffsetX), this.radiusMult)));
				this.sprite.Rotation = this.angle;
				this.sprite.set_G (this.CurrentScale);
				this.sprite.set_C (ZP.D (XQ.csv (11340)));
			} else {
				this.sprite.set_C (ZP.D (XQ.csv (11344)));
			}
		}
	}

	// ================================================================================================================
	public class AbstractMenu
	{
		/// <summary>
		/// Shared by every menu, so it holds at most one menu that owns the current touch.
		/// </summary>
		private static AbstractMenu activeMenu;
		protected readonly OL stylus;
		private readonly LB area;
		private bool isEnabled;
		/// <summary>
		/// Reset to a constant when the menu is disabled; UpdateActiveMenu only gives up ownership
		/// while this is Idle.
		/// </summary>
		protected AbstractMenu.TouchState state;

		protected AbstractMenu (Game argGame, BQ argTempPos, ZP argTempW, ZP argTempH, int argDepth)
		{
			this.stylus = argGame.Stylus;
			this.area = new LB (argTempPos, argTempW, argTempH);
			this.isEnabled = XQ.C (11356) != 0;
		}

		public BQ CenterPos {
			get {
				return this.area.CenterPos;
			}
			set {
				this.area.CenterPos = value;
			}
		}

		public ZP Width {
			get {
				return this.area.Width;
			}
			protected set {
				this.area.Width = value;
			}
		}

		/// <summary>
		/// This setter calls the OnHeightChanged hook, while Width's setter does not.
		/// </summary>
		public ZP Height {
			get {
				return this.area.Height;
			}
			set {
				this.area.Height = value;
				this.OnHeightChanged ();
			}
		}

		protected bool IsActive {
			get {
				return AbstractMenu.activeMenu == this;
			}
		}

		public bool IsEnabled {
			get {
				return this.isEnabled;
			}
			// Disabling gives up ownership if this menu holds it and resets state, so other menus
			// can claim the touch.
			set {
				this.isEnabled = value;
				if (!this.isEnabled) {
					if (AbstractMenu.activeMenu == this) {
						AbstractMenu.activeMenu = null;
					}
					this.state = (AbstractMenu.TouchState)XQ.C (11352);
				}
			}
		}

		protected virtual void OnHeightChanged ()
		{
		}

		/// <summary>
		/// Claims the shared slot when the stylus is inside the area and no menu holds it. It
		/// releases the slot when the stylus is outside only if state is Idle. Example: menu A is
		/// Held and the finger slides off; A stays active until its state returns to Idle.
		/// </summary>
		protected void UpdateActiveMenu ()
		{
			if (IsEnabled) {
				bool varIsTouchedAbstractMenu = this.Contains (stylus.get_C ());
				if (varIsTouchedAbstractMenu) {
					if (AbstractMenu.activeMenu == null) {
						AbstractMenu.activeMenu = this;
					}
				} else if (AbstractMenu.activeMenu == this && this.state == AbstractMenu.TouchState.Idle) {
					AbstractMenu.activeMenu = null;
				}
			}
		}

		private bool Contains (BQ argTouchPos)
		{
			return area.C (ZP.C (argTouchPos.x), ZP.C (argTouchPos.y));
		}

		protected enum TouchState
		{
			Idle = 0,
			Pressed = 1,
			Held = 2,
		}
	}
}

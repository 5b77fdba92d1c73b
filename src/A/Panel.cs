/*
 * Builds a sliding on-screen panel from engine sprites: a background, an optional title strip with
 * its text and an optional close button, all laid out around the background's position and depth.
 * The constructor creates the sprites, wires a button group to the stage and parks the panel at
 * its hidden position. Each frame, Update advances the move state from the Visible flag and the
 * show and hide durations, then moves the panel toward a target built from its current placement
 * and VisiblePanelPos. Every change to Position or Depth re-lays the title and close button so
 * they follow the background.
 */
#region Using Statements
using System;
#endregion

namespace A
{
	#region Panel
	public abstract class Panel
	{
		#region Constants
		/// <summary>
		/// Chooses which stored position Update slides the panel from, as the value that the move
		/// state blends toward VisiblePanelPos.
		/// </summary>
		public enum PanelPlacement
		{
			Hidden,
			Pushed,
			Custom
		}
		#endregion

		#region Fields

		/// <summary>
		/// Null when the constructor got an empty or null title; TxtTitle is created only together
		/// with it.
		/// </summary>
		protected readonly TB SpriteTitleBackground;
		protected readonly WB TxtTitle;

		BQ _closeButtonOffset;

		bool _visible;

		bool _fragile;

		PanelPlacement _panelPos;

		/// <summary>
		/// Animation state advanced by Update; its output sets how far the panel sits between its
		/// placement position and VisiblePanelPos.
		/// </summary>
		protected QM _move = new QM();

		ZP _showDuration;

		ZP _hideDuration;

		protected readonly Game Game;

		protected readonly OJ Effects;

		TB _spritePanelBackground;

		UG _relatedButtons;

		ZD _btnClose;

		#endregion

		#region Constructors
		protected Panel(Stage stage, CommonElements common, ZP width, ZP height, string title, FastTexture closeTexture, int depth)
		{
			// Extra gap applied to the close button's x and y in _UpdatePanelTitlePosition, on top
			// of the button's own size.
			_closeButtonOffset = new BQ(ZP.D(XQ.csv(17372)), ZP.D(XQ.csv(17376)));
			_showDuration = Global.Consts.Campaign.Panel.ShowDurationNormal;
			_hideDuration = Global.Consts.Campaign.Panel.HideDuration;
			Effects = new OJ();
			Game = stage.Game;

			// The button group starts inactive and is switched on only through the Visible setter;
			// the stage event is forwarded to it so it receives stage notifications.
			_relatedButtons = new UG(stage.Game.Stylus, stage.Game.SoundPlayer);
			_relatedButtons.add_C(OnRelatedButtonsChanged);
			_relatedButtons.set_D(false);
			stage.add_G(new EventHandler(_relatedButtons.C));

			_spritePanelBackground = stage.Game.World.Sprites.C();
			_spritePanelBackground.set_N(common.m_texPanelBackground);
			_spritePanelBackground.set_H(width);
			_spritePanelBackground.set_I(height);
			// The background sits one layer below `depth`, with the title strip at `depth`, the
			// title text at +1 and the close button at +2.
			_spritePanelBackground.set_E(depth - 1);
			if (!string.IsNullOrEmpty(title))
			{
				SpriteTitleBackground = stage.Game.World.Sprites.C();
				SpriteTitleBackground.set_N(common.m_texTitleBackground);
				SpriteTitleBackground.P();
				TB titleBackground = SpriteTitleBackground;
				titleBackground.set_I(ZP.C(titleBackground.get_I(), ZP.D((stage.Game.SharedState.Side == Side.Chaos ? (-1) : 1))));
				SpriteTitleBackground.set_E(depth);
				TxtTitle = stage.Game.World.Texts.C();
				TxtTitle.set_N(common.FontMain);
				TxtTitle.set_E(depth + 1);
				TxtTitle.set_G(Global.Consts.UI.Panel.TitleScale);
				TxtTitle.set_F(stage.Game.SharedState.Side == Side.Chaos ? Global.Consts.UI.FontColour.ChaosPanelTitleTextColour : Global.Consts.UI.FontColour.OrderPanelTitleTextColour);
				TxtTitle.set_N(title);
				TxtTitle.S();
				// Runs after the text is set and measured (S), because the strip's H is derived
				// from the text width.
				_UpdateTitleBackgroundHeight();
			}
			if (closeTexture != null)
			{
				TB _spriteCloseDialog = stage.Game.World.Sprites.C();
				_spriteCloseDialog.set_N(closeTexture);
				_spriteCloseDialog.P();
				_spriteCloseDialog.set_E(depth + 2);
				_spriteCloseDialog.set_C(ZP.D(XQ.csv(17412)));
				BtnClose = AE.C(_spriteCloseDialog);
				_relatedButtons.C(BtnClose);
			}
			// Set last, because assigning Position runs _UpdatePanelTitlePosition, which needs the
			// title and close sprites already created.
			VisiblePanelPos = new BQ(ZP.D(Stage.ScreenWidth / 2), ZP.C(ZP.D(-195), Stage.FixY));
			HiddenPanelPos = new BQ(ZP.D(Stage.ScreenWidth / 2), ZP.C(ZP.D(1359), Stage.FixY));
			Position = HiddenPanelPos;
		}
		#endregion

		#region Properties

		public bool Visible
		{
			get
			{
				return _visible;
			}
			set
			{
				// The flag is stored before the hook runs, so overrides of DoVisibilityChanged
				// read the new value.
				_visible = value;
				_relatedButtons.set_D(value);
				DoVisibilityChanged();
			}
		}

		public bool Fragile
		{
			get
			{
				return _fragile;
			}
			set
			{
				_fragile = value;
			}
		}

		public TB SpritePanelBackground
		{
			get
			{
				return _spritePanelBackground;
			}
			private set
			{
				_spritePanelBackground = value;
			}
		}

		public UG RelatedButtons
		{
			get
			{
				return _relatedButtons;
			}
			private set
			{
				_relatedButtons = value;
			}
		}

		public ZD BtnClose
		{
			get
			{
				return _btnClose;
			}
			private set
			{
				_btnClose = value;
			}
		}
		#endregion

		public PanelPlacement PanelPos
		{
			get
			{
				return _panelPos;
			}
			set
			{
				_panelPos = value;
			}
		}

		public QM Move
		{
			get
			{
				return _move;
			}
		}

		public BQ Position
		{
			get
			{
				return SpritePanelBackground.get_D();
			}
			protected set
			{
				// Writes and re-lays the title and close button only when the BQ.C comparison of
				// old and new position holds, so repeated identical targets from Update do no
				// layout work.
				if (BQ.C(SpritePanelBackground.get_D(), value))
				{
					SpritePanelBackground.set_D(value);
					_UpdatePanelTitlePosition();
				}
			}
		}

		public ZP Depth
		{
			get
			{
				return SpritePanelBackground.get_G();
			}
			set
			{
				if (ZP.D(SpritePanelBackground.get_G(), value))
				{
					SpritePanelBackground.set_G(value);
					_UpdatePanelTitlePosition();
				}
			}
		}

		/// <summary>
		/// Places the title strip above the background by an amount from both heights times depth,
		/// and the close button at the background's corner using its width, its height, the button
		/// size, _closeButtonOffset and depth, then refreshes the button with D().
		/// </summary>
		void _UpdatePanelTitlePosition()
		{
			BQ panelPos = SpritePanelBackground.get_D();
			ZP depth = SpritePanelBackground.get_G();
			if (SpriteTitleBackground != null)
			{
				ZP titleLift = ZP.C(ZP.C(ZP.E(SpritePanelBackground.get_I(), ZP.C(SpriteTitleBackground.get_I(), ZP.D(XQ.csv(17340)))), depth), ZP.D(XQ.csv(17344)));
				SpriteTitleBackground.set_D(new BQ(panelPos.x, ZP.F(panelPos.y, titleLift)));
				SpriteTitleBackground.set_G(depth);
				TxtTitle.set_D(SpriteTitleBackground.get_D());
				TxtTitle.set_G(ZP.C(Global.Consts.UI.Panel.TitleScale, depth));
			}
			if (BtnClose != null)
			{
				ZP closeX = ZP.E(panelPos.x, ZP.C(ZP.C(ZP.E(SpritePanelBackground.get_H(), ZP.C(BtnClose.Entity.get_H(), _closeButtonOffset.x)), depth), ZP.D(XQ.csv(17348))));
				ZP closeY = ZP.E(ZP.F(panelPos.y, ZP.C(ZP.C(SpritePanelBackground.get_I(), depth), ZP.D(XQ.csv(17352)))), ZP.C(BtnClose.Entity.get_I(), _closeButtonOffset.y));
				BtnClose.C(new BQ(closeX, closeY));
				BtnClose.D();
			}
		}

		BQ _GetPanelPosition()
		{
			switch (_panelPos)
			{
				case PanelPlacement.Hidden:
					return HiddenPanelPos;
				case PanelPlacement.Pushed:
					return PushedPanelPos;
				case PanelPlacement.Custom:
					return CustomPanelPos;
			}
			// Any value outside the three cases falls back to the hidden position.
			return HiddenPanelPos;
		}

		BQ _GetPanelTargetPos()
		{
			ZP _num;
			// The blend factor comes from the move state's D value through EQ.E and ZP.F; BQ.C
			// then combines the placement position with VisiblePanelPos by it.
			_num = ZP.F(ZP.D(XQ.csv(17356)), EQ.E(_move.get_D(), ZP.D(XQ.csv(17360))));
			return BQ.C(_GetPanelPosition(), VisiblePanelPos, _num);
		}

		public string Title
		{
			get
			{
				return TxtTitle.get_N();
			}
			set
			{
				TxtTitle.set_N(value);
				TxtTitle.S();
				_UpdateTitleBackgroundHeight();
			}
		}

		public ZP ShowDuration
		{
			get
			{
				return _showDuration;
			}
			set
			{
				_showDuration = value;
			}
		}

		public ZP HideDuration
		{
			get
			{
				return _hideDuration;
			}
			set
			{
				_hideDuration = value;
			}
		}

		/// <summary>
		/// Needs a title: it dereferences SpriteTitleBackground and TxtTitle, which exist only when
		/// the constructor got a non-empty title. The strip's H is the larger or smaller (EQ.C) of
		/// a fraction of the panel width and the text width plus a margin.
		/// </summary>
		protected void _UpdateTitleBackgroundHeight()
		{
			ZP _num1_i_0 = ZP.C(SpritePanelBackground.get_H(), ZP.D(XQ.csv(17364)));
			SpriteTitleBackground.set_H(EQ.C(_num1_i_0, ZP.E(TxtTitle.get_H(), ZP.C(SpriteTitleBackground.get_I(), ZP.D(XQ.csv(17368))))));
		}
		#region Properties
		protected SharedState SharedState
		{
			get
			{
				return Game.SharedState;
			}
		}
		protected DC World
		{
			get
			{
				return Game.World;
			}
		}
		protected HQ Wrappers
		{
			get
			{
				return Game.Wrappers;
			}
		}
		#endregion

		public BQ VisiblePanelPos { get; set; }

		public BQ CustomPanelPos { get; set; }

		public BQ HiddenPanelPos { get; set; }

		public BQ PushedPanelPos { get; set; }

		void OnRelatedButtonsChanged(object sender, EventArgs e)
		{
			// Forwards any change in the button group back to the group's own C method.
			RelatedButtons.C();
		}

		/// <summary>
		/// Called on every Visible assignment, including repeated equal values.
		/// </summary>
		protected virtual void DoVisibilityChanged() { }

		public virtual void Update(ZP elapsed)
		{
			_move.C(_visible, elapsed, ShowDuration, HideDuration);
			Position = _GetPanelTargetPos();
		}
	}
	#endregion
}

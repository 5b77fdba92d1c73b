/*
 * Animates one floating label, with an optional resource icon, moving from a world point toward a
 * point offset by FlyHeight while fading and bouncing in size. A Create overload allocates the GUI
 * elements and starts the interpolator. Update then sets alpha and size each frame, and
 * Recalculate projects the eased position to the screen. When the animation ends, the label adds
 * itself to Updates for its owner to Free. Battle, Gui and Depth must be set before Create, and
 * Updates before Update.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.BattleHUD
{
	public sealed class FlyingResourcesText
	{
		protected Battle battle;
		protected BattleGameGUI gui;
		protected List<object> updates_;

		protected WorldPoint from_;
		protected WorldPoint to_;
		protected BattleGUITextBox text_;
		protected BattleGUISprite sprite_;
		protected int depth_;

		protected Interpolator state_ = new Interpolator();
		/// <summary>
		/// Every Create overload overwrites this value; it is the base text height that the bounce
		/// scale multiplies.
		/// </summary>
		protected Fixed height_ = Fixed.From( ConstantPool.Float( 1096 ) );

		public FlyingResourcesText()
		{
		}

		public Battle Battle
		{
			get { return battle; }
			set { battle = value; }
		}

		public BattleGameGUI Gui
		{
			get { return gui; }
			set { gui = value; }
		}

		public List<object> Updates
		{
			get { return updates_; }
			set { updates_ = value; }
		}

		public int Depth
		{
			get { return depth_; }
			set { depth_ = value; }
		}

		public void Create( WorldPoint from, string text )
		{
			state_.Type = Interpolator.RunType;
			from_ = from;
			to_ = WorldPoint.Offset( from, new WorldPoint( Fixed.From( ConstantPool.Int( 996 ) ), Fixed.From( ConstantPool.Int( 1000 ) ), Global.Consts.UI.FlyingResourcesText.FlyHeight ) );
			height_ = Fixed.From( ConstantPool.Float( 1004 ) );

			text_ = gui.Texts.Create();
			text_.Font = battle.CommonElements.FontSmall;
			text_.Text = text;
			text_.Update();
			text_.Depth = depth_;
			// The colour depends on comparing the shared side value with a constant.
			text_.Color = (int)battle.Game.SharedState.Side != ConstantPool.Int( 1008 ) ? Global.Consts.UI.FontColour.LevelUpChaos : Global.Consts.UI.FontColour.LevelUpOrder;

			sprite_ = null;

			Recalculate();
		}

		public void Create( WorldPoint from, int value )
		{
			state_.Type = Interpolator.RunType;
			from_ = from;
			to_ = WorldPoint.Offset( from, new WorldPoint( Fixed.From( ConstantPool.Int( 1012 ) ), Fixed.From( ConstantPool.Int( 1016 ) ), Global.Consts.UI.FlyingResourcesText.FlyHeight ) );

			var text = value.ToString();
			// Zero gets no prefix, and a nonzero value gets one of two prefixes chosen by side.
			if( value != 0 )
			{
				if( (int)battle.Game.SharedState.Side == ConstantPool.Int( 1020 ) )
				{
					text = StringPool.Get( 3431 ) + text;
				}
				else
				{
					text = StringPool.Get( 3434 ) + text;
				}
			}

			height_ = Fixed.From( ConstantPool.Float( 1024 ) );

			text_ = gui.Texts.Create();
			text_.Font = battle.CommonElements.FontResources;
			text_.Text = text;
			text_.Update();
			text_.Height = Fixed.From( ConstantPool.Float( 1028 ) );
			text_.Depth = depth_;
			text_.Color = Global.Consts.UI.FontColour.RageRes;

			sprite_ = null;

			Recalculate();
		}

		public void Create( WorldPoint from, EBattleResource resource, int value )
		{
			// Reuses the numeric setup and then overrides colour, height and text, so Recalculate
			// runs twice, the second time with the sprite present.
			Create( from, value );

			text_.Color = (int)battle.Game.SharedState.Side != ConstantPool.Int( 1032 ) ? Global.Consts.UI.FontColour.DefaultChaos : Global.Consts.UI.FontColour.DefaultOrder;
			text_.Height = Fixed.From( ConstantPool.Float( 1036 ) );
			// Here the prefix depends on the value rather than on the side: values at or below the
			// constant get none.
			text_.Text = (value <= ConstantPool.Int( 1040 ) ? string.Empty : StringPool.Get( 3434 )) + value.ToString();

			sprite_ = gui.Sprites.Create();
			// The enum value indexes the texture table directly.
			sprite_.Texture = battle.m_texAllResources[(int)resource];
			sprite_.Recalculate();
			sprite_.Depth = depth_;
			sprite_.Height = Fixed.From( ConstantPool.Float( 1044 ) );

			int resourceIndex = (int)resource - ConstantPool.Int( 1048 );
			// Only cases 0 and 2 change the colour; any other index keeps the side-based colour
			// set above.
			switch( resourceIndex )
			{
				case 0:
					text_.Color = Global.Consts.UI.FontColour.RageRes; break;
				case 2:
					text_.Color = Global.Consts.UI.FontColour.FaithResForOrder; break;
			}

			Recalculate();
		}

		public void Show( WorldPoint from, EBattleResource resource, int value ) { Create( from, resource, value ); }

		public void Free()
		{
			// This check on text_ means a second Free, or a Free before any Create, does nothing.
			if( text_ != null )
			{
				gui.Texts.Free( text_ );
				text_ = null;
				if( sprite_ != null )
				{
					gui.Sprites.Free( sprite_ );
					sprite_ = null;
				}

				state_.Type = Interpolator.IdleType;
			}
		}

		protected void Recalculate()
		{
			// Eases progress by blending t with t squared; for example, at t = 0.5 the result lies
			// between 0.25 and 0.5.
			Fixed blend = MathUtil.Lerp( state_.Value, Fixed.Multiply( state_.Value, state_.Value ), Fixed.From( ConstantPool.Float( 1052 ) ) );

			WorldPoint pos = WorldPoint.Lerp( from_, to_, blend );
			WorldPoint? p = gui.ActiveCamera.WorldToGUIPoint( pos );
			// When the projection yields no point, the label is hidden instead of moved.
			if( p.HasValue )
			{
				Vector3 gp = WorldPoint.ToVector3( p.Value );
				if( sprite_ != null )
				{
					// A width is aspect times height; the text moves left and the icon right of
					// the projected point so the two sit side by side.
					Fixed spriteWidth = Fixed.Multiply( sprite_.Aspect, sprite_.Height );
					Fixed textWidth = Fixed.Multiply( text_.Aspect, text_.Height );

					text_.Position = new GUIPoint( Fixed.Subtract( Fixed.From( gp.x ), Fixed.Divide( spriteWidth, Fixed.From( ConstantPool.Int( 1056 ) ) ) ), Fixed.From( gp.y ) );
					sprite_.Position = new GUIPoint( Fixed.Add( Fixed.Add( Fixed.From( gp.x ), Fixed.Divide( textWidth, Fixed.From( ConstantPool.Int( 1060 ) ) ) ), Fixed.Divide( spriteWidth, Fixed.From( ConstantPool.Int( 1064 ) ) ) ), Fixed.From( gp.y ) );
				}
				else
				{
					text_.Position = GUIPoint.FromVector3( gp );
				}
			}
			else //hide
			{
				text_.Alpha = Fixed.From( ConstantPool.Float( 1068 ) );
				if( sprite_ != null )
				{
					sprite_.Alpha = Fixed.From( ConstantPool.Float( 1072 ) );
				}
			}
		}

		public void Update( Fixed deltaTime, Fixed alphaMult )
		{
			// Skipping finished labels means a label queues itself only on the frame it finishes.
			if( state_.IsFinished() )
			{
				return;
			}

			state_.Update( deltaTime, Global.Consts.UI.FlyingResourcesText.AnimationDuration );

			// Alpha ramps up during the first FadeOutPercentage of time; if that were 0.2, a Time
			// of 0.1 would give 0.5. After that span a constant is used.
			Fixed fade = Fixed.LessThan( state_.Time, Global.Consts.UI.FlyingResourcesText.FadeOutPercentage )
				? Fixed.Divide( state_.Time, Global.Consts.UI.FlyingResourcesText.FadeOutPercentage )
				: Fixed.From( ConstantPool.Float( 1076 ) );
			// Alpha is scaled by the camera's overlay alpha, so labels fade out in the map view.
			Fixed alpha = Fixed.Multiply( fade, alphaMult );

			Fixed scale = Fixed.From( ConstantPool.Float( 1080 ) );
			if( Fixed.LessThan( state_.Value, Global.Consts.UI.FlyingResourcesText.ScaleBouncePercentage ) )
			{
				// The bounce covers only the first ScaleBouncePercentage of progress, rescaled to
				// 0..1, and the sine term is weighted by b.Time.
				var b = new Interpolator( Fixed.Divide( state_.Value, Global.Consts.UI.FlyingResourcesText.ScaleBouncePercentage ) );
				Fixed phase = Fixed.Multiply( Fixed.Multiply( Fixed.Add( Fixed.From( ConstantPool.Int( 1084 ) ), Fixed.Multiply( b.Time, b.Time ) ), MathUtil.Pi ), Fixed.From( ConstantPool.Float( 1088 ) ) );
				scale = Fixed.Subtract( b.Value, Fixed.Multiply( b.Time, MathUtil.Sin( phase ) ) );
			}

			Fixed squaredScale = Fixed.Multiply( scale, scale );

			text_.Alpha = alpha;
			// The scale is squared before use, and the sprite scales its own constant base height
			// rather than height_.
			text_.Height = Fixed.Multiply( squaredScale, height_ );
			if( sprite_ != null )
			{
				sprite_.Alpha = alpha;
				sprite_.Height = Fixed.Multiply( squaredScale, Fixed.From( ConstantPool.Float( 1092 ) ) );
			}
			// Placement runs after alpha is set, so the hide branch in Recalculate overrides it
			// when the label is off screen.
			Recalculate();

			if( state_.IsFinished() )
			{
				updates_.Add( this ); //do usuniecia
			}
		}
	}
}

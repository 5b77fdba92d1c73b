/*
 * Spawns, counts and draws battle warriors, and holds the screen-element and world-object classes
 * plus the string table that supplies their resource strings. WarriorManager keeps moving warriors
 * in a list and parks a warrior in a dictionary keyed by its home once TryAssignHome accepts it.
 * Spawn and ReleaseCounts keep the per-side and per-type counters in step. UpdateParticles redraws
 * every listed warrior as one particle in a single shared ParticleSystem. ScreenElement works out
 * its own visibility in Refresh and registers or unregisters itself with its engine, WorldObject
 * mirrors its fields onto a Unity Transform, and ResourceText decodes length-prefixed UTF-16
 * strings from an embedded resource on first use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace App.Battle2
{
	public sealed partial class WarriorManager
	{
		private readonly Battle battle_;
		private readonly ParticleSystem sparklesPs_;

		public WarriorManager (Battle battle)
		{
			warriors_ = new List<F>();
			// The three counter dictionaries are sized from constants; only the keys added at the
			// end of this constructor exist, so any lookup with another key throws.
			WarriorDatas_ = new Dictionary<LevelObject ,F >(ConstLookup.C(576));
			SideWarriorCounts_ = new Dictionary<ESide ,int>(ConstLookup.C(580));
			WarriorWarriorCounts_ = new Dictionary<EWarrior ,int>(ConstLookup.C(584));
			warriorSpeedMults_ = new Dictionary<ESide ,Measure >();
			battle_ = battle;
			// If the named object has no ParticleSystem, sparklesPs_ is null and Spawn and
			// UpdateParticles do nothing from then on (see IsParticleMissing).
			GameObject sparkles = GameObject.Find (ResourceText.ReadString(3228) );
			sparklesPs_ = sparkles.GetComponent<ParticleSystem> () ;
			GameObject cameraKs = battle_.World.ActiveCamera.get_K();
			// The sparkles object is placed a fixed distance along the active camera's forward
			// vector and then parented to the camera, so it keeps that offset as the camera moves.
			sparkles.transform.position = cameraKs.transform.position + cameraKs.transform.forward * ConstLookup.csv(588);
			sparkles.transform.parent = cameraKs.transform;
			// These two calls fill warriorSpeedMults_ before any Spawn, because Spawn indexes that
			// dictionary by side and throws if the side has no entry.
			ApplySpeedBoost ( (ELevelObj) ConstLookup.C(592) )  ;
			ApplySpeedBoost ( (ELevelObj) ConstLookup.C(596) )  ;
			// Spawn and ReleaseCounts only adjust counters whose keys are added here.
			SideWarriorCounts_.Add ( (ESide) ConstLookup.C(600), ConstLookup.C(604) );
			SideWarriorCounts_.Add ( (ESide) ConstLookup.C(608), ConstLookup.C(612) );
			WarriorWarriorCounts_.Add ( (EWarrior) ConstLookup.C(616), ConstLookup.C(620) );
			WarriorWarriorCounts_.Add ( (EWarrior) ConstLookup.C(624), ConstLookup.C(628) );
			WarriorWarriorCounts_.Add ( (EWarrior) ConstLookup.C(632), ConstLookup.C(636) );
			WarriorWarriorCounts_.Add ( (EWarrior) ConstLookup.C(640), ConstLookup.C(644) );
			WarriorWarriorCounts_.Add ( (EWarrior) ConstLookup.C(648), ConstLookup.C(652) );
			WarriorWarriorCounts_.Add ( (EWarrior) ConstLookup.C(656), ConstLookup.C(660) );
		}

		/// <summary>
		/// Warriors still moving and being drawn. A warrior accepted by TryAssignHome leaves this
		/// list and moves into WarriorDatas_, so it is never in both.
		/// </summary>
		private readonly List<F> warriors_;

		/// <summary>
		/// Parked warriors keyed by home, at most one per home; Defeat and GetWarriorData read from
		/// here.
		/// </summary>
		private readonly Dictionary<LevelObject ,F> WarriorDatas_;
		private readonly Dictionary<ESide ,int> SideWarriorCounts_;
		private readonly Dictionary<EWarrior ,int> WarriorWarriorCounts_;
		/// <summary>
		/// Speed multiplier per side, written by ApplySpeedBoost and read by Spawn for each new
		/// warrior.
		/// </summary>
		private readonly Dictionary<ESide ,Measure > warriorSpeedMults_;
		public List<F> Warriors
		{
			get
			{
				return warriors_;
			}
		}
		public int GetSideCount ( ESide side )
		{
			// Throws for a side that was not seeded in the constructor.
			return SideWarriorCounts_ [ side ];
		}
		public Position3 GetWarriorPosition ( EWarrior warrior )
		{
			// Linear scan that returns the first live warrior of the requested type. Parked
			// warriors are not searched, and when nothing matches the result is built from
			// Vector3.zero.
			foreach ( F warriorObject  in warriors_  )
			if ( warriorObject.WarriorData.Warrior == warrior )
			return warriorObject.CurrentPosition;
			return Position3.C ( Vector3.zero );
		}
		public int GetWarriorCount ( EWarrior warrior )
		{
			// One warrior value is answered with a constant and never reaches the dictionary,
			// which only holds the types seeded in the constructor.
			if ( warrior == (EWarrior) ConstLookup.C(380) )
			return ConstLookup.C(384);
			return WarriorWarriorCounts_ [ warrior ];
		}
		public void Tick ( WarriorSoul soul )
		{
			// Passes the same soul to each live warrior in list order.
			foreach ( F warrior  in warriors_  )warrior.C( soul );
		}
		public void RemoveHome ( LevelObject home )
		{
			// Drops both the parked entry and every moving warrior tied to this home. The counters
			// are left unchanged here.
			if ( WarriorDatas_.ContainsKey(home) )
			WarriorDatas_.Remove (home);
			warriors_.RemoveAll((F warrior) => warrior.WarriorData.Home == home);
		}

		public WarriorState GetWarriorData ( LevelObject home )
		{
			// Returns null when no warrior is parked at this home, including one that is still
			// moving toward it.
			if ( WarriorDatas_.ContainsKey(home) )
			{
				F warriorObject = WarriorDatas_ [ home ] ;
				return warriorObject.WarriorData;
			}
			return null;
		}
		public bool TryAssignHome ( LevelObject home )
		{
			// A home that already has a parked warrior returns straight away, so a home never
			// holds two entries.
			if ( WarriorDatas_.ContainsKey(home) )
			return ConstLookup.C(388) != 0;
			foreach ( F warriorObject  in warriors_  )
			if ( warriorObject.IsHomeReached() && warriorObject.WarriorData.Home == home )
			{
				// The warrior is handled before it moves from the live list into the dictionary.
				// From then on UpdateParticles no longer draws it and Tick no longer reaches it.
				warriorObject.C();
				WarriorDatas_.Add ( home, warriorObject );
				warriors_.Remove ( warriorObject ) ;
				return ConstLookup.C(392) != 0;
			}
			return ConstLookup.C(396) != 0;
		}
		protected void ReleaseCounts ( F warriorObject )
		{
			EWarrior warrior = warriorObject.WarriorData.Warrior;
			// Mirrors the increments in Spawn so a released warrior undoes exactly what its spawn
			// added. A type with no case here only changes the per-type counter.
			switch ( warrior )
			{
				case EWarrior.Mercenary: SideWarriorCounts_ [ (ESide) ConstLookup.C(400) ] -= ConstLookup.C(404) ; break;
				case EWarrior.Knight: SideWarriorCounts_ [ (ESide) ConstLookup.C(408) ] -= ConstLookup.C(412) ; break;
				case EWarrior.Paladin: SideWarriorCounts_ [ (ESide) ConstLookup.C(416) ] -= ConstLookup.C(420) ; break;
				case EWarrior.Goblin: SideWarriorCounts_ [ (ESide) ConstLookup.C(424) ] -= ConstLookup.C(428) ; break;
				case EWarrior.Orc: SideWarriorCounts_ [ (ESide) ConstLookup.C(432) ] -= ConstLookup.C(436) ; break;
				case EWarrior.Mutant: SideWarriorCounts_ [ (ESide) ConstLookup.C(440) ] -= ConstLookup.C(444) ; break;
			}
			// The per-type counter is always adjusted, and it throws for a type not seeded in the
			// constructor.
			WarriorWarriorCounts_ [ warriorObject.WarriorData.Warrior ] = ((WarriorWarriorCounts_ [ warriorObject.WarriorData.Warrior ]) - ConstLookup.C(448));
		}
		public void Defeat ( LevelObject home )
		{
			// Precondition: a warrior must be parked at this home, or the indexer throws
			// KeyNotFoundException. The entry is removed before anything else runs.
			F warriorObject = WarriorDatas_ [ home ];
			WarriorDatas_.Remove (home);
			ESide side = SideHelper.GetWarriorSide(warriorObject.WarriorData.Warrior);
			// Health is restored to its maximum before the state goes to God.C, which also gets
			// the side's spawn flag.
			warriorObject.WarriorData.HealthNow = warriorObject.WarriorData.HealthMax;
			bool inverted = battle_.GetSpawnFlag(side);
			battle_.God.C(warriorObject.WarriorData.Home, warriorObject.WarriorData, inverted);
			// Home is read again after God.C. RegisterOwned only runs if it is non-null at that point.
			if ( warriorObject.WarriorData.Home != null)
			battle_.God.RegisterOwned(warriorObject.WarriorData.Warrior);
			// Counters drop only after the God calls, so the warrior still counts while those
			// calls run.
			ReleaseCounts ( warriorObject ) ;
		}
		public bool IsParticleMissing ( )
		{
			// Shared guard for Spawn and UpdateParticles.
			return sparklesPs_ == null;
		}
		public void ApplySpeedBoost ( ELevelObj type )
		{
			// With no level objects of this type, the method returns at once and the side's
			// previous multiplier, if any, stays in place.
			if ( battle_.Game.World.LevelObjs.C( type ).Count == 0)
			return;
			ESide side = SideHelper.GetLevelObjSide(type);
			// Only the first level object of the type decides the level.
			int level = ((battle_.Game.World.LevelObjs.C(type)).First.Value.Soul.Level) ;
			// The base multiplier is raised to the level minus a constant offset. For example, a
			// base of 1.1 with an exponent of 2 gives 1.21, which is then combined with the Chaos
			// or Order soul multiplier for the side.
			Measure speedMult = MathUtil.Pow ( Global.Consts.Battle.Warriors.Souls.MainBuildingLevelUpSpeedMult, Measure.D ( level - ConstLookup.C(452) ));
			speedMult = Measure.C ( speedMult, side != (ESide) ConstLookup.C(456) ? Global.Consts.Battle.Warriors.Souls.ChaosSoulSpeedMult : Global.Consts.Battle.Warriors.Souls.OrderSoulSpeedMult );
			warriorSpeedMults_ [ side ] = speedMult ;
			// Warriors already on the field get the new multiplier right away, while later spawns
			// read it from warriorSpeedMults_.
			foreach ( F warriorObject in warriors_ )
			{
				EWarrior warrior = warriorObject.WarriorData.Warrior;
				ESide soldierSide = SideHelper.GetWarriorSide(warrior);
					if ( soldierSide == side )
					warriorObject.E ( speedMult );
			}
		}
		public F Spawn ( Position3 position, WarriorState data, WarriorSoul parent )
		{
			// Returns null without touching any counter when the particle system is missing or
			// C(data) is false, so callers must handle a null result.
			if ( IsParticleMissing ( ) || ! C ( data ) )
			return null;
			F warriorObject = new F () ;
			// The warrior gets its own copy of the position, so the caller's Position3 is not
			// shared.
			Position3 finalPosition = new Position3( position.x, position.y, position.z ) ;
			ESide side = SideHelper.GetWarriorSide(data.Warrior);
			// Throws if ApplySpeedBoost has never stored a multiplier for this side.
			Measure speedMult = warriorSpeedMults_ [ side ] ;
			warriorObject.C ( finalPosition, data, parent, battle_.ItemManager, speedMult ) ;
			EWarrior warrior2 = data.Warrior;
			switch ( warrior2 )
			{
				case EWarrior.Mercenary: SideWarriorCounts_ [ (ESide) ConstLookup.C(464) ] += ConstLookup.C(468) ; break;
				case EWarrior.Knight: SideWarriorCounts_ [ (ESide) ConstLookup.C(472) ] += ConstLookup.C(476) ; break;
				case EWarrior.Paladin: SideWarriorCounts_ [ (ESide) ConstLookup.C(480) ] += ConstLookup.C(484) ; break;
				case EWarrior.Goblin: SideWarriorCounts_ [ (ESide) ConstLookup.C(488) ] += ConstLookup.C(492) ; break;
				case EWarrior.Orc: SideWarriorCounts_ [ (ESide) ConstLookup.C(496) ] += ConstLookup.C(500) ; break;
				case EWarrior.Mutant: SideWarriorCounts_ [ (ESide) ConstLookup.C(504) ] += ConstLookup.C(508) ; break;
			}
			WarriorWarriorCounts_ [ data.Warrior ] = ((WarriorWarriorCounts_ [ data.Warrior ]) + ConstLookup.C(512));
			// The warrior is added only after it is set up and counted, so Tick and
			// UpdateParticles never see a half-built one.
			warriors_.Add ( warriorObject ) ;
			return warriorObject;
		}
		public void UpdateParticles ( Measure frameSpeedMult )
		{
			if ( IsParticleMissing ( ) )
			return;
			// Each warrior's C call may add BuildingState entries to this list, which are then
			// processed in a second pass.
			List<BuildingState> sortedSkins = new List<BuildingState>();
			foreach ( F warrior in warriors_) warrior.C( frameSpeedMult, sortedSkins );
			bool heightBasedShadingEnabled = ConstLookup.C(516) != 0;
			foreach ( BuildingState skin in  sortedSkins ) skin.E ( heightBasedShadingEnabled ) ;
			// The shade factor depends on whether the active camera reports a valid front, and
			// both side colours are dimmed by the same factor.
			Measure shadeMult = Measure.D ( ! battle_.Game.World.ActiveCamera.IsValidFront ? ConstLookup.csv(524) : ConstLookup.csv(520) );
			Color32 orderColour = Global.Math.Dim(new Color32((byte)ConstLookup.C(528), (byte)ConstLookup.C(532), (byte)ConstLookup.C(536), (byte)ConstLookup.C(540)), shadeMult);
			Color32 chaosColour = Global.Math.Dim(new Color32((byte)ConstLookup.C(544), (byte)ConstLookup.C(548), (byte)ConstLookup.C(552), (byte)ConstLookup.C(556)), shadeMult);
			// One particle per live warrior, in list order. Parked warriors are not in the list,
			// so they are not drawn.
			ParticleSystem.Particle[] particles = new ParticleSystem.Particle[warriors_.Count];
			int i = ConstLookup.C(560);
			foreach ( F warrior in  warriors_ )
			{
				// Components go in the order x, z, y, the same axis mapping
				// WorldObject.Position uses for x, y, z.
				particles[i].position = (new Position3(warrior.CurrentPosition.x, warrior.CurrentPosition.z, warrior.CurrentPosition.y)).C();
				particles[i].lifetime = ConstLookup.csv(564);
				ESide side = SideHelper.GetWarriorSide(warrior.WarriorData.Warrior);
				// Every side other than the one named by the constant gets the chaos colour.
				particles[i].color = side != (ESide) ConstLookup.C(568) ? chaosColour : orderColour;
				// Particle size follows the warrior's current radius, so a change in radius shows
				// up in the next update.
				particles[i].size = warrior.CurrentRadius.ToFloat();
				i += ConstLookup.C(572);
			}
			// Replaces all live particles with this array, so the particle count follows the
			// warrior count each frame.
			sparklesPs_.SetParticles(particles, warriors_.Count);
		}
	}
	
	/// <summary>
	/// A screen element made of a sprite plus a UB body. Most property setters forward to both
	/// parts, and the body's position is always derived from the sprite's position, the pivot and
	/// the scale.
	/// </summary>
	public sealed class TexturedSprite : ScreenElement
	{
        public TexturedSprite(World2 engine, FastTexture engineHealthTexture, FastTexture[] engineHealthReferenceTextures, VO localisationTextureInformation, ESide side)
        {
			this.side = side ;
			body = new UB (engine, engineHealthReferenceTextures, localisationTextureInformation ) ;
			body.TextureName = ResourceText.ReadString(3239) ;
			// Scale is written straight to the sprite here; SetTexture then sets the pivot, which
			// positions the body.
			sprite = engine.Sprites.C ( ) ;
			sprite.Scale = Measure.D ( ConstLookup.C(724) );
			this.SetTexture(engineHealthTexture);
		}
		
        public override Measure Alpha
        {
            get
            {
                return sprite.Alpha;
            }
            set
            {
                sprite.Alpha = value;
                // Alpha has to reach both parts so they fade together.
                body.Alpha = value;
            }
        }

        public override PanelPosition Position
        {
            get
            {
                return PanelPosition.L(sprite.Position, new PanelPosition(Measure.D(ConstLookup.C(664)), Measure.D ( ((this.BuildMatrix() * ConstLookup.csv(668))))));
            }
            set
            {
                // This override always moves both parts, without the change check in the base
                // setter. The body follows from the sprite position using pivot and Scale, so it
                // must run after sprite.Position is set.
                sprite.Position = PanelPosition.K(value, new PanelPosition(Measure.D(ConstLookup.C(672)), Measure.D ( ( ( (this.BuildMatrix()) * ConstLookup.csv(676))) )));
                
                body.Position = PanelPosition.L(sprite.Position, PanelPosition.J(pivot, Scale));
            }
        }

        public override int Depth
        {
            get
            {
                return sprite.Depth;
            }
            set
            {
                sprite.Depth = value;
                // The body's depth is kept at a fixed constant offset from the sprite's, so the
                // two always stack in the same order.
                body.Depth = value + ConstLookup.C(680);
            }
        }

        public override Color Tint
        {
            get
            {
                return body.Tint;
            }
            set
            {
                // Tint affects only the body and leaves the sprite's colour alone.
                body.Tint = value;
            }
        }

        public override Measure Scale
        {
            get
            {
                return sprite.Scale;
            }
            set
            {
                this.sprite.Scale = value;
                body.Scale = value;
                // Assigning Position to itself re-runs the override setter, which places the body
                // again for the new scale. The same step follows Pivot, TextureOffset and Height2
                // changes.
                this.Position = this.Position;
            }
        }

        public Measure TextureScale
        {
            get
            {
                return body.TextureScale;
            }
            set
            {
                body.TextureScale = value;
            }
        }

        public PanelPosition Pivot
        {
            get
            {
                return pivot;
            }
            set
            {
                pivot = value;
                this.Position = this.Position;
            }
        }

        public PanelPosition TextureOffset
        {
            get
            {
                return body.TextureOffset;
            }
            set
            {
                body.TextureOffset = value;
                this.Position = this.Position;
            }
        }

        public string TextureName
        {
            get
            {
                return body.TextureName;
            }
            set
            {
                body.TextureName = value;
            }
        }

        public override Measure Width
        {
            get
            {
                return sprite.Width;
            }
            set
            {
                // Width affects only the sprite, unlike Height2, which is adjusted by BuildMatrix.
                sprite.Width = value;
            }
        }

        /// <summary>
        /// Hides the base BuildMatrix and returns an integer built from the pivot's y and the two
        /// parts' heights, rounded and clamped from below by a constant. The Position and Height2
        /// accessors use this value.
        /// </summary>
        protected new int BuildMatrix ()
        {
            return System.Math.Max ( ConstLookup.C(684), MathUtil.RoundToInt(Measure.E(Measure.F(pivot.y, Measure.C(sprite.Height2, Measure.D(ConstLookup.csv(688)))), Measure.C(body.Height2, Measure.D(ConstLookup.csv(692))))));
        }

        public override Measure Height2
        {
            get
            {
                return Measure.E(this.sprite.Height2, Measure.D ( ( this.BuildMatrix() )) );
            }
            set
            {
                // The setter adjusts the value using BuildMatrix, matching the adjustment the
                // getter makes to sprite.Height2, and then places the body again.
                this.sprite.Height2 = Measure.F(value, Measure.D ( ( this.BuildMatrix() ) ));
                this.Position = this.Position;
            }
        }

        public void SetTexture (FastTexture engineHealthTexture)
        {
            this.sprite.Texture = engineHealthTexture ;
            this.sprite.P();
            // The pivot depends on side and on both parts' heights, so SetTexture has to run again
            // whenever a new texture changes the sprite's height.
            if (this.side == (ESide) ConstLookup.C(696))
                this.Pivot = new PanelPosition(Measure.D(ConstLookup.C(700)), Measure.E(Measure.C(this.sprite.Height2, Measure.D(ConstLookup.csv(704))), Measure.C(this.body.Height2, Measure.D(ConstLookup.csv(708)))));
            else
                this.Pivot = new PanelPosition(Measure.D(ConstLookup.C(712)), Measure.E(Measure.C(this.sprite.Height2, Measure.D(ConstLookup.csv(716))), Measure.C(this.body.Height2, Measure.D(ConstLookup.csv(720)))));
        }

        protected ArrowSprite sprite;
        protected UB body;
        protected ESide side;

        
        protected PanelPosition pivot = PanelPosition.zero;
    }
	/// <summary>
	/// A string table loaded once from an embedded resource, whose name is Base64-decoded at run
	/// time. ReadString takes a byte offset into the table.
	/// </summary>
	internal sealed class ResourceText
	{
		internal static byte[] stringData;

		static ResourceText()
		{
			if ( stringData == null )
			{
				String text = "QXNzZW1ibHktQ1NoYXJwJA==";
				byte[] bytes = System.Convert.FromBase64String(text);
				text = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length)  ;
				// GetManifestResourceStream returns null when no resource has that name, and
				// ReadResourceBytes then fails on its first read.
				System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(text);
				stringData = ResourceStreamReader . ReadResourceBytes ( 97L , stream );
			}
		}
		public ResourceText ()
		{
		}
		/// <summary>
		/// The first byte selects the prefix width. Top bit clear means a 1-byte length (0 to 127).
		/// Top bits 10 mean a 2-byte length with those two bits masked off. Top bits 11 mean a
		/// 4-byte length. For example, 0x81 0x02 gives (0x01 &lt;&lt; 8) | 0x02 = 258.
		/// </summary>
		internal static string ReadString (int ix )
		{
			int length = 0;
			if ( (stringData[ix] & 128) == 0 )
			{
				length = stringData[ix];
				ix += 1;
			}
			else
			if ( (stringData[ix] & 64) == 0 )
			{
				length = (stringData[ix] & -129) << 8;
				length |= stringData[(ix + 1)];
				ix += 2;
			}
			else
			{
				length = (stringData[ix] & -193) << 24;
				length |= stringData[(ix + 1)] << 16;
				length |= stringData[(ix + 2)] << 8;
				length |= stringData[(ix + 3)];
				ix += 4;
			}
			if ( length < 1 )
			return string.Empty;
			// The length counts bytes and the text is UTF-16, so 258 bytes decode to 129
			// characters.
			string result = System.Text.Encoding.Unicode.GetString(stringData, ix, length);
			return result;
		}
	}
	internal sealed class ResourceStreamReader
	{
		public ResourceStreamReader ()
		{
		}
		/// <summary>
		/// Layout: one header byte, two ignored bytes, then the payload to the end of the stream.
		/// If bit 0x20 is set in the complemented header, every payload byte is complemented.
		/// Stream.Length requires a seekable stream.
		/// </summary>
		internal static byte[] ReadResourceBytes (  long seed , System.IO.Stream stream )
		{
			byte header = (byte)stream.ReadByte();
			header = (byte)(~header);
			for ( int i = 1 ; i < 3 ; i ++ )
			stream.ReadByte(  );
			byte[] data = new byte[stream.Length - stream.Position];
			stream.Read(data, 0, data.Length);
			bool inverted = (header & 32)  != 0;
			if ( inverted )
			for ( int j = 0 ;j < data.Length ; j ++ )
			data[j] = (byte)~data[j];
			return data;
		}
	}
	public abstract class ViewElement
	{
		private World2 engine_;
		public ViewElement ()
		{
		}
		public World2 Engine
		{
			get
			{
				return engine_;
			}
			set
			{
				// Engine can be set only once; a second assignment throws, so an element stays
				// bound to its first engine.
				if ( engine_ == null )
				engine_ = value;
				else
				throw new System.Exception ( ResourceText.ReadString(3242) ) ;
			}
		}
	}
	public abstract partial class ScreenElement : ViewElement
	{
		private int layer;
		private Measure scale = ScreenElement.DefaultScale;
		private PanelPosition position ;
		private Measure width;
		private Measure halfWidth;
		private Measure height;
		private Measure halfHeight;
		private int depth;
		private Measure rotation = ScreenElement.DefaultRotation;
		protected Color tint = new Color(ConstLookup.csv(960), ConstLookup.csv(964), ConstLookup.csv(968), ConstLookup.csv(972));
		private bool frozen;
		protected bool isVisible;
		protected Measure marginLeft;
		protected Measure marginTop;
		private JB screenArea;
		private LinkedListNode<ScreenElement> renderingNode;
		/// <summary>
		/// Stores null in ScreenArea.
		/// </summary>
		protected ScreenElement ()
		{
			this.ScreenArea = null ;
		}
		public readonly static Measure DefaultScale  = Measure.D(ConstLookup.csv(976));
		public readonly static Measure DefaultRotation  = Measure.D(ConstLookup.csv(980));
		public readonly static Measure DefaultSize = Measure.D(ConstLookup.csv(984));
		public int Layer
		{
			get
			{
				return this.layer;
			}
			set
			{
				// While visible, the element is unregistered under its old layer and registered
				// under the new one, so the engine never holds it under a stale value. Depth
				// follows the same rule.
				if ( this.layer != value )
				{
					if ( this.IsVisible )
					this.Engine.Unregister ( this ) ;
					this.layer = value;
					if ( this.IsVisible )
					this.Engine.Register ( this ) ;
				}
			}
		}
		public virtual PanelPosition Position
		{
			get
			{
				return this.position;
			}
			set
			{
				// Assigning and refreshing happen only when the Measure.D check on the old and new
				// coordinates passes, which is why TexturedSprite overrides this setter.
				if ( Measure.D ( this.position.x, value.x ) || Measure.D ( this.position.y, value.y ) )
				{
					this.position = value;
					this.Refresh();
				}
			}
		}
		public virtual Measure Width
		{
			get
			{
				return this.width;
			}
			set
			{
				if ( Measure.D ( this.width, value ) )
				{
					this.width = value;
					// halfWidth depends on both width and scale, so this setter and the Scale
					// setter both recompute it before Refresh reads it.
					this.halfWidth = Measure.C(Measure.C(this.width, Measure.D(ConstLookup.csv(728))), this.scale);
					this.Refresh();
				}
			}
		}
		public virtual Measure Height2
		{
			get
			{
				return this.height;
			}
			set
			{
				if ( Measure.D ( this.height, value ) )
				{
					this.height = value;
					this.halfHeight = Measure.C(Measure.C(this.height, Measure.D(ConstLookup.csv(732))), this.scale);
					this.Refresh();
				}
			}
		}
		public virtual int Depth
		{
			get
			{
				return this.depth;
			}
			set
			{
				if ( this.depth != value )
				{
					if ( this.IsVisible )
					this.Engine.Unregister( this );
					this.depth = value;
					if ( this.IsVisible )
					this.Engine.Register ( this ) ;
				}
			}
		}
		public virtual Measure Scale
		{
			get
			{
				return this.scale;
			}
			set
			{
				if ( Measure.D ( this.scale, value ) )
				{
					this.scale = value;
					this.halfWidth = Measure.C(Measure.C(this.width, Measure.D(ConstLookup.csv(736))), this.scale);
					this.halfHeight = Measure.C(Measure.C(this.height, Measure.D(ConstLookup.csv(740))), this.scale);
					this.Refresh();
				}
			}
		}
		public virtual Measure Rotation
		{
			get
			{
				return this.rotation;
			}
			set
			{
				// Unlike the other setters, Rotation does not call Refresh, so visibility is not
				// rechecked until something else changes.
				this.rotation = value;
			}
		}
		public virtual Color Tint
		{
			get
			{
				return this.tint;
			}
			set
			{
				if ( Global.Helper.ColoursAreDifferent(this.tint, value) )
				{
					this.tint = value;
					this.Refresh();
				}
			}
		}
		public virtual Measure Alpha
		{
			get
			{
				return Measure.D(this.tint.a);
			}
			set
			{
				if ( Measure.D ( Measure.D(this.tint.a), value ) )
				{
					// Alpha is stored as the tint's alpha channel, so a later Tint assignment also
					// replaces it.
					this.tint.a = value.ToFloat();
					this.Refresh();
				}
			}
		}
		public bool IsFrozen
		{
			get
			{
				return this.frozen;
			}
		}
		public bool IsVisible
		{
			get
			{
				return this.isVisible;
			}
			protected set
			{
				// Registration with the engine follows every real change of visibility, which
				// requires Engine to be set before any element becomes visible.
				if ( this.isVisible != value )
				{
					this.isVisible = value;
					if ( this.isVisible )
					this.Engine.Register( this );
					else
					this.Engine.Unregister ( this ) ;
				}
			}
		}
		public void Freeze ( Measure left, Measure top )
		{
			// Freezing twice does nothing. The fields are written directly, bypassing each
			// setter's change check and re-registration, and Refresh then runs once at the end.
			if ( this.frozen )
			return;
			this.marginLeft = Measure.C(left, Measure.D(ConstLookup.csv(744)));
			this.marginTop = Measure.C(top, Measure.D(ConstLookup.csv(748)));
			this.rotation = Measure.D(ConstLookup.C(752));
			this.tint = new Color(ConstLookup.csv(756), ConstLookup.csv(760), ConstLookup.csv(764), ConstLookup.csv(768));
			this.scale = Measure.D(ConstLookup.C(772));
			this.frozen = ConstLookup.C(776) != 0;
			this.Refresh();
		}
		public void Unfreeze()
		{
			if ( ! this.frozen )
			return;
			// Unfreeze sets IsVisible directly instead of calling Refresh, and leaves the margins,
			// tint, scale and rotation that Freeze set.
			this.frozen = ConstLookup.C(780) != 0;
			this.IsVisible = ConstLookup.C(784) != 0;
		}
		/// <summary>
		/// Sets IsVisible from the current state. The alpha test comes first, and each failing
		/// bounds test sets the flag and returns, so the final assignment runs only when every test
		/// passes.
		/// </summary>
		protected void Refresh()
		{
			if ( Measure.E ( this.Alpha, Measure.D(ConstLookup.csv(788)) ) )
			{
				this.IsVisible = ConstLookup.C(792) != 0;
				return;
			}
			
			// The Rotation comparison chooses between testing halfWidth and halfHeight separately
			// on each axis and testing both axes with the larger of the two, scaled by a constant.
			if ( Measure.C ( this.Rotation, Measure.D(ConstLookup.csv(796)) ) )
			{
				
				if ( Measure.H ( MathUtil.Abs( Measure.F ( this.marginLeft, this.position.x ) ), Measure.E ( this.marginLeft, this.halfWidth ) ) )
				{
					this.IsVisible = ConstLookup.C(800) != 0;
					return;
				}
				
				if ( Measure.H ( MathUtil.Abs( Measure.F ( this.marginTop, this.position.y ) ), Measure.E ( this.marginTop, this.halfHeight ) ) )
				{
					this.IsVisible = ConstLookup.C(804) != 0;
					return;
				}
				
			}
			else
			{
				Measure extent = MathUtil.Max ( this.halfWidth, this.halfHeight );
				Measure scaledExtent = Measure.C ( extent, Measure.D ( ConstLookup.csv(808) ) );
				
				if ( Measure.H ( MathUtil.Abs( Measure.F ( this.marginLeft, this.position.x ) ), Measure.E ( this.marginLeft, scaledExtent ) ) )
				{
					this.IsVisible = ConstLookup.C(812) != 0;
					return;
				}
				
				if ( Measure.H ( MathUtil.Abs( Measure.F ( this.marginTop, this.position.y ) ), Measure.E ( this.marginTop, scaledExtent ) ) )
				{
					this.IsVisible = ConstLookup.C(816) != 0;
					return;
				}
				
			}
			
			this.IsVisible = ConstLookup.C(820) != 0;
		}
		public void ResetScale()
		{
			this.Scale = ScreenElement.DefaultScale;
		}
		public void ResetRotation()
		{
			this.Rotation = ScreenElement.DefaultRotation;
		}
		public void SetBounds ( Measure x, Measure y, Measure r, Measure b )
		{
			// Width and Height2 are set before Position because the position is computed from
			// this.width and this.height. Scale and rotation are reset last.
			this.Width = Measure.E(Measure.F(r, x), Measure.D(ConstLookup.C(836)));
			this.Height2 = Measure.E(Measure.F(b, y), Measure.D(ConstLookup.C(840)));
			this.Position = new PanelPosition(Measure.E(x, Measure.D(this.width, Measure.D(ConstLookup.csv(844)))), Measure.E(y, Measure.D(this.height, Measure.D(ConstLookup.csv(848)))));
			this.ResetScale();
			this.ResetRotation();
		}
		public void FitToStage ()
		{
			// Bounds span the screen from Stage's current size, with constant insets at each edge.
			this.SetBounds ( Measure.D ( ConstLookup.C(852) ), Measure.D ( ConstLookup.C(856) ), Measure.D ( Stage.ScreenWidth - ConstLookup.C(860) ), Measure.D ( Stage.ScreenHeight - ConstLookup.C(864) ) ) ;
		}
		public void FitToScreenArea ()
		{
			Measure referenceAspect  = Measure.D(ConstLookup.csv(868));
			Measure screenAspect = Measure.D(Measure.D(Stage.ScreenWidth), Measure.D(Stage.ScreenHeight));
			Measure left = Measure.D(ConstLookup.C(872));
			Measure top = Measure.D(ConstLookup.C(876));
			Measure right = Measure.D(Stage.ScreenWidth - ConstLookup.C(880));
			Measure bottom = Measure.D(Stage.ScreenHeight - ConstLookup.C(884));
			
			// Depending on how the screen's width-to-height ratio compares with the reference
			// ratio, either the right edge is scaled by the ratio of the two, or top and bottom
			// are moved by an offset derived from their difference.
			if ( Measure.E ( screenAspect, referenceAspect ) )
			{
				right  = Measure.C( right  , Measure.D(referenceAspect, screenAspect) );
			}
			else
			{
				Measure offset = Measure.D(Measure.C(Measure.F(screenAspect, referenceAspect), Measure.D(ConstLookup.csv(888))), referenceAspect);
				top  = Measure.F( top  , offset);
				bottom  = Measure.E( bottom  , offset);
			}
			
			this.SetBounds ( left, top, right, bottom ) ;
		}
		public Matrix4x4 BuildMatrix ()
		{
			Quaternion rotation = default(Quaternion);
			rotation.eulerAngles = new Vector3 ( ConstLookup.csv(940), ConstLookup.csv(944), -this.rotation.ToFloat() * ConstLookup.csv(948) );
			// The y coordinate is flipped against the screen height to go from top-down panel
			// coordinates to bottom-up screen space. For example, with a height of 1080, y = 100
			// becomes 980.
			Vector3 position = new Vector3 ( this.position.x.ToFloat(), Stage.ScreenHeight - this.position.y.ToFloat(), ConstLookup.csv(952) );
			Vector3 scale = new Vector3 ( this.scale.ToFloat(), this.scale.ToFloat(), ConstLookup.csv(956) );
			// Translation, rotation about z (the negated Rotation times a constant) and uniform
			// x/y scale are combined into one matrix by Matrix4x4.TRS.
			Matrix4x4 value = Matrix4x4.TRS(position, rotation, scale);
			return value;
		}
		public JB ScreenArea
		{
			get
			{
				return this.screenArea;
			}
			set
			{
				this.screenArea = value;
			}
		}
		public LinkedListNode<ScreenElement> RenderingNode
		{
			get
			{
				return this.renderingNode;
			}
			set
			{
				this.renderingNode = value;
			}
		}
	}
	public abstract partial class WorldObject : ViewElement
	{
		protected GameObject gameObject;
		protected Position3 position = Position3.zero;
		protected Transform transform;
		protected Measure zRotation ;
		public WorldObject ()
		{
			// Only gameObject is set here. transform stays null until the GameObject setter runs,
			// and Position, Scale and Rotation all need it.
			this.gameObject = new GameObject();
			this.gameObject.name = ResourceText.ReadString(3376);
		}
		public virtual GameObject GameObject
		{
			get
			{
				return this.gameObject;
			}
			set
			{
				// The previous object is destroyed before it is replaced. Unity's bool conversion
				// treats a destroyed object as false, so the cached transform becomes null in that
				// case.
				if ( this.gameObject )
				UnityEngine.Object.Destroy ( this.gameObject ) ;
				this.gameObject = value;
				this.transform = ! this.gameObject ? null : this.gameObject.transform ;
			}
		}
		public Position3 Position
		{
			get
			{
				return this.position;
			}
			set
			{
				this.position = value;
				// The game's y and z are swapped because Unity's y axis points up.
				this.transform.localPosition = new Vector3 ( value.x.ToFloat(), value.z.ToFloat(), value.y.ToFloat() ) ;
			}
		}
		public Measure Scale
		{
			get
			{
				Vector3 localScale = this.transform.localScale;
				// The getter reports the mean of the three local scale components, so a
				// non-uniform scale set through ScaleZ or ScaleXY reads back as an average.
				return Measure.D ( ( localScale.x + this.transform.localScale.y + this.transform.localScale.z )  / ConstLookup.csv(988) ) ;
			}
			set
			{
				float magnitude = value.ToFloat();
				this.transform.localScale = new Vector3 ( magnitude, magnitude, magnitude ) ;
			}
		}
		public Measure ScaleZ
		{
			get
			{
				return Measure.D(this.transform.localScale.z);
			}
			set
			{
				this.transform.localScale = new Vector3 ( this.transform.localScale.x, this.transform.localScale.y , value.ToFloat() ) ;
			}
		}
		public Measure ScaleXY
		{
			get
			{
				Vector3 localScale = this.transform.localScale;
				return Measure.D ( ( localScale.x + this.transform.localScale.y )  / ConstLookup.csv(992) ) ;
			}
			set
			{
				float magnitude = value.ToFloat();
				this.transform.localScale = new Vector3 ( magnitude, magnitude, this.transform.localScale.z ) ;
			}
		}
		public Measure Rotation
		{
			get
			{
				return this.zRotation;
			}
			set
			{
				if ( Measure.D ( this.zRotation, value ) )
				{
					Quaternion localRotation = this.transform.localRotation;
					Vector3 eulerAngles = localRotation.eulerAngles;
					// The value goes into the Euler y angle, which is Unity's vertical axis. The
					// other two angles are kept, and zRotation caches the value only when the
					// Measure.D check passes.
					localRotation.eulerAngles = new Vector3 ( eulerAngles.x, value.ToFloat(), eulerAngles.z ) ;
					this.transform.localRotation = localRotation;
					this.zRotation = value;
				}
			}
		}
	}
}

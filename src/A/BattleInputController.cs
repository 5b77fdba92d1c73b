/*
 * Turns touch input on the battle screen into selection, gesture data, camera motion and
 * marketplace drags, and updates battle statistics, achievements and sounds when items are used or
 * bought. The constructor reads texts and side from the battle's shared state, so the Battle
 * passed in must already have its Game. UpdateTouches fills the shared touches list that ReadPinch
 * reads, so it has to run first in a frame. Camera inertia and market auto-scroll work the same
 * way: elapsed time is added to a timer and used up in fixed steps, each step dividing the
 * velocity by a term that includes its own magnitude, and the velocity left over is then applied
 * scaled by the frame time. Counters bumped in OnWarriorBought are later read by OnSpellCast's
 * achievement check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace A
{
	public sealed partial class BattleInputController
	{
		/// <summary>
		/// Holds one two-finger reading: both screen positions, a world-space midpoint, distance
		/// and heading, and the on-screen distance between the fingers; ReadPinch builds one per
		/// call and may take the previous one as a reference.
		/// </summary>
		protected sealed class PinchState
		{
			protected List<BQ> touches = new List<BQ>(XQ.C(27456));

			protected CQ midpoint = CQ.zero;

			protected ZP distance = ZP.D(XQ.csv(27460));

			protected ZP angle = ZP.D(XQ.csv(27464));

			protected ZP screenDistance = ZP.D(XQ.csv(27468));

			public List<BQ> Touches
			{
				get { return touches; }
				set { touches = value; }
			}

			public CQ Midpoint
			{
				get { return midpoint; }
				set { midpoint = value; }
			}

			public ZP Distance
			{
				get { return distance; }
				set { distance = value; }
			}

			public ZP Angle
			{
				get { return angle; }
				set { angle = value; }
			}

			public ZP ScreenDistance
			{
				get { return screenDistance; }
				set { screenDistance = value; }
			}

			/// <summary>
			/// Two placeholder entries give the list slots, so ReadPinch can assign by index;
			/// indexed assignment on an empty List throws ArgumentOutOfRangeException.
			/// </summary>
			public PinchState()
			{
				touches.Add(BQ.zero);
				touches.Add(BQ.zero);
			}
		}

		/// <summary>
		/// The state field holds one of these values; IsInteracting, UpdateCameraInertia and
		/// EndItemDrag compare or assign its integer value.
		/// </summary>
		public enum InputState
		{
			Idle = 0,
			Touching = 1,
			Selecting = 2,
			CameraPan = 3,
			CameraRotate = 4,
			CameraZoom = 5,
			MarketScroll = 6,
			ItemDrag = 7,
			ItemDrop = 8,
			Blocked = 9
		}

		protected bool enabled;

		protected bool autoScrollEnabled;

		protected bool dragLocked;

		protected Battle battle;

		protected OL battleUi;

		protected DC view;

		protected ESide side;

		protected UG overlay;

		protected EI market;

		protected Tutorial tutorial;

		protected WM texts;

		/// <summary>
		/// PickSelectable copies this into previousSelected before searching, so previousSelected
		/// keeps the last pick even when the new search finds nothing.
		/// </summary>
		protected W selected;

		protected W previousSelected;

		/// <summary>
		/// Only EndItemDrag assigns this here; the public State property is read-only.
		/// </summary>
		protected InputState state;

		protected BQ touchStartPos;

		protected BQ touchLastPos;

		protected BQ touchPos;

		protected BQ dragStartPos;

		protected BQ dragPos;

		protected ZP touchTime;

		protected BQ tapPos;

		protected ZP tapTime;

		protected BQ itemDragPos;

		protected int touchCount;

		protected float marketScrollSpeed;

		protected bool touchMoved;

		protected bool touchHandled;

		protected EGameState gameState;

		/// <summary>
		/// Leftover time between frames, used up in fixed steps by UpdateAutoScroll.
		/// </summary>
		protected ZP autoScrollTimer;

		protected QM highlight;

		/// <summary>
		/// When true, UpdateTouches skips blending and reseeds smoothedTouches from raw positions;
		/// UpdateTouches never clears it.
		/// </summary>
		protected bool resetSmoothing;

		/// <summary>
		/// Last frame's per-finger positions, blended with the new ones by UpdateTouches when the
		/// finger count is unchanged.
		/// </summary>
		protected List<BQ> smoothedTouches;

		/// <summary>
		/// Current frame's touch positions with y flipped, rebuilt from scratch on each
		/// UpdateTouches call.
		/// </summary>
		protected List<BQ> touches;

		protected TJ draggedItem;

		protected V draggedLevelObj;

		protected Vector3 cameraVelocity;

		/// <summary>
		/// Point that rotation and zoom in UpdateCameraInertia turn around; it moves by the same
		/// amount as the camera, so the camera keeps its offset from it.
		/// </summary>
		protected Vector3 cameraPivot;

		protected float rotationVelocity;

		/// <summary>
		/// Carries leftover time between frames so damping steps run at a fixed rate whatever the
		/// frame rate.
		/// </summary>
		protected ZP inertiaTimer;

		protected float zoomVelocity;

		protected QI marketHints;

		protected bool suspended;

		protected CJ tracker;

		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}

		public bool AutoScrollEnabled
		{
			get { return autoScrollEnabled; }
			set { autoScrollEnabled = value; }
		}

		public bool DragLocked
		{
			get { return dragLocked; }
			set { dragLocked = value; }
		}

		public Battle CurrentBattle
		{
			get { return battle; }
			set { battle = value; }
		}

		public OL BattleUi
		{
			get { return battleUi; }
			set { battleUi = value; }
		}

		public DC View
		{
			get { return view; }
			set { view = value; }
		}

		public EI Market
		{
			get { return market; }
			set { market = value; }
		}

		public W Selected
		{
			get { return selected; }
			set { selected = value; }
		}

		public W PreviousSelected
		{
			get { return previousSelected; }
			set { previousSelected = value; }
		}

		public InputState State
		{
			get { return state; }
		}

		public float MarketScrollSpeed
		{
			get { return marketScrollSpeed; }
			set { marketScrollSpeed = value; }
		}

		public QM Highlight
		{
			get { return highlight; }
			set { highlight = value; }
		}

		public bool Suspended
		{
			get { return suspended; }
			set { suspended = value; }
		}

		public CJ Tracker
		{
			get { return tracker; }
			set { tracker = value; }
		}

		/// <summary>
		/// Fields get their starting values first; battle is then dereferenced for
		/// Game.SharedState, so a null Battle throws NullReferenceException. The market is handed
		/// to both this controller and the QI hint helper.
		/// </summary>
		public BattleInputController(Battle a, DC b, UG g, OL r, EI t)
		{
			enabled = XQ.C(27408) != 0;
			autoScrollEnabled = XQ.C(27412) != 0;
			touchStartPos = BQ.zero;
			touchLastPos = BQ.zero;
			touchPos = BQ.zero;
			dragStartPos = BQ.zero;
			dragPos = BQ.zero;
			touchTime = ZP.D(XQ.csv(27416));
			tapPos = BQ.zero;
			tapTime = ZP.D(XQ.csv(27420));
			itemDragPos = BQ.zero;
			touchHandled = XQ.C(27424) != 0;
			gameState = (EGameState)XQ.C(27428);
			autoScrollTimer = ZP.D(XQ.csv(27432));
			highlight = new QM();
			resetSmoothing = XQ.C(27436) != 0;
			smoothedTouches = new List<BQ>(XQ.C(27440));
			touches = new List<BQ>(XQ.C(27444));
			cameraVelocity = Vector3.zero;
			cameraPivot = Vector3.zero;
			inertiaTimer = ZP.D(XQ.csv(27448));
			suspended = XQ.C(27452) != 0;
			battle = a;
			texts = battle.Game.SharedState.Texts;
			side = battle.Game.SharedState.Side;
			view = b;
			overlay = g;
			battleUi = r;
			market = t;
			marketHints = new QI(a, t);
			tracker = new CJ();
		}

		/// <summary>
		/// Finds the selectable object nearest the world point under screen point a. Selection is
		/// cleared before any early return, so a missing camera or a missed raycast leaves selected
		/// null.
		/// </summary>
		public void PickSelectable(BQ a)
		{
			previousSelected = selected;
			selected = null;
			ZP bestDistance = ZP.MaxValue;
			PB activeCamera = view.ActiveCamera;
			if (activeCamera == null)
			{
				return;
			}
			Vector3? hit = activeCamera.cte(a);
			CQ? worldPos = (!hit.HasValue) ? null : ((CQ?)CQ.C(hit.Value));
			if ((worldPos.HasValue ? 1 : 0) == XQ.C(25976))
			{
				return;
			}
			// The hit point is passed through CQ.D and back through CQ.C before use; the ray from
			// the camera to this point and its length feed each candidate's bounding-shape test.
			CQ target = CQ.C(CQ.D(worldPos.Value));
			CQ ray = CQ.T(target, activeCamera.Position);
			ZP rayLength = ray.G();
			// Written as an explicit enumerator with Dispose in finally, which is what a foreach
			// over a LinkedList does.
			System.Collections.Generic.LinkedList<W>.Enumerator enumerator = view.AllSelectables.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					W candidate = enumerator.Current;
					if (!candidate.BoundingShape.C(activeCamera.Position, target, rayLength))
					{
						continue;
					}
					ZP distance = CQ.T(candidate.Position, target).G();
					// bestDistance starts at ZP.MaxValue and takes each winner's distance, so
					// every later candidate is compared against the current winner.
					if (ZP.G(distance, bestDistance))
					{
						selected = candidate;
						bestDistance = distance;
					}
				}
			}
			finally
			{
				((global::System.IDisposable)enumerator).Dispose();
			}
		}

		/// <summary>
		/// Depends only on state; two InputState values share one fixed answer and the rest depend
		/// on equality with a third value.
		/// </summary>
		public bool IsInteracting()
		{
			return ((int)state == XQ.C(25980) || (int)state == XQ.C(25984)) ? (XQ.C(25992) != 0) : ((int)state == XQ.C(25988));
		}

		/// <summary>
		/// Touches in two phases read from XQ are left out before smoothing.
		/// </summary>
		protected void UpdateTouches()
		{
			touches.Clear();
			Touch[] currentTouches = Input.touches;
			for (int i = XQ.C(25996); i < currentTouches.Length; i += XQ.C(26012))
			{
				Touch touch = currentTouches[i];
				if ((int)touch.phase != XQ.C(26000) && (int)touch.phase != XQ.C(26004))
				{
					// Unity reports touch positions from the bottom-left, so y is flipped: with
					// ScreenHeight 800, a touch at y 100 becomes 800 minus the offset minus 100.
					touches.Add(BQ.D(new Vector2(touch.position.x, Stage.ScreenHeight - (float)XQ.C(26008) - touch.position.y)));
				}
			}
			// Blending only runs when the finger count matches last frame and smoothing is not
			// being reset. Each result is written back, so smoothing builds up across frames.
			if (smoothedTouches.Count > XQ.C(26016) && smoothedTouches.Count == touches.Count && !resetSmoothing)
			{
				for (int j = XQ.C(26020); j < smoothedTouches.Count; j += XQ.C(26028))
				{
					touches[j] = BQ.Lerp(smoothedTouches[j], touches[j], ZP.D(XQ.csv(26024)));
					smoothedTouches[j] = touches[j];
				}
				return;
			}
			// A change in finger count, or a reset, restarts smoothing from the raw positions of
			// this frame.
			smoothedTouches.Clear();
			List<BQ>.Enumerator enumerator = touches.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					Vector2 current = BQ.C(enumerator.Current);
					smoothedTouches.Add(BQ.D(current));
				}
			}
			finally
			{
				((global::System.IDisposable)enumerator).Dispose();
			}
		}

		/// <summary>
		/// Returns a fresh PinchState whose fields keep their defaults unless the touch count
		/// matches and the raycasts hit. With no previous reading b, distance, heading and screen
		/// distance come straight from the two touches. With b, both touches are first shifted by
		/// an offset worked out from the current and previous touch pairs, and then cast again.
		/// </summary>
		protected PinchState ReadPinch(PB a, PinchState b)
		{
			PinchState pinch = new PinchState();
			if (touches.Count == XQ.C(26032))
			{
				pinch.Touches[XQ.C(26036)] = touches[XQ.C(26040)];
				pinch.Touches[XQ.C(26044)] = touches[XQ.C(26048)];
				Vector3? hit1 = a.cte(touches[XQ.C(26052)]);
				CQ? world1 = (!hit1.HasValue) ? null : ((CQ?)CQ.C(hit1.Value));
				Vector3? hit2 = a.cte(touches[XQ.C(26056)]);
				CQ? world2 = (!hit2.HasValue) ? null : ((CQ?)CQ.C(hit2.Value));
				if (world1.HasValue && world2.HasValue)
				{
					// The midpoint is set from the unshifted hits whenever both exist, whether or
					// not b is given.
					pinch.Midpoint = CQ.K(CQ.U(world1.Value, world2.Value), ZP.D(XQ.C(26060)));
					if (b == null)
					{
						CQ span = CQ.T(world1.Value, world2.Value);
						pinch.Distance = span.G();
						pinch.Angle = ZP.C(ZP.D(Global.Math.CalcHeading(BQ.D(span))), EQ.Rad2Deg);
						pinch.ScreenDistance = BQ.K(touches[XQ.C(26064)], touches[XQ.C(26068)]).G();
					}
				}
				if (b != null)
				{
					// The same offset is applied to both touches, so the screen distance stays
					// unchanged while the world points move.
					BQ offset = BQ.K(BQ.K(BQ.L(touches[XQ.C(26072)], touches[XQ.C(26076)]), ZP.D(XQ.C(26080))), BQ.K(BQ.L(b.Touches[XQ.C(26084)], b.Touches[XQ.C(26088)]), ZP.D(XQ.C(26092))));
					Vector3? hit3 = a.cte(BQ.K(touches[XQ.C(26096)], offset));
					world1 = (!hit3.HasValue) ? null : ((CQ?)CQ.C(hit3.Value));
					Vector3? hit4 = a.cte(BQ.K(touches[XQ.C(26100)], offset));
					world2 = (!hit4.HasValue) ? null : ((CQ?)CQ.C(hit4.Value));
					if (world1.HasValue && world2.HasValue)
					{
						CQ span = CQ.T(world1.Value, world2.Value);
						pinch.Distance = span.G();
						// In this branch the heading is scaled by a value read from XQ rather than
						// by EQ.Rad2Deg.
						pinch.Angle = ZP.C(ZP.D(Global.Math.CalcHeading(BQ.D(span))), ZP.D(XQ.csv(26104)));
						pinch.ScreenDistance = BQ.K(touches[XQ.C(26108)], touches[XQ.C(26112)]).G();
					}
				}
			}
			return pinch;
		}

		/// <summary>
		/// Returns without changes when there is no camera or state is one of three values; the
		/// timer does not gather time then, so no damping is owed afterwards.
		/// </summary>
		protected void UpdateCameraInertia(ZP a)
		{
			PB activeCamera = view.ActiveCamera;
			if (activeCamera == null || (int)state == XQ.C(26116) || (int)state == XQ.C(26120) || (int)state == XQ.C(26124))
			{
				return;
			}
			ZP step = ZP.D(ZP.D(XQ.csv(26128)), Global.Consts.Battle.Camera.InertialMovementUpdateFrequency);
			inertiaTimer = ZP.E(inertiaTimer, a);
			// Damping runs once per whole step that fits in the timer. For illustration, if the
			// three constants were 1, 1 and 10, a velocity of 10 would become 10/(1+1)=5 while 2
			// would become 2/1.2≈1.67, so faster motion loses a larger share.
			while (ZP.F(inertiaTimer, step))
			{
				cameraVelocity *= XQ.csv(26132) / (XQ.csv(26136) + cameraVelocity.magnitude / XQ.csv(26140));
				rotationVelocity *= XQ.csv(26144) / (XQ.csv(26148) + Mathf.Abs(rotationVelocity) / XQ.csv(26152));
				zoomVelocity *= XQ.csv(26156) / (XQ.csv(26160) + Mathf.Abs(zoomVelocity) / XQ.csv(26164));
				inertiaTimer = ZP.F(inertiaTimer, step);
			}
			activeCamera.P(CQ.C(cameraVelocity * a.ToFloat()));
			// The pivot moves with the camera before rotation and zoom use it, so both act around
			// this frame's shifted pivot.
			cameraPivot += cameraVelocity * a.ToFloat();
			activeCamera.O(ZP.C(ZP.D(0f - rotationVelocity), a), CQ.C(cameraPivot));
			// Zoom is derived from the camera-to-pivot distance before and after applying
			// zoomVelocity scaled by a, and passed to N along with the pivot.
			ZP distance = CQ.T(activeCamera.Position, CQ.C(cameraPivot)).G();
			ZP newDistance = ZP.E(distance, ZP.C(ZP.D(zoomVelocity), a));
			ZP zoom = ZP.D(newDistance, distance);
			activeCamera.N(zoom, CQ.C(cameraPivot));
		}

		protected void DragMarketItem(BQ a)
		{
			// When locked, x is pinned to the market's target x and y goes through EQ.Clamp
			// between the target y and the selected slot's y, limiting the drag to one vertical
			// line.
			if (dragLocked)
			{
				BQ targetDragPos = market.TargetDragPos;
				int posX = ZP.C(targetDragPos.x);
				int posY = ZP.C(EQ.Clamp(ZP.D(ZP.C(a.y)), market.TargetDragPos.y, ZP.D(ZP.C(market.GetSelectedSlotPos().y))));
                market.DragTo(posX, posY);
			}
			else
			{
                market.DragTo(ZP.C(a.x), ZP.C(a.y));
			}
		}

		/// <summary>
		/// Reports whether any eligible warrior lies within the spell's area of b. Spells outside
		/// the switch's eight cases keep the starting result.
		/// </summary>
		protected bool HasSpellTarget(TJ a, CQ b)
		{
			bool result = XQ.C(27028) != 0;
			ESpell spell = Marketplace.GetSpellType(a.Item);
			ESide targetSide = FJ.GetSpellSide(spell);
			ZP radius = battle.ItemManager.GetSpellArea(spell);
			switch ((int)spell - XQ.C(27032))
			{
			case 0:
			case 1:
			case 2:
			case 4:
			case 5:
			case 6:
			{
				// Only living warriors of the spell's side count; the squared offset is compared
				// with reachSquared, so no square root is taken, and the loop ends at the first
				// match.
				System.Collections.Generic.LinkedList<BC> warriors = battle.Game.World.Warriors.C(targetSide);
				System.Collections.Generic.LinkedList<BC>.Enumerator enumerator = warriors.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						BC warrior = enumerator.Current;
						ZP reach = ZP.E(radius, warrior.Radius);
						ZP reachSquared = ZP.C(reach, reach);
						if (!warrior.IsAlive || warrior.IsDead)
						{
							continue;
						}
						CQ delta = CQ.T(warrior.Position, b);
						if (ZP.E(delta.SqrMagnitude(), reachSquared))
						{
							result = XQ.C(27036) != 0;
							break;
						}
					}
				}
				finally
				{
					((global::System.IDisposable)enumerator).Dispose();
				}
				break;
			}
			case 3:
			{
				System.Collections.Generic.LinkedList<BC> warriors = battle.Game.World.Warriors.C(targetSide);
				System.Collections.Generic.LinkedList<BC>.Enumerator enumerator = warriors.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						BC warrior = enumerator.Current;
						ZP reach = ZP.E(radius, warrior.Radius);
						ZP reachSquared = ZP.C(reach, reach);
						if (!warrior.IsAlive || warrior.IsDead)
						{
							continue;
						}
						CQ delta = CQ.T(warrior.Position, b);
						if (ZP.E(delta.SqrMagnitude(), reachSquared))
						{
							result = XQ.C(27040) != 0;
							break;
						}
					}
				}
				finally
				{
					((global::System.IDisposable)enumerator).Dispose();
				}
				break;
			}
			case 7:
			{
				// This case checks every warrior regardless of side and filters by
				// Soul.CanStartDying instead of the alive and dead flags.
				System.Collections.Generic.LinkedList<BC> warriorsOrder = battle.Game.World.Warriors.AllWarriors;
				System.Collections.Generic.LinkedList<BC>.Enumerator enumerator = warriorsOrder.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						BC warrior = enumerator.Current;
						ZP reach = ZP.E(radius, warrior.Radius);
						ZP reachSquared = ZP.C(reach, reach);
						if (warrior.Soul.CanStartDying())
						{
							CQ delta = CQ.T(warrior.Position, b);
							if (ZP.E(delta.SqrMagnitude(), reachSquared))
							{
								result = XQ.C(27044) != 0;
								break;
							}
						}
					}
				}
				finally
				{
					((global::System.IDisposable)enumerator).Dispose();
				}
				break;
			}
			}
			return result;
		}

		/// <summary>
		/// Counts the cast, adds to the per-item use tally indexed by the item's integer value, and
		/// plays the purchase sound before the spell-specific counters.
		/// </summary>
		protected void OnSpellCast(ESpell a)
		{
			EMarketplaceItem item = Marketplace.GetMarketplaceItem(a);
			battle.BattleStatistics.OB += XQ.C(27048);
			battle.Game.SharedState.LastBattleMarketItemUses[(int)item] += XQ.C(27052);
			battle.Game.SoundPlayer.PlayOneShot(battle.m_sndBoughtEnchantment);
			ESpell spell = a;
			if ((int)spell == XQ.C(27056))
			{
				battle.BattleStatistics.UB += XQ.C(27064);
				if (battle.BattleStatistics.UB >= XQ.C(27068))
				{
					// V, W and Z are the Mercenary, Knight and Paladin counters bumped in
					// OnWarriorBought, so this achievement depends on how many of each were bought
					// this battle.
					bool mercenaries = battle.BattleStatistics.V == XQ.C(27072);
					bool knights = battle.BattleStatistics.W == XQ.C(27076);
					bool paladins = battle.BattleStatistics.Z == XQ.C(27080);
					if (mercenaries && knights && paladins)
					{
						Achievement achievement = battle.Game.SharedState.Achievements.C((EOrderAchievementType)XQ.C(27084));
						achievement.Progress = achievement.Progress + XQ.C(27088);
					}
				}
			}
			else if ((int)spell == XQ.C(27060))
			{
				battle.BattleStatistics.VB += XQ.C(27092);
				if (battle.BattleStatistics.VB >= XQ.C(27096))
				{
					Achievement achievement = battle.Game.SharedState.Achievements.C((EChaosAchievementType)XQ.C(27100));
					achievement.Progress = achievement.Progress + XQ.C(27104);
				}
			}
		}

		/// <summary>
		/// Only level objects of the enchantment's side for which Soul.E(a) holds are tested.
		/// Unlike HasSpellTarget, this compares the plain distance from G() rather than a squared
		/// one, and stops at the first match.
		/// </summary>
		protected bool HasEnchantmentTarget(EEnchantment a, CQ b)
		{
			bool result = XQ.C(27108) != 0;
			ESide targetSide = FJ.GetEnchantmentSide(a);
			ZP radius = battle.ItemManager.GetEnchantmentArea(a);
			System.Collections.Generic.LinkedList<V>.Enumerator enumerator = battle.Game.World.LevelObjs.C(targetSide).GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					V current = enumerator.Current;
					KL soul = current.Soul;
					if (soul.E(a))
					{
						CQ delta = CQ.T(current.Position, b);
						if (ZP.E(delta.G(), ZP.E(radius, current.Radius)))
						{
							result = XQ.C(27112) != 0;
							break;
						}
					}
				}
			}
			finally
			{
				((global::System.IDisposable)enumerator).Dispose();
			}
			return result;
		}

		protected void OnEnchantmentUsed(EEnchantment a)
		{
			EMarketplaceItem item = Marketplace.GetMarketplaceItem(a);
			battle.Game.SharedState.LastBattleMarketItemUses[(int)item] += XQ.C(27116);
			battle.BattleStatistics.PB += XQ.C(27120);
			// The sound index comes from the chaos powerup mapping when side equals the XQ value,
			// otherwise from the order mapping, and is used directly as an index into
			// m_sndEnchantments.
			int soundIndex = (int)side != XQ.C(27124) ? (int)Marketplace.GetOrderPowerup(item) : (int)Marketplace.GetChaosPowerup(item);
			battle.Game.SoundPlayer.PlayOneShot(battle.m_sndEnchantments[soundIndex]);
			// This achievement only advances in battles without an intro.
			if (!battle.HasBattleIntro)
			{
				Achievement achievement = battle.Game.SharedState.Achievements.C((EOrderAchievementType)XQ.C(27128));
				achievement.Progress = achievement.Progress + XQ.C(27132);
			}
			EEnchantment enchantment = a;
			if ((int)enchantment == XQ.C(27136))
			{
				battle.BattleStatistics.WB += XQ.C(27144);
				if (battle.BattleStatistics.WB >= XQ.C(27148))
				{
					Achievement achievement = battle.Game.SharedState.Achievements.C((EChaosAchievementType)XQ.C(27152));
					achievement.Progress = achievement.Progress + XQ.C(27156);
				}
			}
			else if ((int)enchantment == XQ.C(27140))
			{
				battle.BattleStatistics.ZB += XQ.C(27160);
				if (battle.BattleStatistics.ZB >= XQ.C(27164))
				{
					Achievement achievement = battle.Game.SharedState.Achievements.C((EChaosAchievementType)XQ.C(27168));
					achievement.Progress = achievement.Progress + XQ.C(27172);
				}
			}
		}

		protected void OnWarriorBought(EWarrior a)
		{
			ESide warriorSide = FJ.GetWarriorSide(a);
			EMarketplaceItem item = Marketplace.GetMarketplaceItem(a);
			// The use tally only grows for warriors of the player's own side.
			if (warriorSide == battle.Game.SharedState.Side)
			{
				battle.Game.SharedState.LastBattleMarketItemUses[(int)item] += XQ.C(27176);
			}
			// Two warrior types are left out of DB, the three achievements and the cage check.
			if ((int)a != XQ.C(27180) && (int)a != XQ.C(27184))
			{
				battle.BattleStatistics.DB += XQ.C(27188);
				if (!battle.G())
				{
					Achievement achievement1 = battle.Game.SharedState.Achievements.C((EOrderAchievementType)XQ.C(27192));
					achievement1.Progress = achievement1.Progress + XQ.C(27196);
					Achievement achievement2 = battle.Game.SharedState.Achievements.C((EOrderAchievementType)XQ.C(27200));
					achievement2.Progress = achievement2.Progress + XQ.C(27204);
					Achievement achievement3 = battle.Game.SharedState.Achievements.C((EChaosAchievementType)XQ.C(27208));
					achievement3.Progress = achievement3.Progress + XQ.C(27212);
				}
				V levelObj = battle.Game.World.LevelObjs.FirstOfType((ELevelObj)XQ.C(27216));
				if (levelObj != null)
				{
					// Sums the warriors in both cages of the first level object of the chosen
					// type; nothing is checked when no such object exists.
					int count = levelObj.Soul.SlavesCage.Warriors.Count + levelObj.Soul.CorpsesCage.Warriors.Count;
					if (count >= XQ.C(27220))
					{
						Achievement achievement = battle.Game.SharedState.Achievements.C((EOrderAchievementType)XQ.C(27224));
						achievement.Progress = achievement.Progress + XQ.C(27228);
					}
				}
			}
			EWarrior warrior = a;
			switch (warrior)
			{
			// These six counters are per type; V, W and Z are read back by OnSpellCast.
			case EWarrior.Mercenary:
				battle.BattleStatistics.V += XQ.C(27232);
				break;
			case EWarrior.Knight:
				battle.BattleStatistics.W += XQ.C(27236);
				break;
			case EWarrior.Paladin:
				battle.BattleStatistics.Z += XQ.C(27240);
				break;
			case EWarrior.Goblin:
				battle.BattleStatistics.AB += XQ.C(27244);
				break;
			case EWarrior.Orc:
				battle.BattleStatistics.BB += XQ.C(27248);
				break;
			case EWarrior.Mutant:
				battle.BattleStatistics.CB += XQ.C(27252);
				break;
			}
			battle.Game.SoundPlayer.PlayOneShot(battle.m_sndBoughtWarrior);
		}

		/// <summary>
		/// b chooses between applying the drop and snapping back. The cleanup after the branch runs
		/// in both cases: the item's transparency is restored, the drag ends, state and selection
		/// are reset, the highlight returns to QM.MIN and the hints refresh.
		/// </summary>
		protected void EndItemDrag(TJ a, bool b)
		{
			if (b)
			{
				BQ dropPos = a.Position;
				battle.BattleStatistics.SB += XQ.C(27256);
				// Except for two item types, a drop with a selected object lands at that object's
				// screen projection with z overwritten; if the projection is null the item's own
				// position is kept.
				if ((int)a.ItemType != XQ.C(27260) && (int)a.ItemType != XQ.C(27264) && selected != null)
				{
					CQ selectedPos = selected.Position;
					selectedPos.z = ZP.D(XQ.C(27268));
					CQ? screenPos = view.ActiveCamera.N(selectedPos);
					if (screenPos.HasValue)
					{
						CQ value = screenPos.Value;
						dropPos = new BQ(value.x, value.y);
					}
				}
				battle.G(a.Resource, ZP.D(a.FinalPrice.GetSaferInt()));
				a.D(dropPos);
			}
			else
			{
				battle.Game.SoundPlayer.PlayOneShot(battle.m_sndItemSnap);
			}
			// SelectedItem is read before EndDrag is called.
			if (market.SelectedItem != null)
			{
                market.SelectedItem.IsSemiTransparent = XQ.C(27272) != 0;
			}
			market.EndDrag();
			state = (InputState)XQ.C(27276);
			selected = null;
			highlight.C = QM.MIN;
			marketHints.I();
		}

		/// <summary>
		/// Looks up the prefab for type b, then asks the battle whether that prefab can be placed
		/// for a.
		/// </summary>
		private bool CanBuild(V a, ELevelObj b)
		{
			GameObject prefab = battle.G(b);
			bool canBuild = battle.G(prefab, a);
			return canBuild;
		}

		/// <summary>
		/// Returns the early value as soon as any object on the scanned side has type 0 or a level
		/// below LevelCap; only when all of them pass, or the list is empty, does it reach the
		/// final value.
		/// </summary>
		protected bool AllBuildingsMaxed()
		{
			System.Collections.Generic.LinkedList<V> levelObjs = battle.Game.World.LevelObjs.C((ESide)XQ.C(27280));
			System.Collections.Generic.LinkedList<V>.Enumerator enumerator = levelObjs.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					V current = enumerator.Current;
					if (current.LevelObjType == 0 || current.Soul.Level < Global.Consts.Battle.LevelObjs.LevelUp.LevelCap)
					{
						return XQ.C(27284) != 0;
					}
				}
			}
			finally
			{
				((global::System.IDisposable)enumerator).Dispose();
			}
			return XQ.C(27288) != 0;
		}

		protected void OnBuildingBought(ELevelObj a, V b)
		{
			selected = b;
			// flag is true when the existing object already has the bought type; most counters
			// below only grow when it is false.
			bool flag = b.LevelObjType == a;
			if (!flag)
			{
				battle.BattleStatistics.NB += XQ.C(27292);
				if (!battle.G())
				{
					Achievement achievement1 = battle.Game.SharedState.Achievements.C((EOrderAchievementType)XQ.C(27296));
					achievement1.Progress = achievement1.Progress + XQ.C(27300);
					Achievement achievement2 = battle.Game.SharedState.Achievements.C((EOrderAchievementType)XQ.C(27304));
					achievement2.Progress = achievement2.Progress + XQ.C(27308);
					Achievement achievement3 = battle.Game.SharedState.Achievements.C((EChaosAchievementType)XQ.C(27312));
					achievement3.Progress = achievement3.Progress + XQ.C(27316);
				}
			}
			else
			{
				if (!battle.HasBattleIntro)
				{
					Achievement achievement = battle.Game.SharedState.Achievements.C((EOrderAchievementType)XQ.C(27320));
					achievement.Progress = achievement.Progress + XQ.C(27324);
				}
				// The achievement is checked first, so AllBuildingsMaxed only scans buildings in
				// multiplayer while it is still incomplete.
				if (battle.Multiplayer && !battle.Game.SharedState.Achievements.C((EOrderAchievementType)XQ.C(27328)).IsCompleted() && AllBuildingsMaxed())
				{
					Achievement achievement = battle.Game.SharedState.Achievements.C((EOrderAchievementType)XQ.C(27332));
					achievement.Progress = achievement.Progress + XQ.C(27336);
				}
			}
			// Cases 0 and 5 count on every purchase; the other cases count only when the type
			// differs, and case 4 also advances an achievement once its counter reaches a
			// threshold.
			switch ((int)a - XQ.C(27340))
			{
			case 0:
				battle.BattleStatistics.EB += XQ.C(27344);
				break;
			case 5:
				battle.BattleStatistics.FB += XQ.C(27348);
				break;
			case 1:
				if (!flag)
				{
					battle.BattleStatistics.GB += XQ.C(27352);
				}
				break;
			case 2:
				if (!flag)
				{
					battle.BattleStatistics.HB += XQ.C(27356);
				}
				break;
			case 3:
				if (!flag)
				{
					battle.BattleStatistics.IB += XQ.C(27360);
				}
				break;
			case 4:
				if (!flag)
				{
					battle.BattleStatistics.JB += XQ.C(27364);
					if (battle.BattleStatistics.JB >= XQ.C(27368))
					{
						Achievement achievement = battle.Game.SharedState.Achievements.C((EOrderAchievementType)XQ.C(27372));
						achievement.Progress = achievement.Progress + XQ.C(27376);
					}
				}
				break;
			case 6:
				if (!flag)
				{
					battle.BattleStatistics.KB += XQ.C(27380);
				}
				break;
			case 7:
				if (!flag)
				{
					battle.BattleStatistics.LB += XQ.C(27384);
				}
				break;
			case 8:
				if (!flag)
				{
					battle.BattleStatistics.MB += XQ.C(27388);
				}
				break;
			}
			battle.Game.SoundPlayer.PlayOneShot(battle.m_sndBoughtBuilding);
		}

		/// <summary>
		/// Same fixed-step damping as UpdateCameraInertia, applied to marketScrollSpeed. While
		/// disabled the timer does not gather time, so turning it back on does not trigger a burst
		/// of steps.
		/// </summary>
		public void UpdateAutoScroll(ZP a)
		{
			if (autoScrollEnabled)
			{
				ZP step = ZP.D(ZP.D(XQ.csv(27392)), Global.Consts.Battle.Marketplace.AutoScrollUpdateFrequency);
				autoScrollTimer = ZP.E(autoScrollTimer, a);
				while (ZP.F(autoScrollTimer, step))
				{
					float speed = marketScrollSpeed * XQ.csv(27396) / (XQ.csv(27400) + Mathf.Abs(marketScrollSpeed) / XQ.csv(27404));
					marketScrollSpeed = speed;
					autoScrollTimer = ZP.F(autoScrollTimer, step);
				}
                market.Scroll(marketScrollSpeed * a.ToFloat());
			}
		}
	}
}

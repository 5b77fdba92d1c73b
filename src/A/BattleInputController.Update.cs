using UnityEngine;

namespace A
{
	/// <summary>
	/// The per-frame input step of the battle and the names the battle stage and the network
	/// session use for the controller's members.
	///
	/// A press on a market item grabs it and drags it over the map; letting go over the map uses
	/// it there (a spell or an enchantment where it lands, a warrior from the main building, a
	/// building on the level object under the finger). A press on the shelf scrolls it. A press on
	/// the map pans the camera once it moves further than the drag distance, and a press let go
	/// before that is a tap: it selects what lies under it, or marks an enemy as a target. Two
	/// fingers zoom and turn the camera about the point between them. The camera keeps some
	/// speed after a pan or a pinch.
	/// </summary>
	public sealed partial class BattleInputController
	{
		private PinchState lastPinch;

		public InputState Mode
		{
			get { return state; }
		}

		public W SelectedModel
		{
			get { return selected; }
			set { selected = value; }
		}

		/// <summary>
		/// The purchase waiting on the in-game purchase panel (the HUD sets it when the panel opens
		/// and reads it when resources were bought).
		/// </summary>
		public InGamePurchaseStates InGamePurchaseStates { get; set; }

		public float ScrollSpeed
		{
			get { return marketScrollSpeed; }
			set { marketScrollSpeed = value; }
		}

		public void RegisterBuildingPurchased(ELevelObj type, V levelObj)
		{
			OnBuildingBought(type, levelObj);
		}

		public void Update(ZP dt)
		{
			UpdateTouches();
			resetSmoothing = false;
			UpdateAutoScroll(dt);
			if (!enabled || suspended)
			{
				CancelGesture();
				UpdateCameraInertia(dt);
				return;
			}

			BQ pos = battleUi.get_C();
			bool down = battleUi.IsDown;
			Marketplace shelf = market;
			switch (state)
			{
				case InputState.Idle:
					if (down)
					{
						touchStartPos = pos;
						touchLastPos = pos;
						touchPos = pos;
						touchTime = ZP.Zero;
						touchMoved = false;
						MarketplaceItem item = shelf.ItemAt(ZP.C(pos.x), ZP.C(pos.y));
						if (item != null && item.CanBeGrabbed())
						{
							draggedItem = item;
							shelf.SelectedItem = item;
							item.IsSemiTransparent = true;
							itemDragPos = pos;
							state = InputState.ItemDrag;
						}
						else if (shelf.IsPointOnShelf(ZP.C(pos.x), ZP.C(pos.y)))
						{
							marketScrollSpeed = 0f;
							state = InputState.MarketScroll;
						}
						else
						{
							cameraVelocity = Vector3.zero;
							rotationVelocity = 0f;
							zoomVelocity = 0f;
							state = InputState.Touching;
						}
					}
					break;

				case InputState.Touching:
					touchTime = touchTime + dt;
					if (touches.Count >= 2)
					{
						lastPinch = ReadPinch(view.ActiveCamera, null);
						state = InputState.CameraZoom;
					}
					else if (!down)
					{
						OnTap(touchPos);
						state = InputState.Idle;
					}
					else if ((pos - touchStartPos).G() > Global.Consts.UI.Drag.ActivationDistance)
					{
						touchMoved = true;
						dragStartPos = touchStartPos;
						state = InputState.CameraPan;
						PanCamera(touchPos, pos, dt);
					}
					touchLastPos = touchPos;
					touchPos = pos;
					break;

				case InputState.CameraPan:
					if (touches.Count >= 2)
					{
						lastPinch = ReadPinch(view.ActiveCamera, null);
						state = InputState.CameraZoom;
					}
					else if (!down)
					{
						state = InputState.Idle;
					}
					else
					{
						PanCamera(touchPos, pos, dt);
						dragPos = pos;
					}
					touchLastPos = touchPos;
					touchPos = pos;
					break;

				case InputState.CameraZoom:
				case InputState.CameraRotate:
					if (touches.Count < 2)
					{
						lastPinch = null;
						resetSmoothing = true;
						state = down ? InputState.CameraPan : InputState.Idle;
						touchPos = pos;
					}
					else
					{
						Pinch(dt);
					}
					break;

				case InputState.MarketScroll:
					if (!down)
					{
						state = InputState.Idle;
					}
					else
					{
						float move = (pos - touchPos).x.ToFloat();
						shelf.Scroll(move);
						marketScrollSpeed = dt > ZP.Zero ? move / dt.ToFloat() : 0f;
						touchPos = pos;
					}
					break;

				case InputState.ItemDrag:
					if (down)
					{
						DragMarketItem(pos);
						itemDragPos = pos;
						highlight.Increment(dt, Global.Consts.UI.Marketplace.ItemFadeOutTime);
					}
					else
					{
						DropItem(itemDragPos);
					}
					break;

				default:
					if (!down)
					{
						state = InputState.Idle;
					}
					break;
			}
			UpdateCameraInertia(dt);
		}

		/// <summary>
		/// A tap selects the model under it. An enemy becomes a target (or stops being one) while
		/// targeting is on; otherwise the battle refreshes its selection.
		/// </summary>
		private void OnTap(BQ screenPos)
		{
			PickSelectable(screenPos);
			if (selected != null && selected.Side != side && battle.TargetingEnabled)
			{
				battle.OnTargetSelected(selected);
			}
			else if (battle.SelectingEnabled)
			{
				battle.UpdateSelection();
			}
		}

		/// <summary>
		/// Moves the camera so the ground point under the finger stays under it, and keeps the
		/// move's speed for the inertia.
		/// </summary>
		private void PanCamera(BQ from, BQ to, ZP dt)
		{
			PB camera = view.ActiveCamera;
			if (camera == null)
			{
				return;
			}
			Vector3? a = camera.cte(from);
			Vector3? b = camera.cte(to);
			if (!a.HasValue || !b.HasValue)
			{
				return;
			}
			Vector3 offset = a.Value - b.Value;
			camera.P(CQ.C(offset));
			cameraPivot = b.Value;
			cameraVelocity = dt > ZP.Zero ? offset / dt.ToFloat() : Vector3.zero;
		}

		/// <summary>
		/// Two fingers: the camera zooms by the change of their spread and turns by the change of
		/// their angle, both about the point between them.
		/// </summary>
		private void Pinch(ZP dt)
		{
			PB camera = view.ActiveCamera;
			if (camera == null)
			{
				return;
			}
			PinchState pinch = ReadPinch(camera, lastPinch);
			if (lastPinch != null && lastPinch.ScreenDistance > ZP.Zero && pinch.ScreenDistance > ZP.Zero)
			{
				ZP zoom = pinch.ScreenDistance / lastPinch.ScreenDistance;
				ZP turn = pinch.Angle - lastPinch.Angle;
				camera.N(zoom, pinch.Midpoint);
				camera.O(turn, pinch.Midpoint);
				cameraPivot = (Vector3)pinch.Midpoint;
				state = turn != ZP.Zero ? InputState.CameraRotate : InputState.CameraZoom;
				if (dt > ZP.Zero)
				{
					rotationVelocity = -(turn / dt).ToFloat();
					zoomVelocity = 0f;
				}
			}
			lastPinch = pinch;
		}

		/// <summary>
		/// Letting go of a dragged item: over the map it is used at the ground point under the
		/// finger when the player can pay for it and it has somewhere to act; the drag then ends
		/// (the item is paid for and flies to its place when used, or snaps back).
		/// </summary>
		private void DropItem(BQ screenPos)
		{
			MarketplaceItem item = draggedItem;
			draggedItem = null;
			if (item == null)
			{
				state = InputState.Idle;
				return;
			}
			bool used = false;
			Marketplace shelf = market;
			PB camera = view.ActiveCamera;
			Vector3? hit = camera == null ? null : camera.cte(screenPos);
			if (hit.HasValue && !shelf.IsPointOnShelf(ZP.C(screenPos.x), ZP.C(screenPos.y)) && item.DoesPlayerHaveEnoughResourceToBuy())
			{
				CQ ground = CQ.C(hit.Value);
				switch (item.ItemType)
				{
					case EMarketplaceItemType.Spell:
					{
						ESpell spell = Marketplace.GetSpellType(item.Item);
						if (HasSpellTarget(item, ground) && battle.CastSpellOnWarriors(ground, spell))
						{
							OnSpellCast(spell);
							used = true;
						}
						break;
					}
					case EMarketplaceItemType.Enchantment:
					{
						EEnchantment enchantment = Marketplace.GetEnchantmentType(item.Item);
						if (HasEnchantmentTarget(enchantment, ground) && battle.ApplyEnchantmentAt(ground, enchantment))
						{
							OnEnchantmentUsed(enchantment);
							used = true;
						}
						break;
					}
					case EMarketplaceItemType.Warrior:
					{
						EWarrior warrior = Marketplace.GetWarriorType(item.Item);
						if (battle.CanSpawnWarrior(warrior))
						{
							OnWarriorBought(warrior);
							used = true;
						}
						break;
					}
					case EMarketplaceItemType.Building:
					{
						ELevelObj type = Marketplace.GetLevelObjType(item.Item);
						PickSelectable(screenPos);
						V levelObj = selected as V;
						if (levelObj != null && CanBuild(levelObj, type))
						{
							OnBuildingBought(type, levelObj);
							used = true;
						}
						break;
					}
				}
			}
			EndItemDrag(item, used);
		}

		/// <summary>Drops whatever gesture is going on, leaving a dragged item on the shelf.</summary>
		private void CancelGesture()
		{
			if (draggedItem != null)
			{
				MarketplaceItem item = draggedItem;
				draggedItem = null;
				EndItemDrag(item, false);
			}
			lastPinch = null;
			resetSmoothing = true;
			state = InputState.Idle;
		}
	}
}

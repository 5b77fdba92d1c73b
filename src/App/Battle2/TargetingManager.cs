/*
 * Tracks which units are marked as targets and steers attacking warriors toward them. There are
 * two separate records. On-screen markers live in one linked list, and "effective" targets live in
 * per-side target lists. Each unit stores its own list node, so it can be removed directly.
 * Selection changes go through UpdateTargetingFor, which either dispatches attackers by weighted
 * random rolls or re-routes warriors that were heading to a released target. UpdateMarkers
 * animates every marker each frame. SetBattle must run before any method that reads the battle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace App.Battle2
{
    public sealed partial class TargetingManager
    {
        private Battle battle;
        /// <summary>
        /// Holds one entry per visually marked unit. The same node is kept on the unit in
        /// VisualTargetingNode, so removal needs no search.
        /// </summary>
        private readonly LinkedList<TargetMarker> markers = new LinkedList<TargetMarker>();
        /// <summary>
        /// Effective targets for ESide.Order. Each unit holds its node in EffectiveTargetingNode,
        /// which stops it from being added twice.
        /// </summary>
        private readonly LinkedList<Unit> warriorTargets = new LinkedList<Unit>();
        private readonly LinkedList<Unit> otherTargets = new LinkedList<Unit>();

        public void SetBattle(Battle battle)
        {
            this.battle = battle;
        }

        public int CountTargets(ESide side)
        {
            return GetTargetList(side).Count;
        }

        public bool HasActiveTargets(ESide side, ETargetType type)
        {
            return CountActiveTargets(side, type) > 0;
        }

        /// <summary>
        /// Counts a target only if it is visible, not destroyed, and its effective type equals the
        /// one asked for.
        /// </summary>
        private int CountActiveTargets(ESide side, ETargetType type)
        {
            var count = 0;
            foreach (var target in GetTargetList(side))
            {
                if (target.IsVisible && target.EffectiveTargetType == type && !target.IsDestroyed)
                {
                    ++count;
                }
            }
            return count;
        }

        /// <summary>
        /// Visibility is checked here, and the rest of the test is left to C with the type and
        /// includeAuto flag.
        /// </summary>
        public int CountAssignableTargets(ESide side, ETargetType type, bool includeAuto)
        {
            var count = 0;
            foreach (var target in GetTargetList(side))
            {
                if (target.IsVisible && C(target, type, includeAuto))
                {
                    ++count;
                }
            }
            return count;
        }

        /// <summary>
        /// Unlike CountActiveTargets, destroyed units are not excluded; the target only has to be
        /// visible and a LevelObject.
        /// </summary>
        public int CountBuildingTargets(ESide side, ETargetType type)
        {
            var count = 0;
            foreach (var target in GetTargetList(side))
            {
                if (target.IsVisible && target.EffectiveTargetType == type && target is LevelObject)
                {
                    ++count;
                }
            }
            return count;
        }

        /// <summary>
        /// Walks the marker list rather than a target list, so it compares VisualTargetType, not
        /// EffectiveTargetType.
        /// </summary>
        public int CountMarkedBuildings(ESide side, ETargetType type)
        {
            var count = 0;
            foreach (var marker in markers)
            {
                var target = marker.TargetModel;
                if (target.Side == side && target.VisualTargetType == type && target is LevelObject)
                {
                    ++count;
                }
            }
            return count;
        }

        /// <summary>
        /// Every side other than Warriors, ESide.Unknown included, shares otherTargets.
        /// </summary>
        public LinkedList<Unit> GetTargetList(ESide side)
        {
            return side != ESide.Order ? otherTargets : warriorTargets;
        }

        public bool HasAnyTargets(ESide side)
        {
            return CountTargets(side) > 0;
        }

        public bool IsMarked(Unit target)
        {
            foreach (var marker in markers)
            {
                if (marker.TargetModel == target)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each check returns false at the first failure. Battle is read before the null check, so
        /// SetBattle must already have run.
        /// </summary>
        public bool CanSelectBuilding(LevelObject building)
        {
            if (!battle.TargetingEnabled)
            {
                return false;
            }
            if (building == null)
            {
                return false;
            }
            if (building.Soul == null)
            {
                return false;
            }
            if (building.Side == ESide.Unknown)
            {
                return false;
            }
            var state = building.Soul.State;
            if (state != ELevelObjState.Normal && state != ELevelObjState.Building)
            {
                return false;
            }
            if (!building.Destructable)
            {
                return false;
            }
            // Once SelectingThisBuildingPos differs from the value built from Vector3.zero, only a
            // building standing exactly at that position passes.
            if (battle.SelectingThisBuildingPos != Position3.C(Vector3.zero) && building.Pos != battle.SelectingThisBuildingPos)
            {
                return false;
            }
            // When only-orcs selection is on, every building is refused, whatever its side.
            if (battle.SelectingOnlyOrcsEnabled)
            {
                return false;
            }
            return true;
        }

        public bool CanSelectWarrior(WarriorView warrior)
        {
            if (!battle.TargetingEnabled)
            {
                return false;
            }
            if (warrior == null)
            {
                return false;
            }
            if (warrior.IsDead)
            {
                return false;
            }
            if (!warrior.Available)
            {
                return false;
            }
            if (warrior.Soul == null)
            {
                return false;
            }
            var state = warrior.Soul.State;
            // Only warriors that are attacking or moving can be picked; any other soul state is
            // refused.
            if (state != EWarriorState.Attacking && state != EWarriorState.Moving)
            {
                return false;
            }
            // While a building position is being singled out, no warrior can be selected.
            if (battle.SelectingThisBuildingPos != Position3.C(Vector3.zero))
            {
                return false;
            }
            if (battle.SelectingOnlyOrcsEnabled && warrior.Side != ESide.Chaos)
            {
                return false;
            }
            // A set warrior position restricts selection to the warrior at exactly that spot.
            if (battle.SelectingThisWarriorPos != Position3.C(Vector3.zero))
            {
                if ((warrior.Pos - battle.SelectingThisWarriorPos).G() != Measure.D(0))
                {
                    return false;
                }
            }
            return true;
        }

        public bool CanBeSelected(Unit target)
        {
            // A non-LevelObject that is not a WarriorView becomes null through the cast, and
            // CanSelectWarrior then returns false.
            return !(target is LevelObject) ? CanSelectWarrior(target as WarriorView) : CanSelectBuilding(target as LevelObject);
        }

        public void ApplyVisualTarget(Unit target, ETargetType type)
        {
            var show = type != ETargetType.None;
            if (show)
            {
                AddVisualMarker(target, type);
            }
            else
            {
                RemoveVisualMarker(target);
            }
        }

        /// <summary>
        /// A target that already has a marker is left as it is, including its existing
        /// VisualTargetType, so repeated calls never stack markers.
        /// </summary>
        private void AddVisualMarker(Unit target, ETargetType type)
        {
            if (target.VisualTargetingNode == null)
            {
                var marker = new TargetMarker();
                marker.TargetModel = target;
                marker.MarkerModel = battle.Game.World.Models.C(battle.GetTargetPrefab(type));
                // The marker takes the target's x and y but a fixed Z from the constants, and its
                // size scales with the target's Radius.
                marker.MarkerModel.Pos = new Position3(target.Pos.x, target.Pos.y, Global.Consts.Battle.OtherObjects.TargetingMarker.PosZ);
                marker.MarkerModel.Scale = target.Radius * Global.Consts.Battle.OtherObjects.TargetingMarker.Scale;
                target.VisualTargetingNode = markers.AddLast(marker);
                target.VisualTargetType = type;
                if (type == ETargetType.Auto)
                {
                    battle.Game.SoundPlayer.PlayOneShot(battle.m_sndSelected);
                }
            }
        }

        public void RemoveVisualMarker(Unit target)
        {
            // Does nothing for an unmarked unit. Otherwise it hands the marker model to
            // World.Models, then unlinks the node and resets the unit's fields.
            if (target.VisualTargetingNode != null)
            {
                var marker = target.VisualTargetingNode.Value;
                battle.Game.World.Models.C(marker.MarkerModel);
                markers.Remove(target.VisualTargetingNode);
                target.VisualTargetingNode = null;
                target.VisualTargetType = ETargetType.None;
            }
        }

        /// <summary>
        /// The list is chosen by the target's own side. Types other than None, Regular and Auto are
        /// ignored.
        /// </summary>
        public void ApplyEffectiveTarget(Unit target, ETargetType type)
        {
            var targets = GetTargetList(target.Side);
            switch (type)
            {
                case ETargetType.None:
                    if (target.EffectiveTargetingNode != null)
                    {
                        targets.Remove(target.EffectiveTargetingNode);
                        target.EffectiveTargetingNode = null;
                        target.EffectiveTargetType = ETargetType.None;
                    }
                    break;

                case ETargetType.Regular:
                case ETargetType.Auto:
                    // An unselectable unit is left untouched. Any existing entry and type stay,
                    // because only None removes them.
                    var selectable = CanBeSelected(target);
                    if (selectable)
                    {
                        // If the unit is already listed, only its type changes (for example
                        // Regular to Auto); its position in the list is kept.
                        if (target.EffectiveTargetingNode == null)
                        {
                            target.EffectiveTargetingNode = targets.AddLast(target);
                        }
                        target.EffectiveTargetType = type;
                    }
                    break;
            }
        }

        public void UpdateMarkers(Measure deltaTime)
        {
            // All three colour channels get the same value, -1 or 1, chosen by whether the active
            // camera reports IsValidFront.
            var brightness = Measure.D(battle.Game.World.ActiveCamera.IsValidFront ? -1f : 1f);
            var color = new Color(brightness.ToFloat(), brightness.ToFloat(), brightness.ToFloat());
            foreach (var marker in markers)
            {
                // The phase wraps over SizeAnimationDuration. The sine term added to 1 makes the
                // marker pulse around its base size of Radius times Scale.
                marker.SizePhase.IncrementCycled(deltaTime, Global.Consts.Battle.OtherObjects.TargetingMarker.SizeAnimationDuration);
                var sizeFactor = Measure.D(1f) + MathUtil.Sin(marker.SizePhase.C * MathUtil.PI * Measure.D(1)) * Global.Consts.Battle.OtherObjects.TargetingMarker.SizeAnimationScale;
                // Position and scale are recomputed every frame, so the marker follows a moving
                // target.
                marker.MarkerModel.Pos = new Position3(marker.TargetModel.Pos.x, marker.TargetModel.Pos.y, Global.Consts.Battle.OtherObjects.TargetingMarker.PosZ);
                marker.MarkerModel.Scale = marker.TargetModel.Radius * Global.Consts.Battle.OtherObjects.TargetingMarker.Scale * sizeFactor;
                marker.MarkerModel.Rot += deltaTime * Global.Consts.Battle.OtherObjects.TargetingMarker.RotationSpeed;
                marker.MarkerModel.Col = color;
            }
        }

        public void ReleaseTarget(Unit target)
        {
            // Both casts are made, but only the one matching the unit's real type is non-null. The
            // other call sees null and does nothing.
            ReleaseBuilding(target as LevelObject);
            ReleaseWarrior(target as WarriorView);
        }

        public void ReleaseBuilding(LevelObject building)
        {
            if (building != null && building.Soul != null)
            {
                ReassignBuildingAttackers(building);
            }
        }

        /// <summary>
        /// Attackers come from the building's enemy side, or from SharedState.Side when the
        /// building's side is Unknown.
        /// </summary>
        public void ReassignBuildingAttackers(LevelObject building)
        {
            var side = building.Side != ESide.Unknown ? SideHelper.GetEnemySide(building.Side) : battle.SharedState.Side;
            var soul = building.Soul;
            if (soul == null)
            {
                return;
            }
            foreach (var warrior in battle.Warriors.C(side))
            {
                if (warrior.IsVisible)
                {
                    var warriorSoul = warrior.Soul;
                    if (warriorSoul != null)
                    {
                        // A warrior whose SpellsManager value for Heal is nonzero is skipped
                        // entirely.
                        if (warriorSoul.SpellsManager.C(ESpell.Heal) != Measure.D(0f))
                        {
                            continue;
                        }
                        // Only warriors walking toward this building's soul are affected. Each
                        // records the building as BadBuilding so it can be passed to the next
                        // search.
                        if (warriorSoul.Waypoint is WalkPath path && path.Target is BuildingState target && target == soul)
                        {
                            warriorSoul.BadBuilding = building;
                            if (warriorSoul.State == EWarriorState.Moving)
                            {
                                // Berserker warriors (nonzero value) skip the marked-target list
                                // and go straight to the level-object fallback in FindTargetFor.
                                var followTargets = warriorSoul.SpellsManager.C(ESpell.Berserker) == Measure.D(0);
                                var newTarget = FindTargetFor(warrior.Pos, warrior.Side, warriorSoul.BadBuilding, followTargets);
                                // The warrior is only restarted when the search gives back
                                // something other than the building being released.
                                var changed = newTarget != building;
                                if (changed)
                                {
                                    warriorSoul.F(newTarget);
                                    warriorSoul.Restart();
                                    warriorSoul.Move();
                                }
                            }
                        }
                    }
                }
            }
        }

        public void ReleaseWarrior(WarriorView warrior)
        {
            if (warrior != null && warrior.Soul != null)
            {
                ReassignWarriorAttackers(warrior);
            }
        }

        /// <summary>
        /// Works like ReassignBuildingAttackers, but Reanimate is the skip condition here. Any
        /// warrior whose Enemy is this target loses it, even if it is not moving.
        /// </summary>
        public void ReassignWarriorAttackers(WarriorView target)
        {
            var side = target.Side != ESide.Unknown ? SideHelper.GetEnemySide(target.Side) : battle.SharedState.Side;
            var soul = target.Soul;
            if (soul == null)
            {
                return;
            }
            foreach (var warrior in battle.Warriors.C(side))
            {
                if (warrior.IsVisible)
                {
                    var warriorSoul = warrior.Soul;
                    if (warriorSoul != null)
                    {
                        if (warriorSoul.SpellsManager.C(ESpell.Reanimate) != Measure.D(0f))
                        {
                            continue;
                        }
                        if (warriorSoul.Enemy == target)
                        {
                            warriorSoul.Enemy = null;
                        }
                        // Unlike the building path, a matching moving warrior is always restarted,
                        // with no check that the new target differs.
                        if (warriorSoul.Waypoint is WalkPath path && path.Target is WarriorSoul targetSoul && targetSoul == soul && warriorSoul.State == EWarriorState.Moving)
                        {
                            var followTargets = warriorSoul.SpellsManager.C(ESpell.Berserker) == Measure.D(0);
                            var newTarget = FindTargetFor(warrior.Pos, warrior.Side, warriorSoul.BadBuilding, followTargets);
                            warriorSoul.F(newTarget);
                            warriorSoul.Restart();
                            warriorSoul.Move();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The marked-target list is searched first, and only when followTargets is set. The result
        /// is null if neither search finds anything.
        /// </summary>
        public Unit FindTargetFor(Position3 pos, ESide side, LevelObject badBuilding, bool followTargets)
        {
            var enemySide = SideHelper.GetEnemySide(side);
            Unit result = null;
            if (followTargets)
            {
                // badBuilding is passed by ref: an empty enemy list clears it, and the fallback
                // search then gets null instead.
                result = FindInTargetList(pos, side, enemySide, ref badBuilding);
            }
            if (result == null)
            {
                result = battle.World.LevelObjs.C(pos, enemySide, badBuilding, followTargets);
            }
            return result;
        }

        /// <summary>
        /// Every candidate that C accepts adds weight to its type's bucket. It can then replace the
        /// current result after a random roll against the preferred type's running total.
        /// </summary>
        private Unit FindInTargetList(Position3 pos, ESide side, ESide enemySide, ref LevelObject badBuilding)
        {
            var targets = GetTargetList(enemySide);
            if (targets.Count == 0)
            {
                badBuilding = null;
            }
            GetPreferredTargetType(enemySide, out var preferredType, out var allowAuto);
            TargetWeights weights = default(TargetWeights);
            Unit result = null;
            foreach (var target in targets)
            {
                if (C(target, side, badBuilding, preferredType, allowAuto))
                {
                    var distance = (pos - target.Pos).G();
                    // Distance is floored at 1 before it is combined with Score, so a target at
                    // distance 0.3 is weighed as if it were at distance 1.
                    var proximity = MathUtil.Max(Measure.D(1f), distance);
                    var weight = Measure.D(target.Score, proximity);
                    weights.AddWeight(target.EffectiveTargetType, weight);
                    if (PickByWeight(weights, preferredType, weight))
                    {
                        result = target;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Auto takes precedence: with one active Auto target and five active Regular ones, the
        /// result is Auto with allowAuto true. With neither, it is None.
        /// </summary>
        private void GetPreferredTargetType(ESide side, out ETargetType type, out bool allowAuto)
        {
            if (HasActiveTargets(side, ETargetType.Auto))
            {
                type = ETargetType.Auto;
                allowAuto = true;
            }
            else if (HasActiveTargets(side, ETargetType.Regular))
            {
                type = ETargetType.Regular;
                allowAuto = false;
            }
            else
            {
                type = ETargetType.None;
                allowAuto = false;
            }
        }

        /// <summary>
        /// True only for a non-null, destructable building other than excluded, whose soul is in
        /// the Normal state.
        /// </summary>
        private bool IsIntactBuilding(LevelObject building, LevelObject excluded)
        {
            return building != null && building != excluded && building.Destructable && building.Soul != null && building.Soul.State == ELevelObjState.Normal;
        }

        /// <summary>
        /// The roll range is the weight collected so far for the given type. None or any other type
        /// uses the running total of all weights.
        /// </summary>
        private bool PickByWeight(TargetWeights weights, ETargetType type, Measure weight)
        {
            Measure total = weights.GetWeight(type);
            return Measure.G(Global.NetRandom.Range(Measure.D(0f), total, ResourceText.ReadString(33549)), weight);
        }

        public void UpdateTargetingFor(bool selected, Unit target)
        {
            if (selected)
            {
                LinkTarget(target);
            }
            else
            {
                ReleaseTarget(target);
            }
        }

        private void LinkTarget(Unit target)
        {
            // As with ReleaseTarget, only the call whose cast succeeds does any work.
            ClearBuildingLink(target as LevelObject);
            LinkWarrior(target as WarriorView);
        }

        /// <summary>
        /// Dispatches attackers unless the building is still in the Building state.
        /// RefreshBuildingLink below dispatches regardless of state.
        /// </summary>
        public void ClearBuildingLink(LevelObject building)
        {
            if (building != null && building.Soul != null && building.Soul.State != ELevelObjState.Building)
            {
                DispatchAttackers(building);
            }
        }

        public void RefreshBuildingLink(LevelObject building)
        {
            if (building != null && building.Soul != null)
            {
                DispatchAttackers(building);
            }
        }

        private void LinkWarrior(WarriorView warrior)
        {
            if (warrior != null && warrior.Soul != null)
            {
                DispatchAttackers(warrior);
            }
        }

        /// <summary>
        /// The attacker side is picked the same way as in the reassign methods. enemySide is the
        /// side opposite the attackers, and its target list is weighed.
        /// </summary>
        private void DispatchAttackers(Unit target)
        {
            var side = target.Side != ESide.Unknown ? SideHelper.GetEnemySide(target.Side) : battle.SharedState.Side;
            var enemySide = SideHelper.GetEnemySide(side);
            // One chosen warrior is sent first, then every free warrior rolls on its own. A target
            // can therefore draw several attackers.
            SendBestWarrior(target, side, enemySide);
            SendFreeWarriors(target, side, enemySide);
        }

        private void SendBestWarrior(Unit target, ESide side, ESide enemySide)
        {
            var warrior = FindWarriorTarget(target, side, enemySide);
            if (warrior != null)
            {
                var soul = warrior.Soul;
                // Unlike the reassign paths, the soul is restarted here but Move is not called.
                soul.F(target);
                soul.Restart();
            }
        }

        /// <summary>
        /// Non-aggressive targets get no warrior. Otherwise it tries, in order, a weighted free
        /// warrior, then (for Regular targets only) a warrior on an Auto target, then a warrior
        /// willing to switch.
        /// </summary>
        public WarriorView FindWarriorTarget(Unit target, ESide side, ESide enemySide)
        {
            if (target.IsAgressive)
            {
                WarriorView warrior = FindWeightedWarrior(target, side, new Predicate<WarriorView>(IsFreeWarrior));
                if (target.EffectiveTargetType == ETargetType.Regular)
                {
                    warrior = warrior ?? FindWeightedWarrior(target, side, new Predicate<WarriorView>(IsOnAutoTarget));
                }
                warrior = warrior ?? FindSwitchingWarrior(target, side, enemySide);
                return warrior;
            }
            return null;
        }

        /// <summary>
        /// A warrior counts as free if it has no enemy, its enemy is no longer targeted, or its
        /// enemy already has at least one attacker.
        /// </summary>
        private bool IsFreeWarrior(WarriorView warrior)
        {
            return warrior.Soul.Enemy == null || warrior.Soul.Enemy.EffectiveTargetType == ETargetType.None || warrior.Soul.Enemy.WarriorsAttackingCount > 0;
        }

        private bool IsOnAutoTarget(WarriorView warrior)
        {
            return warrior.Soul.Enemy.EffectiveTargetType == ETargetType.Auto;
        }

        private WarriorView FindWeightedWarrior(Unit target, ESide side, Predicate<WarriorView> filter)
        {
            WarriorView chosen = null;
            var total = Measure.D(0);
            // total is shared across the loop through PickWarrior. Each new eligible warrior may
            // displace the current choice, based on a roll over all weight seen so far.
            foreach (var warrior in battle.Warriors.C(side))
            {
                if (F(warrior) && filter(warrior))
                {
                    PickWarrior(target, warrior, ref total, ref chosen);
                }
            }
            return chosen;
        }

        private void PickWarrior(Unit target, WarriorView warrior, ref Measure total, ref WarriorView chosen)
        {
            Measure weight = GetDistanceWeight(target, warrior);
            // The running total grows before the roll, so the first eligible warrior's roll covers
            // only its own weight.
            total += weight;
            Measure roll = Global.NetRandom.Range(Measure.D(0f), total, ResourceText.ReadString(33626));
            bool picked = Measure.G(roll, weight);
            if (picked)
            {
                chosen = warrior;
            }
        }

        /// <summary>
        /// Returns the first warrior in list order that passes F, whose current enemy has the same
        /// effective type as the target, and whose roll succeeds. Later warriors are not tried.
        /// </summary>
        private WarriorView FindSwitchingWarrior(Unit target, ESide side, ESide enemySide)
        {
            foreach (var warrior in battle.Warriors.C(side))
            {
                if (!F(warrior))
                {
                    continue;
                }
                if (target.EffectiveTargetType != warrior.Soul.Enemy.EffectiveTargetType)
                {
                    continue;
                }
                if (ShouldSwitchTo(target, warrior, enemySide))
                {
                    return warrior;
                }
            }
            return null;
        }

        private bool ShouldSwitchTo(Unit target, WarriorView warrior, ESide enemySide)
        {
            // The roll covers the summed weights of the enemy-side buildings of the target's type,
            // as seen from this warrior. The target's own weight is compared against that roll.
            Measure total = SumBuildingWeights(warrior, enemySide, type => type == target.EffectiveTargetType);
            Measure weight = GetDistanceWeight(target, warrior);
            bool picked = Measure.G(Global.NetRandom.Range(Measure.D(0f), total, ResourceText.ReadString(33735)), weight);
            return picked;
        }

        /// <summary>
        /// Only visible LevelObjects in the list whose soul is not in the Building state and whose
        /// effective type passes the filter are summed. Their souls are read without a null check.
        /// </summary>
        private Measure SumBuildingWeights(WarriorView warrior, ESide side, Predicate<ETargetType> filter)
        {
            Measure total = Measure.D(0f);
            foreach (var target in GetTargetList(side))
            {
                if (target is LevelObject building && building.IsVisible && building.Soul.State != ELevelObjState.Building && filter(building.EffectiveTargetType))
                {
                    var weight = GetDistanceWeight(building, warrior);
                    total += weight;
                }
            }
            return total;
        }

        /// <summary>
        /// Same formula as inline in FindInTargetList: the distance between the two units is
        /// floored at 1 and combined with the target's Score.
        /// </summary>
        public Measure GetDistanceWeight(Unit target, Unit other)
        {
            var distance = (other.Pos - target.Pos).G();
            var proximity = MathUtil.Max(Measure.D(1f), distance);
            var weight = Measure.D(target.Score, proximity);
            return weight;
        }

        /// <summary>
        /// Each free warrior decides on its own, rolling over the weights of all Regular or Auto
        /// buildings on the enemy side, so any number of them can be sent.
        /// </summary>
        private void SendFreeWarriors(Unit target, ESide side, ESide enemySide)
        {
            foreach (var warrior in battle.Warriors.C(side))
            {
                if (!F(warrior))
                {
                    continue;
                }
                if (IsFreeWarrior(warrior))
                {
                    Measure total = SumBuildingWeights(warrior, enemySide, type => type == ETargetType.Regular || type == ETargetType.Auto);
                    Measure weight = GetDistanceWeight(target, warrior);
                    bool picked = Measure.G(Global.NetRandom.Range(Measure.D(0f), total, ResourceText.ReadString(33816)), weight);
                    if (picked)
                    {
                        WarriorSoul soul = warrior.Soul;
                        soul.F(target);
                        soul.Restart();
                    }
                }
            }
        }

        public void OnBuildingSelectionChanged(Unit target)
        {
            // Only Chaos-side level objects trigger the refresh; every other unit is ignored.
            if (target.Side == ESide.Chaos && target is LevelObject)
            {
                RefreshWatchtowers();
            }
        }

        private void RefreshWatchtowers()
        {
            // While any visible Chaos building has no effective target, qualifying scout towers
            // lose theirs and are released. Otherwise they become Regular targets and attackers
            // are dispatched.
            var hasUntargeted = HasUntargetedOrcBuildings();
            foreach (var building in battle.World.LevelObjs.C(ELevelObj.ScoutTower))
            {
                if (ShouldShowBuildingTarget(building, building.EffectiveTargetType, hasUntargeted))
                {
                    ApplyEffectiveTarget(building, hasUntargeted ? ETargetType.None : ETargetType.Regular);
                    UpdateTargetingFor(!hasUntargeted, building);
                }
            }
        }

        private bool HasUntargetedOrcBuildings()
        {
            return CountBuildingTargets(ESide.Chaos, ETargetType.None) > 0;
        }

        public void OnWarriorSelectionChanged(Unit target)
        {
            // Uses the same Chaos-side LevelObject test as OnBuildingSelectionChanged.
            if (target.Side == ESide.Chaos && target is LevelObject)
            {
                RefreshWarriorSelection();
            }
        }

        public void RefreshWarriorSelection()
        {
            var hasUnmarked = HasUnmarkedOrcBuildings();
            // This changes only visual markers on cannon towers. Effective targets and attacker
            // dispatch are left untouched.
            foreach (var building in battle.World.LevelObjs.C(ELevelObj.CannonTower))
            {
                if (ShouldShowBuildingTarget(building, building.VisualTargetType, hasUnmarked))
                {
                    ApplyVisualTarget(building, hasUnmarked ? ETargetType.None : ETargetType.Auto);
                }
            }
        }

        private bool HasUnmarkedOrcBuildings()
        {
            return CountMarkedBuildings(ESide.Chaos, ETargetType.None) > 0;
        }

        /// <summary>
        /// Regular always returns true, even when enabled is false. Auto follows enabled. None also
        /// needs the building to be visible and in the state IsMissingOrHole accepts.
        /// </summary>
        public bool ShouldShowBuildingTarget(LevelObject building, ETargetType type, bool enabled)
        {
            switch (type)
            {
                case ETargetType.Regular: return true;
                case ETargetType.Auto: return enabled;
                case ETargetType.None: return enabled && building.IsVisible && IsMissingOrHole(building);
                default: return false;
            }
        }

        private bool IsMissingOrHole(LevelObject building)
        {
            return building == null || building.Soul.State == ELevelObjState.Building;
        }

        /// <summary>
        /// Compares squared distances with range squared to avoid a square root. result is left at
        /// the caller's value if no candidate is picked.
        /// </summary>
        public void FindNearestTarget(ESide side, Measure range, ESide excludedSide, LevelObject origin, ref Unit result)
        {
            var total = Measure.D(0f);
            foreach (var target in GetTargetList(side))
            {
                var inRange = (target.Pos - origin.Pos).SqrMagnitude() < range * range;
                if (inRange && target.Side != excludedSide)
                {
                    var weight = GetDistanceWeight(target, origin);
                    total += weight;
                    // The running total grows by each candidate's distance weight, and the roll
                    // over that total is compared with the candidate's Score.
                    var picked = Measure.G(Global.NetRandom.Range(Measure.D(0f), total, ResourceText.ReadString(33937)), target.Score);
                    if (picked)
                    {
                        result = target;
                    }
                }
            }
        }

        /// <summary>
        /// Pairs a marked unit with its marker model. Each instance creates its own size timer, so
        /// markers pulse independently.
        /// </summary>
        public sealed class TargetMarker
        {
            private Unit targetModel;
            private Unit markerModel;
            private AnimationTimer sizePhase;

            public TargetMarker()
            {
                SizePhase = new AnimationTimer();
            }

            public Unit TargetModel
            {
                get { return targetModel; }
                set { targetModel = value; }
            }

            public Unit MarkerModel
            {
                get { return markerModel; }
                set { markerModel = value; }
            }

            public AnimationTimer SizePhase
            {
                get { return sizePhase; }
                private set { sizePhase = value; }
            }
        }

        /// <summary>
        /// Keeps separate running sums for Regular and Auto candidates plus a sum over all types.
        /// default(TargetWeights) starts them all at zero.
        /// </summary>
        private struct TargetWeights
        {
            private Measure regularWeight;
            private Measure autoWeight;
            private Measure totalWeight;

            public Measure GetWeight(ETargetType type)
            {
                switch (type)
                {
                    case ETargetType.Regular: return regularWeight;
                    case ETargetType.Auto: return autoWeight;
                    default: return totalWeight;
                }
            }

            public void AddWeight(ETargetType type, Measure weight)
            {
                switch (type)
                {
                    case ETargetType.Regular:
                        regularWeight += weight;
                        break;
                    case ETargetType.Auto:
                        autoWeight += weight;
                        break;
                }
                // The overall total includes every type, including those that have no bucket of
                // their own.
                totalWeight += weight;
            }
        }
    }
}

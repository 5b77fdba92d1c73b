namespace App.Battle2
{
    /// <summary>
    /// The candidate rules the target searches use, and the names the spawner and the building soul
    /// use for the targeting manager's members.
    /// </summary>
    public sealed partial class TargetingManager
    {
        /// <summary>
        /// A target counts for type when it carries that effective type; with includeAuto an Auto
        /// target counts as well.
        /// </summary>
        private bool C(Unit target, ETargetType type, bool includeAuto)
        {
            return target.EffectiveTargetType == type || (includeAuto && target.EffectiveTargetType == ETargetType.Auto);
        }

        /// <summary>
        /// A marked target a warrior of side may be sent to: visible, of the other side, a standing
        /// building other than badBuilding or a living warrior, and marked with the preferred type
        /// (or Auto, when allowed).
        /// </summary>
        private bool C(Unit target, ESide side, LevelObject badBuilding, ETargetType preferredType, bool allowAuto)
        {
            if (target.Side == side || !target.IsVisible)
            {
                return false;
            }
            var building = target as LevelObject;
            if (building != null ? !IsIntactBuilding(building, badBuilding) : target.IsDead)
            {
                return false;
            }
            return target.EffectiveTargetType == preferredType || (allowAuto && target.EffectiveTargetType == ETargetType.Auto);
        }

        /// <summary>
        /// A warrior that can be sent to a target: alive, visible, with a soul that is walking or
        /// fighting and not bound to force-attack.
        /// </summary>
        private bool F(WarriorView warrior)
        {
            if (!warrior.IsAlive || !warrior.IsVisible || warrior.Soul == null || warrior.Soul.ForceAttack)
            {
                return false;
            }
            return warrior.Soul.State == EWarriorState.Moving || warrior.Soul.State == EWarriorState.Attacking;
        }

        public void UpdateTrapsVisualAutoTargeting()
        {
            RefreshWarriorSelection();
        }

        public void UpdateTrapsEffectiveAutoTargeting()
        {
            RefreshWatchtowers();
        }

        /// <summary>Marks (Regular) or unmarks the model as an effective target.</summary>
        public void SetEffectiveTargeting(Unit target, bool targeted)
        {
            ApplyEffectiveTarget(target, targeted ? ETargetType.Regular : ETargetType.None);
        }

        public int EffectivellyRegularlyTargetedModelsCount(ESide side)
        {
            return CountActiveTargets(side, ETargetType.Regular);
        }

        /// <summary>The earliest marked target in the side's list, or null.</summary>
        public Unit GetFirstTargetedModel(ESide side)
        {
            var targets = GetTargetList(side);
            return targets.Count > 0 ? targets.First.Value : null;
        }

        public void ClearTarget(Unit target)
        {
            RemoveVisualMarker(target);
        }

        public void RemoveTarget(Unit target, ETargetType type)
        {
            ApplyEffectiveTarget(target, type);
        }

        public int C(ESide side)
        {
            return CountTargets(side);
        }

        public Unit C(Position3 pos, ESide side, LevelObject badBuilding, bool followTargets)
        {
            return FindTargetFor(pos, side, badBuilding, followTargets);
        }

        public void C(ESide side, Measure range, ESide excludedSide, LevelObject origin, ref Unit result)
        {
            FindNearestTarget(side, range, excludedSide, origin, ref result);
        }

        public void F(Unit building)
        {
            RefreshBuildingLink(building as LevelObject);
        }

        public void J(Unit target)
        {
            OnWarriorSelectionChanged(target);
        }

        public void I(Unit target)
        {
            OnBuildingSelectionChanged(target);
        }
    }
}

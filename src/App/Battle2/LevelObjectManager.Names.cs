using System.Collections.Generic;

namespace App.Battle2
{
    /// <summary>
    /// The target choice for warriors, and the names the souls, the god and the targeting manager
    /// use for the level-object lists' members.
    /// </summary>
    public sealed partial class LevelObjectManager
    {
        public LinkedList<LevelObject> C(ELevelObj kind)
        {
            return ObjectsOfType(kind);
        }

        public LinkedList<LevelObject> List(ELevelObj kind)
        {
            return ObjectsOfType(kind);
        }

        public LevelObject C(UnityEngine.GameObject source)
        {
            return Spawn(source);
        }

        public void F(LevelObject levelObj)
        {
            Despawn(levelObj);
        }

        public LinkedList<LevelObject> C(ESide side)
        {
            return ObjectsOnSide(side);
        }

        public LevelObject FindFirstLevelObj(ELevelObj kind)
        {
            return FirstOfType(kind);
        }

        public LevelObject FindAnyNearestLevelObjToPos(Point refPos, ESide side)
        {
            return FindNearestOnSide(refPos, side);
        }

        public LinkedList<LevelObject> List(ESide side)
        {
            return ObjectsOnSide(side);
        }

        public LevelObject C(Point refPos, ELevelObj kind, ESide side)
        {
            return FindNearest(refPos, kind, side);
        }

        public LevelObject FindNiceBuildingPlaceFor(ELevelObj kind, ESide side)
        {
            return FindRandomTarget(kind, side);
        }

        public LevelObject FindRandomLevelObjForUpgrading(ELevelObj kind, ESide side)
        {
            return PickRandomObject(kind, side);
        }

        /// <summary>Whether the side still has any building besides empty places and props.</summary>
        public bool HasBuildingsLeft(ESide side)
        {
            return !HasTypedObjects(side);
        }

        public LevelObject D(Point refPos, ESide side)
        {
            return FindNearestOnSide(refPos, side);
        }

        /// <summary>
        /// The building of side that a warrior at pos should attack: each standing, destructible
        /// building other than badBuilding is weighed by its DamageEstimator (its lane balance, its
        /// distance from pos within the range of distances, whether the player has marked it when
        /// marked targets are followed, and how many warriors already attack it), and the heaviest
        /// is taken; on equal weight the first found. Null when the side has none.
        /// </summary>
        public LevelObject C(Position3 pos, ESide side, LevelObject badBuilding, bool followTargets)
        {
            return ChooseTargetBuilding(pos, side, badBuilding, followTargets);
        }

        public LevelObject ChooseTargetBuilding(Position3 pos, ESide side, LevelObject badBuilding, bool followTargets)
        {
            var estimators = new List<DamageEstimator>();
            FixedNumber min = FixedNumber.MaxValue;
            FixedNumber max = FixedNumber.Zero;
            foreach (var item in ObjectsOnSide(side))
            {
                if (item == badBuilding || !item.Presentable || !item.Destructable || item.Soul == null)
                {
                    continue;
                }
                if (item.Soul.State != ELevelObjState.Normal && item.Soul.State != ELevelObjState.Building)
                {
                    continue;
                }
                var estimator = new DamageEstimator();
                estimator.owner = item;
                estimator.baseScore = item.BalanceWeight;
                estimator.score = ((Point)item.Position - (Point)pos).LengthSq();
                estimator.isBoosted = followTargets && item.EffectiveTargetType != ETargetType.None;
                min = FixedMath.Min(min, estimator.score);
                max = FixedMath.Max(max, estimator.score);
                estimators.Add(estimator);
            }

            LevelObject best = null;
            float bestDamage = 0f;
            foreach (var estimator in estimators)
            {
                float damage = estimator.Estimate(min, max);
                if (best == null || damage > bestDamage)
                {
                    best = estimator.owner;
                    bestDamage = damage;
                }
            }
            return best;
        }
    }
}

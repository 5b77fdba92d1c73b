/*
 * Tracks every spawned level object in one list for all objects, one per side and one per type,
 * and keeps each object's node handles so removal does not need a search. Spawn clones a template,
 * builds its state and registers it through ResetState; Despawn clears the state and unregisters
 * it. The finders and predicates only read those lists, while BalanceLanes writes a BalanceWeight
 * onto each object. FindRandomTarget then reads those weights, so it depends on BalanceLanes
 * having run first.
 */
using System.Collections.Generic;
using UnityEngine;

namespace App.Battle2
{
    public sealed partial class LevelObjectManager
    {
        readonly World2 gameAccess;
        readonly Battle battle;

        /// <summary>
        /// Built from five values in the constant table; registered objects are added to it in
        /// Register and removed in Unregister.
        /// </summary>
        readonly EntityPool<LevelObject> pool = new EntityPool<LevelObject>(
            FixedNumber.From(ConstantTable.GetInt(3492)),
            FixedNumber.From(ConstantTable.GetInt(3496)),
            FixedNumber.From(ConstantTable.GetInt(3500)),
            FixedNumber.From(ConstantTable.GetInt(3504)),
            FixedNumber.From(ConstantTable.GetInt(3508)));
        /// <summary>
        /// Each registered object appears once here, once in its side's list and once in its type's
        /// list, and the matching nodes are kept in its NodeTriple.
        /// </summary>
        readonly LinkedList<LevelObject> all;
        readonly Dictionary<ESide, LinkedList<LevelObject>> bySide;
        readonly Dictionary<ELevelObj, LinkedList<LevelObject>> byType;

        public LevelObjectManager(Battle battle)
        {
            gameAccess = battle.Game.World;
            this.battle = battle;


            all = new LinkedList<LevelObject>();
            bySide = new Dictionary<ESide, LinkedList<LevelObject>>();

            // A list is made for every enum value up front, so ObjectsOnSide and ObjectsOfType can
            // index the dictionaries without a missing-key check.
            foreach (ESide side in System.Enum.GetValues(typeof(ESide)))
            {
                bySide[side] = new LinkedList<LevelObject>();
            }

            byType = new Dictionary<ELevelObj, LinkedList<LevelObject>>();

            foreach (ELevelObj kind in System.Enum.GetValues(typeof(ELevelObj)))
            {
                byType[kind] = new LinkedList<LevelObject>();
            }
        }

        public EntityPool<LevelObject> Pool { get { return pool; } }
        public LinkedList<LevelObject> All { get { return all; } }

        /// <summary>
        /// Returns the live list rather than a copy, so adding or removing while a caller is
        /// iterating it will break that enumeration.
        /// </summary>
        public LinkedList<LevelObject> ObjectsOnSide(ESide side)
        {
            return bySide[side];
        }

        public LinkedList<LevelObject> ObjectsOfType(ELevelObj kind)
        {
            return byType[kind];
        }

        /// <summary>
        /// Takes a template object that must carry a LevelObjData component, and returns the clone
        /// already registered but inactive.
        /// </summary>
        public LevelObject Spawn(GameObject source)
        {
            var l = new LevelObject();
            l.GameObject = (GameObject) GameObject.Instantiate(source);
            // The clone's scale is set explicitly from the template's local scale after
            // instantiation.
            l.GameObject.transform.localScale = source.transform.localScale;
            var levelObjData = source.GetComponent<LevelObjData>();
            l.LevelObj = levelObjData.m_levelObj;
            l.Side = levelObjData.m_side;
            l.Radius = FixedNumber.From(levelObjData.m_radius);
            l.Destructable = levelObjData.m_destructable;
            l.Height = battle.ItemManager.GetLevelObjHeight(l.LevelObj);
            // Building places are bounded by a circle; every other kind is bounded by a sphere.
            if (l.LevelObj == ELevelObj.BuildingPlace)
            {
                l.BoundingShape = new CircleBounds(l);
            }
            else
            {
                l.BoundingShape = new SphereBounds(l);
            }
            l.IsEditorObject = ConstantTable.GetInt(3304) != 0;
            // The clone's LevelObjData is overwritten with the template's values, so both
            // components hold the same data after this call.
            var effectComponent = l.GameObject.GetComponent<LevelObjData>();
            LevelObjData.Copy(levelObjData, effectComponent);

            // The state is created before ResetState registers the object, so the finders that
            // read Soul never see a registered object with a null Soul through this path.
            l.Soul = new BuildingState(battle.Game, battle, l, battle.God);
            ResetState(l);
            return l;
        }

        /// <summary>
        /// Side and LevelObj are read here to pick the lists, so they must not change while the
        /// object is registered; otherwise Unregister would pass a node to a list it does not
        /// belong to, and LinkedList.Remove throws for that.
        /// </summary>
        protected void Register(LevelObject levelObj)
        {
            levelObj.Nodes.nodeA = all.AddLast(levelObj);
            levelObj.Nodes.nodeB = bySide[levelObj.Side].AddLast(levelObj);
            levelObj.Nodes.nodeC = byType[levelObj.LevelObj].AddLast(levelObj);
            // The node is kept so Unregister can remove this object from the world's selectable
            // list directly.
            levelObj.SelectableNode = gameAccess.AllSelectables.AddLast(levelObj);
            pool.Add(levelObj);
        }

        /// <summary>
        /// Each stored node is nulled after removal. A second call without a new Register would
        /// pass null to LinkedList.Remove, which throws.
        /// </summary>
        protected void Unregister(LevelObject levelObj)
        {
            all.Remove(levelObj.Nodes.nodeA);
            levelObj.Nodes.nodeA = null;
            bySide[levelObj.Side].Remove(levelObj.Nodes.nodeB);
            levelObj.Nodes.nodeB = null;
            byType[levelObj.LevelObj].Remove(levelObj.Nodes.nodeC);
            levelObj.Nodes.nodeC = null;
            if (levelObj.SelectableNode != null)
            {
                gameAccess.AllSelectables.Remove(levelObj.SelectableNode);
                levelObj.SelectableNode = null;
            }
            pool.Remove(levelObj);
        }

        /// <summary>
        /// Deactivates the object, resets health ratio, tint and attacker count to their starting
        /// values, and then registers it. Any call that is not paired with Unregister would add the
        /// object to every list twice.
        /// </summary>
        protected void ResetState(LevelObject levelObj)
        {
            levelObj.GameObject.SetActiveRecursively(false);

            levelObj.HealthRatio = FixedNumber.From(ConstantTable.GetFloat(3312));
            levelObj.Color = Color.white;
            levelObj.WarriorsAttackingCount = 0;

            Register(levelObj);
        }

        /// <summary>
        /// Soul is cleared before unregistering, so from here on the object is neither listed nor
        /// usable through its state.
        /// </summary>
        public void Despawn(LevelObject levelObj)
        {
            levelObj.Soul = null;
            levelObj.GameObject.SetActiveRecursively(false);
            Unregister(levelObj);
        }

        public LevelObject FirstOfType(ELevelObj kind)
        {
            // Returns the object at the head of the type list, which is the earliest registered
            // object of that kind still present, or null when the list is empty.
            var result = ObjectsOfType(kind).Count <= 0 ? null : ObjectsOfType(kind).First.Value;
            return result;
        }

        public LevelObject PickRandomObject(ELevelObj kind, ESide side)
        {
            // Main camps and castles are capped by the global level cap; every other kind uses the
            // battle's cap for that side.
            var level = kind == ELevelObj.MainCamp || kind == ELevelObj.Castle ? Global.Consts.Battle.LevelObjs.LevelUp.LevelCap : battle.GetLevelCap(side);
            var list = new List<LevelObject>();

            foreach (var z in ObjectsOfType(kind))
            {
                // Only presentable objects on the requested side whose level is still below the
                // cap qualify; null is returned when none do.
                if (z.Presentable && z.Side == side && z.Soul.Level < level)
                {
                    list.Add(z);
                }
            }

            if (list.Count > 0)
            {
                var result = list[Global.NetRandom.Range(0, list.Count, ResourceText.ReadString(6704))];
                return result;
            }

            return null;
        }

        /// <summary>
        /// Gives each object in linkedList a BalanceWeight in a normalized range. The weight comes
        /// from three summed squared distances: to the anchor, to its own list (including itself,
        /// which adds zero) and to the opposing list. Each of those sums is first normalized across
        /// the list.
        /// </summary>
        protected void ApplyBalance(LevelObject anchor, LinkedList<LevelObject> linkedList, LinkedList<LevelObject> linkedList1)
        {
            var dictionary = new Dictionary<LevelObject, ScoreSet>(linkedList.Count);
            // min starts at the maximum value so the first score always replaces it; max starts
            // from a table value.
            var min = new ScoreSet(FixedNumber.MaxValue);
            var max = new ScoreSet(FixedNumber.From(ConstantTable.GetFloat(3344)));

            foreach (var l2 in linkedList)
            {
                var scores = new ScoreSet();
                dictionary.Add(l2, scores);

                // Squared lengths are used throughout, so no square root is taken.
                scores.ToAnchor = (anchor.Position - l2.Position).LengthSq();
                min.ToAnchor = FixedMath.Min(scores.ToAnchor, min.ToAnchor);
                max.ToAnchor = FixedMath.Max(scores.ToAnchor, max.ToAnchor);

                foreach (var l3 in linkedList)
                {
                    var dee = l2.Position - l3.Position;
                    FixedNumber lengthSq = dee.LengthSq();
                    scores.ToAllies = scores.ToAllies + lengthSq;
                }
                min.ToAllies = FixedMath.Min(scores.ToAllies, min.ToAllies);
                max.ToAllies = FixedMath.Max(scores.ToAllies, max.ToAllies);

                foreach (var l3 in linkedList1)
                {
                    var dee = (l2.Position - l3.Position).LengthSq();
                    scores.ToEnemies = scores.ToEnemies + dee;
                }
                min.ToEnemies = FixedMath.Min(scores.ToEnemies, min.ToEnemies);
                max.ToEnemies = FixedMath.Max(scores.ToEnemies, max.ToEnemies);
            }

            FixedNumber ltd = FixedNumber.MaxValue;
            FixedNumber ltd2 = FixedNumber.From(ConstantTable.GetFloat(3348));
            foreach (var l4 in linkedList)
            {
                var scores = dictionary[l4];

                // Each distance score is rescaled between its own minimum and maximum; for
                // example, an anchor distance of 30 in a range of 10 to 50 gives 0.5.
                var delta1 = FixedMath.InverseLerp(min.ToAnchor, max.ToAnchor, scores.ToAnchor);
                var delta2 = FixedMath.InverseLerp(min.ToAllies, max.ToAllies, scores.ToAllies);
                var delta3 = FixedMath.InverseLerp(min.ToEnemies, max.ToEnemies, scores.ToEnemies);
                // The three normalized scores are combined as weighted offsets from table
                // constants and passed through an exponential, then raised to a table power below.
                l4.BalanceWeight = FixedMath.Exp(
                    FixedNumber.From(ConstantTable.GetFloat(3352)) * (FixedNumber.From(ConstantTable.GetFloat(3356)) - delta1)
                    + FixedNumber.From(ConstantTable.GetFloat(3360)) * (FixedNumber.From(ConstantTable.GetFloat(3364)) - delta2)
                    + FixedNumber.From(ConstantTable.GetFloat(3368)) * (FixedNumber.From(ConstantTable.GetFloat(3372)) - delta3));
                l4.BalanceWeight = FixedMath.Pow(l4.BalanceWeight, FixedNumber.From(ConstantTable.GetInt(3376)));
                // The smallest and largest raw weights are tracked so the final pass can rescale
                // every weight between them.
                ltd = FixedMath.Min(l4.BalanceWeight, ltd);
                ltd2 = FixedMath.Max(l4.BalanceWeight, ltd2);
            }

            foreach (var l4 in linkedList)
            {
                l4.BalanceWeight = FixedMath.InverseLerp(ltd, ltd2, l4.BalanceWeight);
            }
        }

        /// <summary>
        /// The castle anchors the Order side's weights and the main camp anchors the Chaos side's
        /// weights. Each call weighs one side against the other, and nothing is changed unless both
        /// anchors exist.
        /// </summary>
        public void BalanceLanes()
        {
            const ELevelObj butterfly = ELevelObj.Castle;
            const ELevelObj regenFountain = ELevelObj.MainCamp;
            var from = FirstOfType(butterfly);
            var to = FirstOfType(regenFountain);

            if (from == null || to == null)
            {
                return;
            }

            ApplyBalance(from, ObjectsOnSide(ESide.Order), ObjectsOnSide(ESide.Chaos));
            ApplyBalance(to, ObjectsOnSide(ESide.Chaos), ObjectsOnSide(ESide.Order));
        }

        /// <summary>
        /// Roulette-wheel choice among this side's building places. For production kinds each place
        /// is weighted by its BalanceWeight; for other known kinds it is weighted by one minus that
        /// weight. The kind affects only the weighting, never which objects are candidates.
        /// </summary>
        public LevelObject FindRandomTarget(ELevelObj kind, ESide side)
        {
            var eff = SideHelper.JSonLevelObjSide(kind);


            if (eff == ELevelObjType.Unknown)
            {
                return null;
            }

            var flag = eff == ELevelObjType.Production;
            FixedNumber zero = FixedNumber.From(0f);

            var list = new List<LevelObject>();
            foreach (var item in ObjectsOfType(ELevelObj.BuildingPlace))
            {
                if (item.Side == side)
                {
                    list.Add(item);

                    // Accumulates the total weight that the random factor below scales into a
                    // threshold.
                    zero = zero + (!flag ? FixedNumber.From(1f) - item.BalanceWeight : item.BalanceWeight);
                }
            }

            zero = zero * Global.NetRandom.GetValue(ResourceText.ReadString(6821));
            foreach (var item in list)
            {
                // Walks the candidates, subtracting each weight until the threshold drops to zero
                // or below. For example, with weights 0.2 and 0.5 and a threshold of 0.4, the
                // first step leaves 0.2 and the second leaves -0.3, so the second place is chosen.
                zero = zero - (!flag ? FixedNumber.From(1f) - item.BalanceWeight : item.BalanceWeight);
                if (zero <= FixedNumber.From(0f))
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Keeps the first matching object and replaces it only when the shared distance test says
        /// a later one is closer to refPos. Returns null when the type has no object on that side.
        /// </summary>
        public LevelObject FindNearest(Point refPos, ELevelObj kind, ESide side)
        {
            LevelObject result = null;

            foreach (var i in ObjectsOfType(kind))
            {
                if (i.Side == side)
                {
                    if (result == null)
                    {
                        result = i;
                    }
                    else if (Global.Math.IsPos1CloserToTargetPos((Point)i.Position, (Point)result.Position, refPos))
                    {
                        result = i;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Same nearest search as FindNearest, but over every object on the side regardless of
        /// type.
        /// </summary>
        public LevelObject FindNearestOnSide(Point refPos, ESide side)
        {
            LevelObject result = null;

            foreach (var item in ObjectsOnSide(side))
            {
                if (result == null)
                {
                    result = item;
                }
                else if (Global.Math.IsPos1CloserToTargetPos((Point)item.Position, (Point)result.Position, refPos))
                {
                    result = item;
                }
            }

            return result;
        }

        /// <summary>
        /// Averages refPos with the two nearest objects on the side, skipping any object positioned
        /// exactly at refPos. The divisor comes from the constant table. If fewer than two other
        /// objects are found, refPos is returned unchanged.
        /// </summary>
        public FixedVector ComputeInterceptPoint(FixedVector refPos, ESide side)
        {
            LevelObject result = null;
            LevelObject result2 = null;

            // This count includes objects sitting at refPos, so passing it still does not
            // guarantee two candidates; the null check on result2 covers that case.
            if (ObjectsOnSide(side).Count > 1)
            {
                foreach (var item in ObjectsOnSide(side))
                {
                    if (item.Position != refPos)
                    {
                        if (result == null)
                        {
                            result = item;
                            continue;
                        }

                        if (result2 == null)
                        {
                            // With two candidates in hand, result holds the closer one and result2
                            // the other.
                            if (Global.Math.IsPos1CloserToTargetPos(result.Position, item.Position, refPos))
                            {
                                result2 = item;
                            }
                            else
                            {
                                result2 = result;
                                result = item;
                            }

                            continue;
                        }

                        // A closer object pushes the previous nearest down to second place;
                        // otherwise it can still replace the second nearest.
                        if (Global.Math.IsPos1CloserToTargetPos(item.Position, result.Position, refPos))
                        {
                            result2 = result;
                            result = item;
                        }
                        else if (Global.Math.IsPos1CloserToTargetPos(item.Position, result2.Position, refPos))
                        {
                            result2 = item;
                        }
                    }
                }

                if (result2 == null)
                {
                    return refPos;
                }

                return (refPos + result.Position + result2.Position) / FixedNumber.From(ConstantTable.GetInt(3432));
            }

            return refPos;
        }

        /// <summary>
        /// Delegates the choice to the world's target search, limited to this side's objects.
        /// </summary>
        public LevelObject FindClosestInWorld(Point refPos, ESide side)
        {
            return gameAccess.FindBestTarget(refPos, ObjectsOnSide(side));
        }

        /// <summary>
        /// Returns true when every object on the side is a building place or a prop, and also when
        /// the side has no objects. It stops at the first object of any other kind.
        /// </summary>
        public bool HasTypedObjects(ESide side)
        {
            bool result = true;

            foreach (var item in ObjectsOnSide(side))
            {
                ELevelObj kind = item.LevelObj;

                if (kind != ELevelObj.BuildingPlace && kind != ELevelObj.Prop)
                {
                    result = false;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns false as soon as a presentable object whose state type is not a building place
        /// is found; an empty side gives true. Soul is read for presentable objects, so they must
        /// have a state.
        /// </summary>
        public bool HasLivingUnits(ESide side)
        {
            LinkedList<LevelObject> sideLevelObjsList = ObjectsOnSide(side);

            foreach (var item in sideLevelObjsList)
            {
                if (item.Presentable && item.Soul.Type != ELevelObjType.BuildingPlace)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false as soon as a non-building-place object below the global level cap is
        /// found; otherwise it returns true. Soul is read for every object on the side.
        /// </summary>
        public bool HasUpgradableUnits(ESide side)
        {
            LinkedList<LevelObject> sideLevelObjsList = ObjectsOnSide(side);

            foreach (var item in sideLevelObjsList)
            {
                if (item.Soul.Level < Global.Consts.Battle.LevelObjs.LevelUp.LevelCap && item.LevelObj != ELevelObj.BuildingPlace)
                {
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Holds one node per list: nodeA in All, nodeB in the side list and nodeC in the type
        /// list.
        /// </summary>
        public sealed class NodeTriple
        {
            public LinkedListNode<LevelObject> nodeA;

            public LinkedListNode<LevelObject> nodeB;

            public LinkedListNode<LevelObject> nodeC;
        }


        /// <summary>
        /// Per-object distance sums used by ApplyBalance. The parameterized constructor seeds all
        /// three fields with one value for the min and max trackers.
        /// </summary>
        protected sealed class ScoreSet
        {
            public FixedNumber ToAllies;
            public FixedNumber ToEnemies;
            public FixedNumber ToAnchor;

            public ScoreSet()
            {
            }

            public ScoreSet(FixedNumber value)
            {
                this.ToAllies = value;
                this.ToEnemies = value;
                this.ToAnchor = value;
            }
        }


        protected sealed class DamageEstimator
        {
            public LevelObject owner;
            public FixedNumber baseScore;
            public FixedNumber score;
            public float damage;
            public bool isBoosted;

            /// <summary>
            /// Overwrites score with its normalized value, so a second call would normalize an
            /// already-normalized score.
            /// </summary>
            public float Estimate(FixedNumber min, FixedNumber max)
            {
                this.score = FixedMath.InverseLerp(min, max, this.score);
                // Starts from a table constant and subtracts weighted base and normalized scores.
                this.damage = (FixedNumber.From(ConstantTable.GetFloat(3512))
                    - this.baseScore * FixedNumber.From(ConstantTable.GetFloat(3516))
                    - this.score * FixedNumber.From(ConstantTable.GetFloat(3520))).ToFloat();
                // Defense objects are scaled by the Fear enchantment value, and the boost
                // multiplier applies only to objects that are not defenses.
                if (this.owner.Soul.Type == ELevelObjType.Defense)
                {
                    this.damage *= this.owner.Soul.Game.SharedState.ItemManager.GetEnchantmentValue(EEnchantment.Fear, Global.Consts.Battle.Enchantments.Effect.Fear).ToFloat();
                }
                else if (this.isBoosted)
                {
                    this.damage *= ConstantTable.GetFloat(3532);
                }

                // Each attacking warrior divides the damage by the table base once more; with zero
                // attackers the power is 1, so the damage is unchanged.
                this.damage /= Mathf.Pow(ConstantTable.GetFloat(3536), owner.WarriorsAttackingCount);
                return this.damage;
            }
        }
    }
}

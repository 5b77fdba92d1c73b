/*
 * Holds every live tower projectile, in one list per EProjectile kind. UpdateProjectiles advances
 * each projectile. When a projectile's C() check passes, its object is destroyed and ResolveImpact
 * applies the hit. Projectiles whose flight IsFinished are removed. A hit tries the aimed target
 * first, then the nearest enemy warrior, then the first enemy building in range. Buildings can
 * trigger splash damage on warriors.
 */
namespace App.Battle2 {
    using System;
    using System.Collections.Generic;
    
    public sealed partial class ProjectileManager {
        private readonly Battle battle;
        
        /// <summary>
        /// The constructor fills this with an empty list for every EProjectile value, so indexing
        /// by Type never misses a key.
        /// </summary>
        private readonly Dictionary<EProjectile, List<Projectile>> projectiles = new Dictionary<EProjectile, List<Projectile>>();
        
        public ProjectileManager(Battle battle) {
            this.battle = battle;
            foreach (EProjectile kind in Enum.GetValues(typeof(EProjectile))) {
                this.projectiles.Add(kind, new List<Projectile>());
            }
        }
        
        public Dictionary<EProjectile, List<Projectile>> Projectiles {
            get {
                return this.projectiles;
            }
        }
        
        /// <summary>
        /// The impact is resolved inside this call, before RemoveAll can drop the projectile on the
        /// returned IsFinished.
        /// </summary>
        protected bool AdvanceProjectile(Projectile projectile, FixedNumber elapsed) {
            projectile.Advance(elapsed);
            if (projectile.C()) {
                UnityEngine.Object.Destroy(projectile.ProjectileModel);
                this.ResolveImpact(projectile);
            }
            return projectile.Balistics.IsFinished;
        }
        
        public void FireProjectile(LevelObject tower, Target target, FixedNumber impactDamage, FixedNumber poisonDamage) {
            FixedNumber speed = SideHelper.GetProjectileSpeed(tower.N);
            Projectile projectile = new Projectile(this.battle.m_prfbTowerProjectiles, tower, target, speed, impactDamage, poisonDamage);
            this.projectiles[projectile.Type].Add(projectile);
        }
        
        /// <summary>
        /// The death check runs after damage, so the counter and achievement step whenever the
        /// building is dead after this hit. For the table-selected type, splash damage goes to
        /// warriors around the building.
        /// </summary>
        protected void ApplyImpact(LevelObject building, Projectile projectile) {
            building.Soul.D(projectile.Balistics.LaunchPos, projectile.ImpactDamage);
            if (building.Soul.Model.IsDead) {
                this.battle.BattleStatistics.RB += ConstantTable.C(45264);
                if (((int)building.N == ConstantTable.C(45268))) {
                    Achievement achievement = this.battle.Game.SharedState.Achievements.C((EOrderAchievementType)ConstantTable.C(45272));
                    achievement.Progress = achievement.Progress + ConstantTable.C(45276);
                }
            }
            if (((int)projectile.Type == ConstantTable.C(45280))) {
                FixedNumber splashDamage = FixedNumber.C(projectile.ImpactDamage, Global.Consts.Battle.LevelObjs.Weapons.CannonBallSplashDamageMult);
                this.ApplySplashDamage((ESide)ConstantTable.C(45284), ((WorldObject)building).N, building, splashDamage);
            }
        }
        
        /// <summary>
        /// distanceSq is squared. The threshold raises the warrior radius joined with extraRadius
        /// to a table power, so the check needs no square root.
        /// </summary>
        protected bool IsInSplashRange(WarriorView warrior, FixedNumber distanceSq, FixedNumber extraRadius) {
            FixedNumber hitRadius = FixedMath.Pow(FixedNumber.E(warrior.Radius, extraRadius), FixedNumber.D(ConstantTable.C(45288)));
            bool inRange = FixedNumber.G(distanceSq, hitRadius);
            return inRange;
        }
        
        /// <summary>
        /// Compares against building.Radius combined with itself, with no extra margin, unlike the
        /// warrior check.
        /// </summary>
        protected bool IsInRange(LevelObject building, FixedNumber distanceSq) {
            FixedNumber radiusSq = FixedNumber.C(building.Radius, building.Radius);
            bool inRange = FixedNumber.G(distanceSq, radiusSq);
            return inRange;
        }
        
        /// <summary>
        /// Matching projectiles keep flying with no target; when they land they fall back to the
        /// nearest-enemy search.
        /// </summary>
        public void ClearTarget(Target target) {
            foreach (List<Projectile> list in this.projectiles.Values) {
                foreach (Projectile projectile in list) {
                    if ((projectile.TargetModel == target)) {
                        projectile.TargetModel = null;
                    }
                }
            }
        }
        
        /// <summary>
        /// Only living warriors other than excluded are checked. Each reach is widened by that
        /// warrior's own radius. The returned total starts from a table value, and ApplyImpact
        /// ignores it.
        /// </summary>
        protected FixedNumber ApplySplashDamage(ESide side, FixedVector center, Target excluded, FixedNumber damage) {
            FixedNumber total = FixedNumber.D(ConstantTable.csv(45292));
            FixedNumber distance = Global.Consts.Battle.LevelObjs.Weapons.CannonBallSplashDamageDistance;
            foreach (WarriorView warrior in this.battle.Game.World.Warriors.C(side)) {
                if (warrior.IsAlive && warrior != excluded) {
                    FixedNumber reach = FixedNumber.E(distance, warrior.Radius);
                    if (FixedNumber.G(FixedVector.T(((WorldObject)warrior).N, center).SqrMagnitude(), FixedNumber.C(reach, reach))) {
                        warrior.Soul.D(center, damage);
                        total = FixedNumber.E(total, damage);
                    }
                }
            }
            return total;
        }
        
        /// <summary>
        /// An aimed warrior is hit only within its Targeted radius; otherwise the search below
        /// applies, using the Normal radius. A target that is not a warrior is taken as a
        /// LevelObject and hit without a distance check.
        /// </summary>
        protected void ResolveImpact(Projectile projectile) {
            FixedVector targetPos = projectile.Balistics.TargetPos;
            // The impact point keeps x and y from the target position, and its third component
            // is a table value.
            FixedVector impactPos = new FixedVector(targetPos.x, projectile.Balistics.TargetPos.y, FixedNumber.D(ConstantTable.C(45296)));
            if ((projectile.TargetModel != null)) {
                FixedNumber targetDistance = FixedVector.T(((WorldObject)projectile.TargetModel).N, impactPos).SqrMagnitude();
                WarriorView targetWarrior = projectile.TargetModel as WarriorView;
                if ((targetWarrior != null)) {
                    if (this.IsInSplashRange(targetWarrior, targetDistance, Global.Consts.Battle.Physics.WarriorHitRadiusAdd.Targeted)) {
                        this.C(targetWarrior, projectile);
                        return;
                    }
                }
                else {
                    LevelObject targetBuilding = projectile.TargetModel as LevelObject;
                    this.ApplyImpact(targetBuilding, projectile);
                    return;
                }
            }
            ESide enemySide = SideHelper.GetEnemySide(projectile.Side);
            WarriorView nearest = null;
            FixedNumber nearestDistance = FixedNumber.MaxValue;
            // Starts from MaxValue and keeps the warrior with the smallest squared distance to the
            // impact point.
            foreach (WarriorView warrior in this.battle.Game.World.Warriors.C(enemySide)) {
                FixedNumber distance = FixedVector.T(((WorldObject)warrior).N, impactPos).SqrMagnitude();
                if (FixedNumber.G(distance, nearestDistance)) {
                    nearestDistance = distance;
                    nearest = warrior;
                }
            }
            if (((nearest != null) 
                        && this.IsInSplashRange(nearest, nearestDistance, Global.Consts.Battle.Physics.WarriorHitRadiusAdd.Normal))) {
                this.C(nearest, projectile);
                return;
            }
            // The first building in range, in enumeration order, takes the hit rather than the
            // nearest one. If nothing qualifies, no damage is dealt.
            foreach (LevelObject building in this.battle.Game.World.LevelObjs.C(enemySide)) {
                FixedNumber distance = FixedVector.T(((WorldObject)building).N, impactPos).SqrMagnitude();
                if (this.IsInRange(building, distance)) {
                    this.ApplyImpact(building, projectile);
                    return;
                }
            }
        }
        
        /// <summary>
        /// RemoveAll changes only the inner lists, so enumerating the dictionary's Values stays
        /// valid.
        /// </summary>
        public void UpdateProjectiles(FixedNumber elapsed) {
            foreach (List<Projectile> list in this.projectiles.Values) {
                list.RemoveAll(projectile => this.AdvanceProjectile(projectile, elapsed));
            }
        }
    }
}

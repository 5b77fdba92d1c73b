/*
 * Models one tower shot in flight. The constructor picks a projectile kind from the shooting
 * building, instantiates the matching prefab, and hands the launch point, aim point and speed to a
 * ProjectileFlight. Advance steps that flight each tick and, until Exploded is set, copies its
 * position and rotation onto the Unity object, re-aiming at warrior targets. ProjectileManager
 * reads Side, the damage values and the flight when resolving the hit.
 */
namespace App.Battle2 {
    using System;
    using UnityEngine;
    
    public sealed partial class Projectile {
        private GameObject projectileModel;
        
        private ProjectileFlight balistics;
        
        private ESide side;
        
        private FixedNumber poisonDamage;
        
        private FixedNumber impactDamage;
        
        private Target targetModel;
        
        private bool exploded;
        
        private EProjectile type;
        
        /// <summary>
        /// shooter must be a LevelObject, because ChooseProjectileKind casts it. Type is set before
        /// the prefab is chosen, since prefabs is indexed by its integer value.
        /// </summary>
        public Projectile(GameObject[] prefabs, Target shooter, Target target, FixedNumber speed, FixedNumber impactDamage, FixedNumber poisonDamage) {
            this.Side = shooter.N;
            this.Type = Projectile.ChooseProjectileKind(shooter);
            this.ImpactDamage = impactDamage;
            this.PoisonDamage = poisonDamage;
            this.ProjectileModel = ((GameObject)(UnityEngine.Object.Instantiate(prefabs[((int)(this.Type))])));
            this.TargetModel = target;
            FixedVector targetPos = this.GetTargetPosition(target);
            FixedVector launchPos = ((WorldObject)shooter).N;
            FixedVector direction = FixedVector.T(targetPos, launchPos);
            // Shifts the launch point using the normalized firing direction with shooter.Radius
            // and TowerFireRadiusMult, together with a vector whose third component joins
            // shooter.Height with TowerFireHeightMult. The flight starts from this shifted point.
            launchPos = FixedVector.U(launchPos, FixedVector.U(FixedVector.J(FixedVector.J(direction.Normalized, shooter.Radius), Global.Consts.Battle.Physics.TowerFireRadiusMult), new FixedVector(FixedNumber.D(ConstantTable.C(45196)), FixedNumber.D(ConstantTable.C(45200)), FixedNumber.C(shooter.Height, Global.Consts.Battle.Physics.TowerFireHeightMult))));
            this.Balistics = new ProjectileFlight(launchPos, targetPos, speed);
        }
        
        public GameObject ProjectileModel {
            get {
                return this.projectileModel;
            }
            private set {
                this.projectileModel = value;
            }
        }
        
        public ProjectileFlight Balistics {
            get {
                return this.balistics;
            }
            private set {
                this.balistics = value;
            }
        }
        
        public ESide Side {
            get {
                return this.side;
            }
            private set {
                this.side = value;
            }
        }
        
        public FixedNumber PoisonDamage {
            get {
                return this.poisonDamage;
            }
            private set {
                this.poisonDamage = value;
            }
        }
        
        public FixedNumber ImpactDamage {
            get {
                return this.impactDamage;
            }
            private set {
                this.impactDamage = value;
            }
        }
        
        /// <summary>
        /// The public setter lets ProjectileManager.ClearTarget null this. A null target stops
        /// re-aiming in Advance and sends ResolveImpact to its nearest-enemy search.
        /// </summary>
        public Target TargetModel {
            get {
                return this.targetModel;
            }
            set {
                this.targetModel = value;
            }
        }
        
        public bool Exploded {
            get {
                return this.exploded;
            }
            protected set {
                this.exploded = value;
            }
        }
        
        public EProjectile Type {
            get {
                return this.type;
            }
            private set {
                this.type = value;
            }
        }
        
        /// <summary>
        /// The projectile aims at the target's position with its z component shifted by a table
        /// share of the target's Height, not at its base point.
        /// </summary>
        protected FixedVector GetTargetPosition(Target target) {
            FixedVector position = ((WorldObject)target).N;
            position.z = FixedNumber.E(position.z, FixedNumber.D(target.Height, FixedNumber.D(ConstantTable.C(45164))));
            return position;
        }
        
        /// <summary>
        /// Case labels are offsets from a table base. Offsets 0 and 3 share one result, and 5 and 8
        /// share another. 4 and 9 each have their own result, and any other offset, including
        /// negative ones, falls to the default. For example, base plus 8 returns the same kind as
        /// base plus 5.
        /// </summary>
        public static EProjectile ChooseProjectileKind(Target shooter) {
            LevelObject building = ((LevelObject)(shooter));
            ELevelObj kind = building.N;
            switch (((int)kind) - ConstantTable.C(45168)) {
                case 0:
                case 3:
                    return (EProjectile)ConstantTable.C(45172);
                case 4:
                    return (EProjectile)ConstantTable.C(45176);
                case 5:
                case 8:
                    return (EProjectile)ConstantTable.C(45180);
                case 9:
                    return (EProjectile)ConstantTable.C(45184);
                default:
                    return (EProjectile)ConstantTable.C(45188);
            }
        }
        
        /// <summary>
        /// The flight advances even after Exploded is set; only re-aiming and the transform updates
        /// stop. Only WarriorView targets are followed, so a building target keeps the aim point
        /// set at construction.
        /// </summary>
        public void Advance(FixedNumber elapsed) {
            this.Balistics.Advance(elapsed);
            if ((this.Exploded == false)) {
                if ((this.TargetModel is WarriorView)) {
                    this.Balistics.SetTarget(this.GetTargetPosition(this.TargetModel));
                }
                // The components are passed as x, z, y, so z becomes the middle component
                // of the Unity position.
                this.ProjectileModel.transform.position = new FixedVector(this.Balistics.Position.x, this.Balistics.Position.z, this.Balistics.Position.y).C();
                this.ProjectileModel.transform.rotation = Quaternion.Euler(this.Balistics.Rotation.C());
            }
        }
    }
}

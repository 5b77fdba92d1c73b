/*
 * Launches a projectile from a tower toward a target model: picks the projectile kind from the
 * tower, instantiates its prefab and hands a start and target point to a Balistics object. Each
 * Update advances the balistics, re-aims at a WarriorModel target and copies position and rotation
 * to the Unity object until the projectile has exploded. Impact reports the arrival once.
 */
using System;
using Random = System.Random;
using Object = UnityEngine.Object;
using UnityEngine;

public class Projectile
{
    public Projectile(GameObject[] allProjectilePrefabs, Model tower, Model targetModel,
                      FixedPoint fHorizontalSpeed, FixedPoint fImpactDamage, FixedPoint fPoisonDamage, FixedPoint fSplashDamage)
    {
        Side = tower.Side;
        Type = GetProjectileType(tower);
        ImpactDamage = fImpactDamage;
        PoisonDamage = fPoisonDamage;
        SplashDamage = fSplashDamage;

        // Prefabs are indexed by the EProjectile value, so the array order must match that enum,
        // Unknown included.
        this.ProjectileModel = (GameObject)Object.Instantiate(allProjectilePrefabs[(int) Type]);

        //Get the model
        TargetModel = targetModel;

        //Get the target pos
        FixedVector3 vTargetPos = GetTargetPos(targetModel);

        //Get our pos, make sure we don't hit ourself
        FixedVector3 vStartPos = tower.Position;
        FixedVector3 vToTarget = vTargetPos - vStartPos;
        // Pushes the start out along the firing direction by the tower radius times a multiplier
        // and raises it by a share of the tower height.
        vStartPos += vToTarget.normalized * tower.Radius * Global.Consts.Battle.Physics.TowerFireRadiusMult
                   + new FixedVector3(0, 0, tower.Height * Global.Consts.Battle.Physics.TowerFireHeightMult);

        this.Balistics = new Balistics(vStartPos, vTargetPos, fHorizontalSpeed);
    }

    public GameObject ProjectileModel { get; private set; }

    public Balistics Balistics { get; private set; }

    public ESide Side { get; private set; }

    public FixedPoint PoisonDamage { get; private set; }
    public FixedPoint ImpactDamage { get; private set; }
    public FixedPoint SplashDamage { get; private set; }
    public Model TargetModel { get; set; }
    public bool Exploded { get; protected set; }
    public EProjectile Type { get; private set; }

    protected FixedVector3 GetTargetPos(Model targetModel)
    {
        FixedVector3 fVector3 = targetModel.Position;
        // Aims at the middle of the target's height rather than its base.
        fVector3.z += (targetModel.Height / 2);

        return fVector3;
    }

    public static EProjectile GetProjectileType(Model tower)
    {
        // The tower must be a LevelObjModel or the cast throws InvalidCastException. Castle shares
        // the arrow and MainCamp the spear; any other object gives Unknown.
        switch (((LevelObjModel) tower).LevelObj)
        {
            case ELevelObj.Castle:
            case ELevelObj.GuardTower:
                return EProjectile.GuardTowerArrow;
            case ELevelObj.CannonTower:
                return EProjectile.CannonTowerBall;
            case ELevelObj.MainCamp:
            case ELevelObj.ScoutTower:
                return EProjectile.ScoutTowerSpear;
            case ELevelObj.PoisonTower:
                return EProjectile.PoisonTowerDart;
            default:
                return EProjectile.Unknown;
        }
    }

    public bool Impact()
    {
        // True on the first call made once the balistics phase is at its maximum; Exploded then
        // latches, so later calls return false.
        bool bImpact = !Exploded && this.Balistics.Phase.IsAtMax();
        Exploded |= bImpact;
        return bImpact;
    }

    public void Update(FixedPoint fDeltaTime)
    {
        // Balistics advance even after the explosion; only re-aiming and the transform copy stop.
        this.Balistics.Update(fDeltaTime);

        if (!Exploded)
        {
            // Only warriors are followed as they move; other targets keep the aim taken at launch.
            if (TargetModel is WarriorModel)
                this.Balistics.SetTargetPos(GetTargetPos(TargetModel));

            // Swaps y and z so the game's vertical z becomes Unity's up axis y.
            ProjectileModel.transform.position = (new FixedVector3(this.Balistics.Position.x, this.Balistics.Position.z, this.Balistics.Position.y)).ToVector3();
            ProjectileModel.transform.rotation = Quaternion.Euler(this.Balistics.Rotation.ToVector3());

        }
    }

}

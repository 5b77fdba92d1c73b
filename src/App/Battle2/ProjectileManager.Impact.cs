namespace App.Battle2
{
    public sealed partial class ProjectileManager
    {
        /// <summary>
        /// A warrior hit: the projectile's poison is added to the warrior's, then the impact damage
        /// is dealt from the launch position.
        /// </summary>
        protected void C(WarriorView warrior, Projectile projectile)
        {
            WarriorSoul soul = warrior.Soul;
            soul.PoisonDamage = soul.PoisonDamage + projectile.PoisonDamage;
            soul.D(projectile.Balistics.LaunchPos, projectile.ImpactDamage);
        }

        public void C(LevelObject tower, Target target, FixedNumber impactDamage, FixedNumber poisonDamage)
        {
            this.FireProjectile(tower, target, impactDamage, poisonDamage);
        }
    }
}

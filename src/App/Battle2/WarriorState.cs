/*
 * Mutable record of one warrior's kind, health, experience, level, home object, poison damage,
 * summoned flag and multipliers. IsDead is the only derived value, computed from HealthNow on each
 * read.
 */
namespace App.Battle2
{
    using UnityEngine;

    public sealed partial class WarriorState
    {
        private EWarrior warrior;
        private Measure healthNow;
        private Measure healthMax;
        private int experienceNow;
        private int experienceMax;
        private int level;
        private LevelObject home;
        private Measure poisonDamage;
        private bool summoned;
        private Measure customScaleMult;
        private Measure customDamageMult;
        private Measure customHealthMult;
        private Measure healAtHome;

        /// <summary>
        /// Sets the kind, level, the three custom multipliers and HealAtHome. The other fields keep
        /// their defaults, so experience starts at 0, Summoned at false and Home at null.
        /// HealAtHome starts from AllWarriorsHealHP and can then be changed per instance.
        /// </summary>
        public WarriorState()
        {
            this.Warrior = (EWarrior) ConstLookup.C(49568);
            this.Level = ConstLookup.C(49572);
            this.CustomScaleMult = Measure.D(ConstLookup.csv(49576));
            this.CustomDamageMult = Measure.D(ConstLookup.csv(49580));
            this.CustomHealthMult = Measure.D(ConstLookup.csv(49584));
            this.HealAtHome = Measure.D(Global.Consts.Battle.Warriors.AllWarriorsHealHP);
        }

        public EWarrior Warrior
        {
            get
            {
                return this.warrior;
            }
            set
            {
                this.warrior = value;
            }
        }
        /// <summary>
        /// No setter here clamps or cross-checks values, so HealthNow can exceed HealthMax and
        /// ExperienceNow can exceed ExperienceMax.
        /// </summary>
        public Measure HealthNow
        {
            get
            {
                return this.healthNow;
            }
            set
            {
                this.healthNow = value;
            }
        }
        public Measure HealthMax
        {
            get
            {
                return this.healthMax;
            }
            set
            {
                this.healthMax = value;
            }
        }
        /// <summary>
        /// ExperienceNow and ExperienceMax are independent ints; reaching ExperienceMax does not
        /// change Level in this class.
        /// </summary>
        public int ExperienceNow
        {
            get
            {
                return this.experienceNow;
            }
            set
            {
                this.experienceNow = value;
            }
        }
        public int ExperienceMax
        {
            get
            {
                return this.experienceMax;
            }
            set
            {
                this.experienceMax = value;
            }
        }
        public int Level
        {
            get
            {
                return this.level;
            }
            set
            {
                this.level = value;
            }
        }
        /// <summary>
        /// Stays null until a caller assigns it; this class never sets it.
        /// </summary>
        public LevelObject Home
        {
            get
            {
                return this.home;
            }
            set
            {
                this.home = value;
            }
        }
        /// <summary>
        /// Stored as given; this class does not apply it anywhere.
        /// </summary>
        public Measure PoisonDamage
        {
            get
            {
                return this.poisonDamage;
            }
            set
            {
                this.poisonDamage = value;
            }
        }

        public bool Summoned
        {
            get
            {
                return this.summoned;
            }
            set
            {
                this.summoned = value;
            }
        }

        /// <summary>
        /// Each of the three custom multipliers starts from its own looked-up constant and can be
        /// set freely afterwards.
        /// </summary>
        public Measure CustomScaleMult
        {
            get
            {
                return this.customScaleMult;
            }
            set
            {
                this.customScaleMult = value;
            }
        }

        public Measure CustomDamageMult
        {
            get
            {
                return this.customDamageMult;
            }
            set
            {
                this.customDamageMult = value;
            }
        }

        public Measure CustomHealthMult
        {
            get
            {
                return this.customHealthMult;
            }
            set
            {
                this.customHealthMult = value;
            }
        }

        public Measure HealAtHome
        {
            get
            {
                return this.healAtHome;
            }
            set
            {
                this.healAtHome = value;
            }
        }

        /// <summary>
        /// Measure.H compares HealthNow with a looked-up constant on every read, so assigning
        /// HealthNow changes the result immediately.
        /// </summary>
        public bool IsDead
        {
            get
            {
                return Measure.H(this.HealthNow, Measure.D(ConstLookup.C(49564)));
            }
        }
    }
}

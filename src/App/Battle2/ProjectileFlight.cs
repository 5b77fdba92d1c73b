/*
 * Models a projectile's arc from a launch point to a target and how long it stays active.
 * SetTarget derives the horizontal vector, the flight time from horizontal speed, the vertical
 * launch speed under projectile gravity, and a total time that runs past impact by the tail length
 * divided by speed. Advance accumulates elapsed time, turns it into clamped progress on the shared
 * timer, places the projectile with ComputePosition, and aims Rotation at a point slightly further
 * along the arc.
 */
namespace App.Battle2
{
    using System;

    public sealed partial class ProjectileFlight
    {
        /// <summary>
        /// timer.C holds flight progress, written by Advance and clamped to the range 0 to 1.
        /// </summary>
        private readonly AnimationTimer timer = new AnimationTimer();
        private Measure time;
        private Measure projectileFlyTime;
        private Measure totalTime;
        private Measure horizontalSpeed;
        private Measure verticalSpeed;
        private Position3 horizontalVector;
        private Position3 launchPos;
        private Position3 targetPos;
        private Position3 position;
        private Position3 rotation;

        /// <summary>
        /// LaunchPos and HorizontalSpeed must be set before SetTarget, because SetTarget reads
        /// both.
        /// </summary>
        public ProjectileFlight(Position3 launch, Position3 target, Measure speed)
        {
            this.LaunchPos = launch;
            this.HorizontalSpeed = speed;
            this.SetTarget(target);
        }

        public AnimationTimer Timer
        {
            get
            {
                return this.timer;
            }
        }

        public Measure Time
        {
            get
            {
                return this.time;
            }
            private set
            {
                this.time = value;
            }
        }
        public Measure ProjectileFlyTime
        {
            get
            {
                return this.projectileFlyTime;
            }
            private set
            {
                this.projectileFlyTime = value;
            }
        }
        public Measure TotalTime
        {
            get
            {
                return this.totalTime;
            }
            private set
            {
                this.totalTime = value;
            }
        }
        public Measure HorizontalSpeed
        {
            get
            {
                return this.horizontalSpeed;
            }
            private set
            {
                this.horizontalSpeed = value;
            }
        }
        public Measure VerticalSpeed
        {
            get
            {
                return this.verticalSpeed;
            }
            set
            {
                this.verticalSpeed = value;
            }
        }
        public Position3 HorizontalVector
        {
            get
            {
                return this.horizontalVector;
            }
            private set
            {
                this.horizontalVector = value;
            }
        }
        public Position3 LaunchPos
        {
            get
            {
                return this.launchPos;
            }
            private set
            {
                this.launchPos = value;
            }
        }
        public Position3 TargetPos
        {
            get
            {
                return this.targetPos;
            }
            private set
            {
                this.targetPos = value;
            }
        }
        public Position3 Position
        {
            get
            {
                return this.position;
            }
            set
            {
                this.position = value;
            }
        }

        public Position3 Rotation
        {
            get
            {
                return this.rotation;
            }
            set
            {
                this.rotation = value;
            }
        }

        /// <summary>
        /// Compares against TotalTime rather than ProjectileFlyTime, so the flight counts as
        /// unfinished while the tail plays out after impact.
        /// </summary>
        public bool IsFinished
        {
            get
            {
                return (this.Time >= this.TotalTime);
            }
        }

        /// <summary>
        /// Scales progress back to seconds; x and y move linearly along HorizontalVector, and the
        /// height offset is VerticalSpeed times t minus gravity times t squared times a looked-up
        /// factor.
        /// </summary>
        public Position3 ComputePosition(Measure progress)
        {
            Measure flightTime = progress * this.ProjectileFlyTime;
            return ((this.LaunchPos + (this.HorizontalVector * progress)) + new Position3(Measure.D(ConstLookup.C(49636)), Measure.D(ConstLookup.C(49640)), (this.VerticalSpeed * flightTime) - (((Global.Consts.Battle.Physics.GravityForProjectiles * flightTime) * flightTime) * Measure.D(ConstLookup.csv(49644)))));
        }

        public void SetTarget(Position3 target)
        {
            this.TargetPos = target;
            this.HorizontalVector = new Position3(target.x, target.y, Measure.D(ConstLookup.C(49648))) - new Position3(this.LaunchPos.x, this.LaunchPos.y, Measure.D(ConstLookup.C(49652)));
            this.ProjectileFlyTime = this.HorizontalVector.G() / this.HorizontalSpeed;
            // The second term lowers the launch speed by the height drop per second; for example,
            // a launch 3 units above the target with a 2 s flight subtracts 1.5.
            this.VerticalSpeed = ((Global.Consts.Battle.Physics.GravityForProjectiles * this.ProjectileFlyTime) * Measure.D(ConstLookup.csv(49656))) - ((this.LaunchPos.z - target.z) / this.ProjectileFlyTime);
            // Extends the lifetime by the tail length over speed; for example, a tail length of 6
            // at speed 3 adds 2 s.
            this.TotalTime = this.ProjectileFlyTime + ((Global.Consts.Battle.Particles.ProjectilesTail.TailSecondDist + (Global.Consts.Battle.Particles.ProjectilesTail.TailNextQuadsLen * Measure.D(Global.Consts.Battle.Particles.ProjectilesTail.Quads))) / this.HorizontalSpeed);
        }

        public void Advance(Measure delta)
        {
            // Time keeps growing past the flight time, but progress is clamped, so Position stays
            // at the arc's end point while the tail finishes.
            this.Time += delta;
            this.timer.C = MathUtil.Clamp01(this.Time / this.ProjectileFlyTime);
            this.Position = this.ComputePosition(this.timer.C);
            // Rotation is updated only when timer.D() returns false; otherwise it keeps its last
            // value.
            if (!this.timer.D())
            {
                // A copy of the current progress is stepped ahead by a looked-up amount so the
                // heading points from the current position toward the next point on the arc.
                AnimationTimer lookAhead = new AnimationTimer(this.timer.C);
                lookAhead.Increment(Measure.D(ConstLookup.csv(49660)), this.ProjectileFlyTime);
                Position3 nextPosition = this.ComputePosition(lookAhead.C);
                this.Rotation = new Position3(Measure.D(ConstLookup.C(49664)), Global.Math.FindRotationAroundZ(this.Position, nextPosition) + Measure.D(ConstLookup.C(49668)), Global.Math.FindRotationVertical(this.Position, nextPosition));
            }
        }
    }
}

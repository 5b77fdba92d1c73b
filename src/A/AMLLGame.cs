using System;

namespace A
{
    public sealed partial class JL : ML
    {
        /// <summary>
        /// Each setting below is the resting state before any transition is started. The three
        /// transitions begin in the state that QM.MAX names.
        /// </summary>
        public JL()
        {
            CameraInclination = ZP.D(XQ.C(49956));
            CameraRotationSpeed = ZP.D(XQ.C(49960));
            CameraRotationTransition = new QM(QM.MAX);
            CameraWatchPoint = CQ.C(UnityEngine.Vector3.zero);
            CameraCenterOffset = CQ.zero;
            CameraSplineStart = CQ.C(UnityEngine.Vector3.zero);
            CameraSplineEnd = CQ.C(UnityEngine.Vector3.zero);
            CameraSplineStartTangent = UnityEngine.Vector2.zero;
            CameraSplineEndTangent = UnityEngine.Vector2.zero;
            CameraZoomSplineOffset = UnityEngine.Vector2.zero;
            CameraCenterTransition = new QM(QM.MAX);
            CameraCenterSpeed = ZP.D(XQ.csv(49964));
            CameraZoomTransition = new QM(QM.MAX);
            CameraZoomSpeed = ZP.D(XQ.csv(49968));
            O = XQ.C(49972) != 0;
        }

        /// <summary>
        /// When set, C turns on mouse-driven rotation, stops the z override on the movement axis,
        /// and skips the border clamp.
        /// </summary>
        public bool CameraCentered
        {
            get { return _CameraCentered; }
            set { _CameraCentered = value; }
        }
        protected bool _CameraCentered;

        /// <summary>
        /// Only read by C, where it skips the ground-border clamp just as CameraCentered does.
        /// </summary>
        public bool CameraPanning
        {
            get { return _CameraPanning; }
			set { _CameraPanning = value; }
        }
        protected bool _CameraPanning;
        /// <summary>
        /// These four flags are rewritten by KeyboardController at the start of each C call and
        /// read right after, so they never outlive one call.
        /// </summary>
        protected bool CameraIsUpPressed;
        protected bool CameraIsDownPressed;
        protected bool CameraIsRightPressed;
        protected bool CameraIsLeftPressed;
        /// <summary>
        /// C tests these with XOR, so only one of the two (not both) triggers the rotation block.
        /// </summary>
        protected bool CameraIsRotatingLeft;
        protected bool CameraIsRotatingRight;
        /// <summary>
        /// Makes C use UpdateSplineCenter instead of UpdateCenterTransition. The spline-centering E
        /// overloads set it.
        /// </summary>
        protected bool CameraIsLerping;
        /// <summary>
        /// This is the rotation amount for the next rotation block in C, not a lasting angle. C
        /// resets it at the end of that block, so each value written by H or the rotation updaters
        /// is applied once.
        /// </summary>
        protected ZP CameraInclination;
        protected ZP CameraRotationSpeed;
        protected float CameraRotationTarget;
        protected bool CameraIsEasingRotation;
        protected float CameraRotationEasing;
        protected QM CameraRotationTransition;
        /// <summary>
        /// Pivot for C's orbit branch: the camera position and look-at point are rebuilt as this
        /// point plus rotated offsets.
        /// </summary>
        protected CQ CameraWatchPoint;
        protected bool CameraIsSplineZoom;
        protected float CameraMouseOffsetX;
        protected float CameraMouseOffsetY;
        protected CQ CameraCenterOffset;
        /// <summary>
        /// Start, end and tangents for UpdateSplineCenter. The start is read from the ground under
        /// a screen point when the spline is armed.
        /// </summary>
        protected CQ CameraSplineStart;
        protected CQ CameraSplineEnd;
        protected UnityEngine.Vector2 CameraSplineStartTangent;
        protected UnityEngine.Vector2 CameraSplineEndTangent;
        protected float CameraPanningX;
        protected float CameraPanningY;
        protected bool CameraUsesPanningOffset;
        protected UnityEngine.Vector2 CameraZoomSplineOffset;
        protected QM CameraCenterTransition;
        protected ZP CameraCenterSpeed;
        protected QM CameraZoomTransition;
        protected ZP CameraZoomSpeed;
        /// <summary>
        /// Last zoom actually applied. The next step divides its new zoom by this value to get a
        /// relative factor.
        /// </summary>
        protected float CameraCurrentZoom;
        protected float CameraTargetZoom;
        protected float CameraZoomExponent;
        /// <summary>
        /// Screen point that is projected to the ground again at every zoom step. The factor is
        /// applied around that ground point.
        /// </summary>
        protected BQ CameraZoomScreenPoint;
        /// <summary>
        /// Gates all three transition updaters in C. Keyboard movement, rotation and the border
        /// clamp run whatever its value.
        /// </summary>
        public bool O;
        protected PB _BattleCamera;

        public QM get_E()
        {
            return CameraCenterTransition;
        }

        public PB BattleCamera
        {
            get { return _BattleCamera; }
            set { _BattleCamera = value; }
        }

        /// <summary>
        /// Projects a screen point through BattleCamera.cte and returns CQ.T of the given point and
        /// that ground point. When cte yields nothing, it returns CQ.zero, so callers that pass the
        /// result to P and CameraWatchPoint get CQ.zero.
        /// </summary>
        public CQ E(CQ point)
        {
            var returnArg = CQ.zero;
            // The same screen point built from ScreenWidth, ScreenHeight and constants appears in
            // both spline-centering E overloads. A change here should be made there too.
            var centerScreen = new BQ(ZP.D(Stage.ScreenWidth / XQ.C(49684)), ZP.D(Stage.ScreenHeight * XQ.csv(49688)));
            var groundVector = BattleCamera.cte(centerScreen);
            var groundPoint = groundVector.HasValue ? new CQ?(CQ.C(groundVector.Value)) : default(CQ?);
            if (groundPoint.HasValue)
            {
                var pointOnGround = groundPoint.Value;
                var offset = point;
                returnArg = CQ.T(offset, pointOnGround);
            }
            return returnArg;
        }

        /// <summary>
        /// Centers on a leader along a spline. If the ZP.E test of speed against a constant holds,
        /// it jumps at once through E(leader). Otherwise it arms the spline from the current ground
        /// point to leader.Position, and UpdateSplineCenter runs it when C sees CameraIsLerping.
        /// </summary>
        public void E(L leader, ZP speed, UnityEngine.Vector2 startTangent, UnityEngine.Vector2 endTangent)
        {
            if (ZP.E(speed, ZP.D(XQ.csv(49692))))
                E(leader);
            else
            {
                var centerScreen = new BQ(ZP.D(Stage.ScreenWidth / XQ.C(49696)), ZP.D(Stage.ScreenHeight * XQ.csv(49700)));
                var groundVector = BattleCamera.cte(centerScreen);
                var groundPoint = groundVector.HasValue ? new CQ?(CQ.C(groundVector.Value)) : default(CQ?);
                // When cte finds no ground point, CameraSplineStart keeps whatever the previous
                // spline left there.
                if (groundPoint.HasValue)
                    CameraSplineStart = groundPoint.Value;
                CameraSplineEnd = leader.Position;
                CameraCenterSpeed = speed;
                // Resetting to QM.MIN restarts the transition, even if one was still running.
                CameraCenterTransition.C = QM.MIN;
                CameraIsLerping = XQ.C(49704) != 0;
                CameraSplineStartTangent = startTangent;
                CameraSplineEndTangent = endTangent;
            }
        }

        /// <summary>
        /// Smooth centering without a spline. CameraCenterOffset takes the full E(leader.Position)
        /// result, and UpdateCenterTransition hands it to the camera piece by piece as the
        /// transition advances.
        /// </summary>
        public void F(L leader, ZP speed)
        {
            if (ZP.E(speed, ZP.D(XQ.csv(49708))))
                E(leader);
            else
            {
                CameraCenterSpeed = speed;
                CameraCenterOffset = E(leader.Position);
                CameraCenterTransition.C = QM.MIN;
            }
        }

        /// <summary>
        /// Immediate centering: the same offset goes to BattleCamera.P and into CameraWatchPoint.
        /// </summary>
        public void E(L leader)
        {
            var footOffset = E(leader.Position);
            BattleCamera.P(footOffset);
            CameraWatchPoint = CQ.U(CameraWatchPoint, footOffset);
        }

        /// <summary>
        /// Same as the leader overload, but aimed at an arbitrary point; the immediate case goes
        /// through CenterOnPoint.
        /// </summary>
        public void E(CQ point, ZP speed, UnityEngine.Vector2 startTangent, UnityEngine.Vector2 endTangent)
        {
            if (ZP.E(speed, ZP.D(XQ.csv(49712))))
                CenterOnPoint(point);
            else
            {
                var centerScreen = new BQ(ZP.D(Stage.ScreenWidth / XQ.C(49716)), ZP.D(Stage.ScreenHeight * XQ.csv(49720)));
                var groundVector = BattleCamera.cte(centerScreen);
                var groundPoint = groundVector.HasValue ? new CQ?(CQ.C(groundVector.Value)) : default(CQ?);
                if (groundPoint.HasValue)
                    CameraSplineStart = groundPoint.Value;
                CameraSplineEnd = point;
                CameraCenterSpeed = speed;
                CameraCenterTransition.C = QM.MIN;
                CameraIsLerping = XQ.C(49724) != 0;
                CameraSplineStartTangent = startTangent;
                CameraSplineEndTangent = endTangent;
            }
        }

        public void F(CQ point, ZP speed)
        {
            if (ZP.E(speed, ZP.D(XQ.csv(49728))))
                CenterOnPoint(point);
            else
            {
                CameraCenterSpeed = speed;
                CameraCenterOffset = E(point);
                CameraCenterTransition.C = QM.MIN;
            }
        }

        /// <summary>
        /// F must run first, since it resets the center transition. The panning fields are then set
        /// on top.
        /// </summary>
        public void G(CQ point, ZP speed, float panningX, float panningY)
        {
            F(point, speed);
            CameraUsesPanningOffset = XQ.C(49732) != 0;
            CameraPanningX = panningX;
            CameraPanningY = panningY;
        }

        /// <summary>
        /// Besides direct callers, UpdateSplineCenter calls this on every step with the spline's
        /// current point.
        /// </summary>
        public void CenterOnPoint(CQ point)
        {
            var footOffset = E(point);
            BattleCamera.P(footOffset);
            CameraWatchPoint = CQ.U(CameraWatchPoint, footOffset);
        }

        /// <summary>
        /// Because C clears CameraInclination after using it, an angle set here rotates the camera
        /// only once.
        /// </summary>
        public void H(CQ watchPoint, ZP angle)
        {
            CameraInclination = angle;
            CameraWatchPoint = watchPoint;
        }

        /// <summary>
        /// The immediate case passes watchPoint and angle through CQ.C and ZP.D conversions before
        /// H. The timed case stores angle as CameraRotationTarget for the rotation updaters.
        /// </summary>
        public void F(CQ watchPoint, ZP angle, ZP speed)
        {
            if (ZP.E(speed, ZP.D(XQ.csv(49736))))
                H(CQ.C(watchPoint.C()), ZP.D(angle.ToFloat()));
            else
            {
                CameraRotationSpeed = speed;
                CameraWatchPoint = watchPoint;
                CameraRotationTarget = angle.ToFloat();
                CameraRotationTransition.C = QM.MIN;
            }
        }

        /// <summary>
        /// The easing fields are read only by UpdateEasedRotation, which C picks when
        /// CameraIsEasingRotation is set.
        /// </summary>
        public void I(CQ watchPoint, ZP angle, ZP speed, ZP easing)
        {
            F(watchPoint, angle, speed);
            CameraRotationEasing = easing.ToFloat();
            CameraIsEasingRotation = XQ.C(49740) != 0;
        }

        /// <summary>
        /// Scales CameraCenterOffset by a factor computed from transition.C, a weight and several
        /// constants. Calling it at two points of the transition gives two samples of the same
        /// curve.
        /// </summary>
        protected CQ CenterOffsetAt(QM transition)
        {
            var eased = ZP.F(ZP.D(XQ.csv(49744)), ZP.C(ZP.F(ZP.D(XQ.csv(49748)), transition.C), ZP.F(ZP.D(XQ.csv(49752)), transition.C)));
            var weight = ZP.D(XQ.csv(49756));
            var factor = ZP.E(ZP.C(transition.C, ZP.F(ZP.D(XQ.csv(49760)), weight)), ZP.C(eased, weight));
            return CQ.J(CameraCenterOffset, factor);
        }

        /// <summary>
        /// Samples CenterOffsetAt before and after one Increment and applies the CQ.T of the two
        /// samples, so each call moves by the step between them. The same value goes to both
        /// BattleCamera.P and CameraWatchPoint.
        /// </summary>
        protected void UpdateCenterTransition(ZP t)
        {
            if (!CameraCenterTransition.D())
            {
                var before = CenterOffsetAt(CameraCenterTransition);
                CameraCenterTransition.Increment(t, CameraCenterSpeed);
                var after = CenterOffsetAt(CameraCenterTransition);
                var offset = CQ.T(after, before);
                BattleCamera.P(offset);
                CameraWatchPoint = CQ.U(CameraWatchPoint, offset);
            }
        }

        /// <summary>
        /// Applies zoom as a relative factor against CameraCurrentZoom and then stores the new
        /// zoom. For example, zooms of 1.2 then 1.5 from a start of 1 give factors 1.2 and 1.25,
        /// whose product is 1.5, the final over the starting zoom.
        /// </summary>
        protected void UpdateZoom(ZP t)
        {
            if (CameraZoomTransition.D())
                return;
            CameraZoomTransition.Increment(t, CameraZoomSpeed);
            var groundVector = BattleCamera.cte(CameraZoomScreenPoint);
            var groundPoint = groundVector.HasValue ? new CQ?(CQ.C(groundVector.Value)) : default(CQ?);
            // If this return is taken, the transition has already advanced but CameraCurrentZoom
            // is unchanged. The next applied factor is therefore still measured from the last zoom
            // actually applied.
            if ((groundPoint.HasValue ? 1 : 0) == XQ.C(49764))
                return;
            // The exponent shapes the curve: with InvValue 0.5 and exponent 2, Mathf.Pow gives
            // 0.25.
            float progress = XQ.csv(49768) - UnityEngine.Mathf.Pow(CameraZoomTransition.InvValue.ToFloat(), CameraZoomExponent);
            // Mathf.Lerp clamps progress to the range 0 to 1, so zoom stays between the constant
            // and CameraTargetZoom.
            float zoom = UnityEngine.Mathf.Lerp(XQ.csv(49772), CameraTargetZoom, progress);
            var factor = ZP.D(zoom / CameraCurrentZoom);
            BattleCamera.N(factor, CQ.C(CQ.D(groundPoint.Value)));
            CameraCurrentZoom = zoom;
        }

        /// <summary>
        /// Same relative-factor scheme as UpdateZoom, but the zoom follows GetSpline with inner
        /// control values moved by CameraZoomSplineOffset. CameraZoomExponent plays no part here.
        /// </summary>
        protected void UpdateSplineZoom(ZP t)
        {
            if (CameraZoomTransition.D())
                return;
            CameraZoomTransition.Increment(t, CameraZoomSpeed);
            var groundVector = BattleCamera.cte(CameraZoomScreenPoint);
            var groundPoint = groundVector.HasValue ? new CQ?(CQ.C(groundVector.Value)) : default(CQ?);
            if ((groundPoint.HasValue ? 1 : 0) == XQ.C(49776))
                return;
            float zoom = Global.Math.GetSpline(XQ.csv(49780), XQ.csv(49784) + CameraZoomSplineOffset.x, CameraTargetZoom + CameraZoomSplineOffset.y, CameraTargetZoom, CameraZoomTransition.C.ToFloat());
            var factor = ZP.D(zoom / CameraCurrentZoom);
            BattleCamera.N(factor, CQ.C(CQ.D(groundPoint.Value)));
            CameraCurrentZoom = zoom;
        }

        /// <summary>
        /// Interpolates toward CameraRotationTarget before and after one Increment.
        /// CameraInclination is built from both values through ZP.F, so C applies only what this
        /// call produced.
        /// </summary>
        protected void UpdateRotation(ZP t)
        {
            if (CameraRotationTransition.D())
                return;
            var before = EQ.Lerp(ZP.D(XQ.C(49788)), ZP.D(CameraRotationTarget), CameraRotationTransition.C);
            CameraRotationTransition.Increment(t, CameraRotationSpeed);
            CameraInclination = ZP.F(EQ.Lerp(ZP.D(XQ.C(49792)), ZP.D(CameraRotationTarget), CameraRotationTransition.C), before);
        }

        /// <summary>
        /// Same pattern as UpdateRotation, but the transition value goes through EQ.Pow with
        /// CameraRotationEasing. Both samples use the same easing, so they stay on one curve.
        /// </summary>
        protected void UpdateEasedRotation(ZP t)
        {
            if (CameraRotationTransition.D())
            {
                // Once the transition is done, this resets the easing flag, so later C calls use
                // UpdateRotation.
                CameraIsEasingRotation = XQ.C(49796) != 0;
                return;
            }
            var eased = EQ.Pow(CameraRotationTransition.C, ZP.D(CameraRotationEasing));
            var before = EQ.Lerp(ZP.D(XQ.C(49800)), ZP.D(CameraRotationTarget), eased);
            CameraRotationTransition.Increment(t, CameraRotationSpeed);
            eased = EQ.Pow(CameraRotationTransition.C, ZP.D(CameraRotationEasing));
            CameraInclination = ZP.F(EQ.Lerp(ZP.D(XQ.C(49804)), ZP.D(CameraRotationTarget), eased), before);
        }

        /// <summary>
        /// Starts a zoom with constant speed and exponent. CameraCurrentZoom is reset to a
        /// constant, so factors are measured from a fresh base.
        /// </summary>
        public void E(float targetZoom, BQ screenPoint)
        {
            CameraZoomTransition.C = QM.MIN;
            CameraCurrentZoom = XQ.csv(49808);
            CameraTargetZoom = targetZoom;
            CameraZoomSpeed = ZP.D(XQ.C(49812));
            CameraZoomScreenPoint = screenPoint;
            CameraZoomExponent = XQ.csv(49816);
            CameraIsSplineZoom = XQ.C(49820) != 0;
        }

        /// <summary>
        /// Like the overload above, but the caller sets speed and exponent. The path between
        /// UpdateZoom and UpdateSplineZoom is still chosen by a constant.
        /// </summary>
        public void E(float targetZoom, ZP speed, float exponent, BQ screenPoint)
        {
            CameraZoomTransition.C = QM.MIN;
            CameraCurrentZoom = XQ.csv(49824);
            CameraTargetZoom = targetZoom;
            CameraZoomSpeed = speed;
            CameraZoomScreenPoint = screenPoint;
            CameraZoomExponent = exponent;
            CameraIsSplineZoom = XQ.C(49828) != 0;
        }

        /// <summary>
        /// Spline variant: CameraZoomExponent is left as it was, since UpdateSplineZoom does not
        /// read it.
        /// </summary>
        public void E(float targetZoom, ZP speed, BQ screenPoint, UnityEngine.Vector2 splineOffset)
        {
            CameraZoomTransition.C = QM.MIN;
            CameraCurrentZoom = XQ.csv(49832);
            CameraTargetZoom = targetZoom;
            CameraZoomSpeed = speed;
            CameraZoomScreenPoint = screenPoint;
            CameraIsSplineZoom = XQ.C(49836) != 0;
            CameraZoomSplineOffset = splineOffset;
        }

        /// <summary>
        /// Picks the nearer of ZoomDistance1 and ZoomDistance2 to cdzd, the magnitude of
        /// CQ.T(Position, get_O()). One ZP.G test chooses both distance and time, so ZoomDistance1
        /// always pairs with SlowZoomInTime and ZoomDistance2 with SlowZoomOutTime. With cdzd 12
        /// and a chosen distance of 10, targetZoom is 1.2.
        /// </summary>
        public void E(BQ screenPoint)
        {
            float cdzd = CQ.T(BattleCamera.Position, BattleCamera.get_O()).C().magnitude;
            var first = EQ.Abs(ZP.D(cdzd - Global.Consts.Battle.Camera.ZoomDistance1));
            var last = EQ.Abs(ZP.D(cdzd - Global.Consts.Battle.Camera.ZoomDistance2));
            float targetZoomDistance = !ZP.G(first, last) ? Global.Consts.Battle.Camera.ZoomDistance1 : Global.Consts.Battle.Camera.ZoomDistance2;
            var zoomTime = ZP.D(!ZP.G(first, last) ? Global.Consts.Battle.Camera.SlowZoomInTime : Global.Consts.Battle.Camera.SlowZoomOutTime);
            float RSpeed = cdzd / targetZoomDistance;
            float RSpExponent = Global.Consts.Battle.Camera.ZoomAcceleration;
            E(RSpeed, zoomTime, RSpExponent, screenPoint);
        }

        /// <summary>
        /// Each axis goes through GetSpline with four values: start, start with its tangent added
        /// via ZP.E, end with its tangent added, and end. The result is applied as an absolute
        /// recenter through CenterOnPoint.
        /// </summary>
        protected void UpdateSplineCenter(ZP t)
        {
            if (CameraCenterTransition.D())
                CameraIsLerping = XQ.C(49840) != 0;
            CameraCenterTransition.Increment(t, CameraCenterSpeed);
            var point = CQ.zero;
            // Only x and y are set, so point.z stays as CQ.zero gave it.
            point.x = Global.Math.GetSpline(CameraSplineStart.x, ZP.E(CameraSplineStart.x, ZP.D(CameraSplineStartTangent.x)), ZP.E(CameraSplineEnd.x, ZP.D(CameraSplineEndTangent.x)), CameraSplineEnd.x, CameraCenterTransition.C);
            point.y = Global.Math.GetSpline(CameraSplineStart.y, ZP.E(CameraSplineStart.y, ZP.D(CameraSplineStartTangent.y)), ZP.E(CameraSplineEnd.y, ZP.D(CameraSplineEndTangent.y)), CameraSplineEnd.y, CameraCenterTransition.C);
            CenterOnPoint(point);
        }

        /// <summary>
        /// Refreshes key flags and mouse offsets each C call. Key codes and screen divisors come
        /// from constants. The X offset is negated and the Y offset is not.
        /// </summary>
        protected void KeyboardController(ZP t)
        {
            if (UnityEngine.Input.GetKeyDown((UnityEngine.KeyCode)XQ.C(49844)))
                _CameraCentered = (_CameraCentered ? 1 : 0) == XQ.C(49848);
            CameraIsUpPressed = UnityEngine.Input.GetKey((UnityEngine.KeyCode)XQ.C(49852));
            CameraIsDownPressed = UnityEngine.Input.GetKey((UnityEngine.KeyCode)XQ.C(49856));
            CameraIsRightPressed = UnityEngine.Input.GetKey((UnityEngine.KeyCode)XQ.C(49860));
            CameraIsLeftPressed = UnityEngine.Input.GetKey((UnityEngine.KeyCode)XQ.C(49864));
            CameraMouseOffsetX = -(Stage.ScreenWidth / XQ.C(49868) - UnityEngine.Input.mousePosition.x);
            CameraMouseOffsetY = Stage.ScreenHeight / XQ.C(49872) - UnityEngine.Input.mousePosition.y;
        }

        /// <summary>
        /// Transitions run first, then input, so manual movement and rotation apply on top of the
        /// frame's transition step.
        /// </summary>
        public override void C(ZP t)
        {
            if (O)
            {
                if (CameraIsLerping)
                    UpdateSplineCenter(t);
                else
                    UpdateCenterTransition(t);
                if (CameraIsSplineZoom)
                    UpdateSplineZoom(t);
                else
                    UpdateZoom(t);
                if (CameraIsEasingRotation)
                    UpdateEasedRotation(t);
                else
                    UpdateRotation(t);
            }
            KeyboardController(t);
            var movingSpeed = ZP.D(XQ.csv(49876));
            var movingVector = CQ.zero;
            var cameraPlaneVector = CQ.T(BattleCamera.get_O(), BattleCamera.Position);
            // Outside centered mode, the z of the movement axis is replaced before Normalize, so
            // the camera's own z offset does not enter it.
            if (!_CameraCentered)
                cameraPlaneVector.z = ZP.D(XQ.csv(49880));
            cameraPlaneVector.Normalize();
            // rotatedUpArrow serves both as the forward and back movement axis and as the second
            // rotation axis below.
            var rotatedUpArrow = CQ.Cross(cameraPlaneVector, BattleCamera.get_N());
            if (CameraIsUpPressed)
                movingVector = CQ.T(movingVector, rotatedUpArrow);
            if (CameraIsDownPressed)
                movingVector = CQ.U(movingVector, rotatedUpArrow);
            if (CameraIsRightPressed)
                movingVector = CQ.U(movingVector, cameraPlaneVector);
            if (CameraIsLeftPressed)
                movingVector = CQ.T(movingVector, cameraPlaneVector);
            // Position and look-at point get the same movingVector, scaled by movingSpeed and t.
            // Opposite keys held together each contribute one term.
            if (ZP.H(movingVector.SqrMagnitude(), ZP.D(XQ.C(49884))))
            {
                movingVector.Normalize();
                movingVector = CQ.J(movingVector, ZP.C(movingSpeed, t));
                BattleCamera.Position = CQ.U(BattleCamera.Position, movingVector);
                BattleCamera.set_O(CQ.U(BattleCamera.get_O(), movingVector));
            }
            // Three triggers: a CameraInclination test against a constant, exactly one rotate
            // flag, or centered mode with a non-constant mouse offset.
            if (ZP.D(CameraInclination, ZP.D(XQ.C(49888))) || CameraIsRotatingLeft ^ CameraIsRotatingRight || _CameraCentered && (CameraMouseOffsetX != XQ.csv(49892) || CameraMouseOffsetY != XQ.csv(49896)))
            {
                var zoomSpeedZ = ZP.D(XQ.csv(49900));
                var currentMouseOffset = CQ.T(BattleCamera.get_O(), BattleCamera.Position);
                var directionToFocus = CQ.T(BattleCamera.get_O(), CameraWatchPoint);
                var directionToLeader = CQ.T(BattleCamera.Position, CameraWatchPoint);
                var cameraSpeedX = ZP.D(XQ.csv(49904));
                var cameraSpeedY = ZP.D(XQ.csv(49908));
                if (CameraIsRotatingLeft)
                    cameraSpeedX = ZP.F(cameraSpeedX, ZP.C(zoomSpeedZ, t));
                if (CameraIsRotatingRight)
                    cameraSpeedX = ZP.E(cameraSpeedX, ZP.C(zoomSpeedZ, t));
                // In centered mode the mouse offsets, scaled by offsetToFix, zoomSpeedZ and t, add
                // to both rotation amounts. The offsets are then reset so each reading is used
                // once.
                if (_CameraCentered)
                {
                    cameraSpeedX = ZP.C(cameraSpeedX, ZP.D(XQ.csv(49912)));
                    var offsetToFix = ZP.D(XQ.csv(49916));
                    cameraSpeedX = ZP.F(cameraSpeedX, ZP.C(ZP.C(ZP.C(ZP.D(CameraMouseOffsetX), offsetToFix), zoomSpeedZ), t));
                    cameraSpeedY = ZP.F(cameraSpeedY, ZP.C(ZP.C(ZP.C(ZP.D(CameraMouseOffsetY), offsetToFix), zoomSpeedZ), t));
                    CameraMouseOffsetX = XQ.csv(49920);
                    CameraMouseOffsetY = XQ.csv(49924);
                }
                // In Unity quaternion multiplication the right operand applies first: the turn
                // about rotatedUpArrow by cameraSpeedY, then the turn about the constant axis.
                var castRotationX = UnityEngine.Quaternion.AngleAxis(ZP.E(cameraSpeedX, CameraInclination).ToFloat(), new UnityEngine.Vector3(XQ.csv(49928), XQ.csv(49932), XQ.csv(49936))) * UnityEngine.Quaternion.AngleAxis(cameraSpeedY.ToFloat(), rotatedUpArrow.C());
                // Zero translation and unit scale leave only the rotation, which MultiplyVector
                // applies to direction vectors.
                var rotationQuaternionMatrix = UnityEngine.Matrix4x4.TRS(UnityEngine.Vector3.zero, castRotationX, UnityEngine.Vector3.one);
                currentMouseOffset = CQ.C(rotationQuaternionMatrix.MultiplyVector(currentMouseOffset.C()));
                // In the orbit branch, camera position and look-at point are rebuilt around
                // CameraWatchPoint. Centered mode turns the look-at point around the camera
                // position, and the last case moves the camera around its look-at point.
                if (ZP.D(CameraInclination, ZP.D(XQ.C(49940))))
                {
                    directionToFocus = CQ.C(rotationQuaternionMatrix.MultiplyVector(directionToFocus.C()));
                    directionToLeader = CQ.C(rotationQuaternionMatrix.MultiplyVector(directionToLeader.C()));
                    BattleCamera.Position = CQ.U(CameraWatchPoint, directionToLeader);
                    BattleCamera.set_O(CQ.U(CameraWatchPoint, directionToFocus));
                }
                else if (_CameraCentered)
                    BattleCamera.set_O(CQ.U(BattleCamera.Position, currentMouseOffset));
                else
                    BattleCamera.Position = CQ.T(BattleCamera.get_O(), currentMouseOffset);
                // The reset keeps each CameraInclination value from being applied twice.
                CameraInclination = ZP.D(XQ.C(49944));
            }
            if (!_CameraCentered && !_CameraPanning)
            {
                // Clamps the ground point under a screen point into borders that depend on zoom.
                // Any gap between that point and its clamped copy is applied as a camera move.
                var groundVector = BattleCamera.cte(new BQ(ZP.D(Stage.ScreenWidth / XQ.C(49948)), ZP.D(Stage.ScreenHeight / XQ.C(49952))));
                var groundPoint = groundVector.HasValue ? new CQ?(CQ.C(groundVector.Value)) : default(CQ?);
                if (groundPoint.HasValue)
                {
                    var vms = groundPoint.Value;
                    var maxHeight = CQ.T(BattleCamera.Position, BattleCamera.get_O()).G();
                    // mixerOf relates the G() value from Position and get_O() to the
                    // DistanceToLookAt range. It then weights each border between
                    // CameraBordersLowZoom and CameraBordersHighZoom.
                    var mixerOf = EQ.InverseLerp(ZP.D(Global.Consts.Battle.Camera.DistanceToLookAtMin), ZP.D(Global.Consts.Battle.Camera.DistanceToLookAtMax), maxHeight);
                    var intervalminX = EQ.Lerp(ZP.D(Global.Consts.Battle.Camera.CameraBordersLowZoom.xMin), ZP.D(Global.Consts.Battle.Camera.CameraBordersHighZoom.xMin), mixerOf);
                    var intervalmaxX = EQ.Lerp(ZP.D(Global.Consts.Battle.Camera.CameraBordersLowZoom.xMax), ZP.D(Global.Consts.Battle.Camera.CameraBordersHighZoom.xMax), mixerOf);
                    var intervalminY = EQ.Lerp(ZP.D(Global.Consts.Battle.Camera.CameraBordersLowZoom.yMin), ZP.D(Global.Consts.Battle.Camera.CameraBordersHighZoom.yMin), mixerOf);
                    var intervalmaxY = EQ.Lerp(ZP.D(Global.Consts.Battle.Camera.CameraBordersLowZoom.yMax), ZP.D(Global.Consts.Battle.Camera.CameraBordersHighZoom.yMax), mixerOf);
                    var clampedX = EQ.Clamp(vms.x, intervalminX, intervalmaxX);
                    var clampedY = EQ.Clamp(vms.y, intervalminY, intervalmaxY);
                    var clampedPos = new CQ(clampedX, clampedY, vms.z);
                    // When the point is already inside the borders, offsetToGo is built from two
                    // equal points. The same value is applied to both the camera and
                    // CameraWatchPoint.
                    var offsetToGo = CQ.T(clampedPos, vms);
                    BattleCamera.P(offsetToGo);
                    CameraWatchPoint = CQ.U(CameraWatchPoint, offsetToGo);
                }
            }
        }
    }

    /// <summary>
    /// Adds battle, model and experience data to ML. Subclasses must implement both the per-frame C
    /// and D.
    /// </summary>
    public abstract class LL : ML
    {
        private Battle _Battle;
        private W _Model;
        private int _ExperienceNow;
        private int _ExperienceMax;
        private int _Level;
        public abstract void D(CQ p0, ZP p1);

        protected LL()
        {
            // The starting Level comes from a constant, and experience fields start at int's
            // default of 0.
            this.Level = XQ.C(50936);
        }

        public Battle Battle
        {
            get { return _Battle; }
            protected set { _Battle = value; }
        }
        public W Model
        {
            get { return _Model; }
            protected set { _Model = value; }
        }
        public int ExperienceNow
        {
            get { return _ExperienceNow; }
            set { _ExperienceNow = value; }
        }
        public int ExperienceMax
        {
            get { return _ExperienceMax; }
            set { _ExperienceMax = value; }
        }
        public int Level
        {
            get { return _Level; }
            set { _Level = value; }
        }

        /// <summary>
        /// Reads through Battle.Game. If Battle has not been set, this throws a
        /// NullReferenceException.
        /// </summary>
        protected SharedState get_E()
        {
            return Battle.Game.SharedState;
        }
    }

    /// <summary>
    /// Base for game components: holds Game and God references and declares the abstract C that JL
    /// uses as its per-frame step.
    /// </summary>
    public abstract class ML
    {
        private Game _Game;
        private XI _God;
        public abstract void C(ZP p0);

        protected ML()
        {
        }

        public Game Game
        {
            get { return _Game; }
            set { _Game = value; }
        }
        public XI God
        {
            get { return _God; }
            set { _God = value; }
        }
    }

    public sealed class OL
    {
        private bool _Enabled;
        private bool _IsDown;
        private int _PosX;
        private int _PosY;
        private bool _ClickAttempt;
        private AQ _DisabledClickArea;
        public OL()
        {
            // Whether input starts enabled comes from a constant.
            Enabled = XQ.C(52620) != 0;
        }

        public bool Enabled
        {
            get { return _Enabled; }
            set { _Enabled = value; }
        }
        public bool IsDown
        {
            get { return _IsDown; }
            set { _IsDown = value; }
        }
        public int PosX
        {
            get { return _PosX; }
            private set { _PosX = value; }
        }
        public int PosY
        {
            get { return _PosY; }
            private set { _PosY = value; }
        }

        /// <summary>
        /// Returns the last stored touch position. When no touch is present, Update leaves PosX and
        /// PosY unchanged, so this still reports the previous touch.
        /// </summary>
        public BQ get_C()
        {
            return new BQ(ZP.D(PosX), ZP.D(PosY));
        }
        public bool ClickAttempt
        {
            get { return _ClickAttempt; }
            private set { _ClickAttempt = value; }
        }
        public AQ DisabledClickArea
        {
            get { return _DisabledClickArea; }
            set { _DisabledClickArea = value; }
        }

        /// <summary>
        /// Reads the first touch once a frame (the Game calls it). While disabled, or when the touch
        /// lands in DisabledClickArea, a press only counts as a click attempt and IsDown is left to
        /// whoever drives it.
        /// </summary>
        public void Update()
        {
            UnityEngine.Touch[] touches = UnityEngine.Input.touches;
            bool pressed = touches.Length > 0;
            if (pressed)
                C((int)touches[0].position.x, Stage.ScreenHeight - (int)touches[0].position.y);
            // The blocked test uses the position just stored, or the previous one when no touch is
            // present.
            bool blocked = !Enabled || (DisabledClickArea != null && DisabledClickArea.C(get_C()));
            ClickAttempt = pressed && blocked;
            if (!blocked)
                IsDown = pressed;
        }

        /// <summary>
        /// Clamps each coordinate between a constant margin and the screen size minus another
        /// constant margin.
        /// </summary>
        private void C(int a, int b)
        {
            PosX = Global.Math.ClampI(a, XQ.C(52508), Stage.ScreenWidth - XQ.C(52512));
            PosY = Global.Math.ClampI(b, XQ.C(52516), Stage.ScreenHeight - XQ.C(52520));
        }

        /// <summary>
        /// Counts touches whose phase equals neither of two constants; loop start and step are also
        /// constants.
        /// </summary>
        public static int C()
        {
            var num = XQ.C(52524);
            UnityEngine.Touch touch;
            UnityEngine.Touch[] touches = UnityEngine.Input.touches;
            for (int i = XQ.C(52528); i < touches.Length; i += XQ.C(52544))
            {
                touch = touches[i];
                if ((int)touch.phase != XQ.C(52532) && (int)touch.phase != XQ.C(52536))
                    num += XQ.C(52540);
            }
            return num;
        }

        /// <summary>
        /// Returns as soon as any touch has phase Began; otherwise it returns the value of the
        /// constant test at the end.
        /// </summary>
        public static bool AnyTouchBegan()
        {
            UnityEngine.Touch touch;
            UnityEngine.Touch[] touches = UnityEngine.Input.touches;
            for (int i = XQ.C(52548); i < touches.Length; i += XQ.C(52556))
            {
                touch = touches[i];
                if (touch.phase == UnityEngine.TouchPhase.Began)
                    return XQ.C(52552) != 0;
            }
            return XQ.C(52560) != 0;
        }
    }
}

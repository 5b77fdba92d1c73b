/*
 * Drives a swipeable achievements panel, with a previous and a next panel beside it, from pointer
 * input. Each call to C advances a small state machine. While the pointer is down, it records
 * where the press started and starts a drag once the pointer has moved far enough. It then either
 * moves the panel horizontally with the pointer or lets navigation step the selected group. On
 * release, the horizontal travel decides whether to show the next group, show the previous group
 * or settle in place. ShowNext and ShowPrevious both go through SelectGroup, which retargets all
 * three panels and saves the group on the game's shared state for the current side.
 */
using System.Linq;

using System;

using UnityEngine;



namespace A {
    public sealed class QH {

        private readonly Game game;
        private readonly AchievementsPanel panel;
        private readonly OL pointer;
        private QH.State state;
        /// <summary>
        /// Pointer position captured on the first frame of a press; later travel is measured from
        /// it.
        /// </summary>
        private Vector2 pressPos;
        /// <summary>
        /// Panel center X captured when the pointer left the activation distance, so the drag moves
        /// the panel relative to where it already was.
        /// </summary>
        private ZP dragStartX;
        private readonly AchievementsPanel previousPanel;
        private readonly AchievementsPanel nextPanel;

        #region Constructors and Destructors

        /// <summary>
        /// g and r are the panels beside b, later set to the linked and paired groups; t supplies
        /// the pointer position and pressed flag.
        /// </summary>
        public QH(Game a, AchievementsPanel b, AchievementsPanel g, AchievementsPanel r, OL t) {
            this.game = a;
            this.panel = b;
            this.previousPanel = g;
            this.nextPanel = r;
            this.pointer = t;
        }

        #endregion



        /// <summary>
        /// Runs one step of the gesture state machine: the down branch handles press, drag and
        /// navigation, and the branches after it settle the panel once the pointer is up.
        /// </summary>
        public void C(ZP a) {
            var pointerPos = new Vector2(pointer.PosX, pointer.PosY);
            if (this.pointer.IsDown) {
                var offset = pointerPos - this.pressPos;
                var distance = offset.magnitude.D();
                // The threshold is scaled by Stage.FixX, so the activation distance follows the
                // stage's horizontal scale.
                var activationDistance = Global.Consts.UI.Drag.ActivationDistance.C(Stage.FixX);
                var withinActivation = distance.G(activationDistance);
                // First frame of a press: remember where it started so later frames measure travel
                // from here.
                if (this.state == State.Idle) {
                    this.pressPos.x = pointer.PosX;
                    this.pressPos.y = pointer.PosY;
                    this.state = (State)XQ.C(25844);
                }
                else {
                    if ((int)this.state == XQ.C(25848)) {
                        if (!withinActivation) {
                            // Capture where the panel sat so it doesn't jump to the pointer when
                            // dragging begins.
                            this.dragStartX = this.panel.get_F().CenterX;
                            this.state = (State)XQ.C(25852);
                        }
                    }
                    else {
                        if ((int)this.state == XQ.C(25856)) {
                            // X combines dragStartX with the pointer's current and pressed X; Y is
                            // kept, so dragging is horizontal only.
                            this.panel.VisiblePanelPos = new BQ((this.dragStartX + pointerPos.x.D()).F(this.pressPos.x.D()), this.panel.VisiblePanelPos.y);
                        }
                        else {
                            if ((int)this.state == XQ.C(25860)) {
                                // Navigation takes the pointer position and updates its index D,
                                // compared with the selected group's index below.
                                this.panel.Navigation.C(BQ.D(pointerPos));
                                var selectedIndex = Achievement.GetGroupValue(this.panel.SelectedGroup);
                                // Steps only when the indices differ and get_F().D() allows it;
                                // repeated calls walk the selection one group at a time toward the
                                // navigation index.
                                if (selectedIndex != this.panel.Navigation.D && this.panel.get_F().D()) {
                                    // The absolute index gap picks the normal or fast show
                                    // duration, so long jumps can animate at a different speed.
                                    var isFar = (Math.Abs(selectedIndex - this.panel.Navigation.D) < XQ.C(25864) ? 1 : 0) == XQ.C(25868);
                                    this.panel.ShowPanelDuration = !isFar ? Global.Consts.Campaign.Panel.ShowDurationNormal : Global.Consts.Campaign.Panel.ShowDurationFast;
                                    // A selected index below the navigation index moves to the
                                    // paired group; otherwise to the linked group.
                                    if (selectedIndex < this.panel.Navigation.D) {
                                        this.ShowNext();
                                    }
                                    else {
                                        this.ShowPrevious();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if ((int)this.state == XQ.C(25872)) {
                // On release from this state, whether Navigation accepts the pointer position
                // decides the next state.
                this.state = (State)(this.panel.Navigation.C(BQ.D(pointerPos)) ? XQ.C(25876) : XQ.C(25880));
            }
            else if ((int)this.state == XQ.C(25884)) {
                // Click threshold is a constant scaled by Stage.FixX, like the activation
                // distance.
                var clickDistance = XQ.C(25888).D().C(Stage.FixX);
                var dragX = (pointerPos.x - this.pressPos.x).D();
                // Travel past the threshold one way shows the next group, the other way the
                // previous; within it the panel stays on its group.
                if (dragX.G(clickDistance.D())) {
                    this.ShowNext();
                }
                else if (dragX.H(clickDistance)) {
                    this.ShowPrevious();
                }
                else {
                    // No group change: the custom target becomes the current visible position.
                    this.panel.set_F(BG.AG.H);
                    this.panel.CustomPanelPos = this.panel.VisiblePanelPos;
                }
                // Every outcome then resets the visible position from F() and sets get_F().C to
                // QM.MIN before changing state.
                this.panel.VisiblePanelPos = this.panel.F();
                this.panel.get_F().C = QM.MIN;
                this.state = (State)XQ.C(25896);
            }
            else if ((int)this.state == XQ.C(25900)) {
                // Keeps stepping toward the navigation index across calls until the selected group
                // matches it.
                var targetIndex = Achievement.GetGroupValue(this.panel.SelectedGroup);
                if (targetIndex != this.panel.Navigation.D) {
                    if (this.panel.get_F().D()) {
                        var isFar = (Math.Abs(targetIndex - this.panel.Navigation.D) < XQ.C(25904) ? 1 : 0) == XQ.C(25908);
                        this.panel.ShowPanelDuration = !isFar ? Global.Consts.Campaign.Panel.ShowDurationNormal : Global.Consts.Campaign.Panel.ShowDurationFast;
                        if (targetIndex < this.panel.Navigation.D) {
                            this.ShowNext();
                        }
                        else {
                            this.ShowPrevious();
                        }
                    }
                    // Re-read after stepping: once the target is reached the state changes and the
                    // duration goes back to normal, so a fast jump doesn't leave the fast speed
                    // set.
                    if (Achievement.GetGroupValue(this.panel.SelectedGroup) == this.panel.Navigation.D) {
                        this.state = (State)XQ.C(25912);
                        this.panel.ShowPanelDuration = Global.Consts.Campaign.Panel.ShowDurationNormal;
                    }
                }
                else {
                    // Already on the target: settle the panel at its own get_F() position.
                    this.panel.set_F(BG.AG.I);
                    this.panel.CustomPanelPos = this.panel.get_F();
                    this.panel.VisiblePanelPos = this.panel.F();
                    this.panel.get_F().C = QM.MIN;
                    this.state = (State)XQ.C(25920);
                    this.panel.ShowPanelDuration = Global.Consts.Campaign.Panel.ShowDurationNormal;
                }
            }
            else {
                // Any state not matched above while the pointer is up is replaced by a fixed state
                // value.
                this.state = (State)XQ.C(25924);
            }
        }



        #region Methods

        /// <summary>
        /// Keeps the three panels consistent: previous shows the linked group, center the group
        /// itself, next the paired group; the choice is saved per side, so Order and Chaos each
        /// keep their own group.
        /// </summary>
        private void SelectGroup(EAchievmentGroup group) {
            this.previousPanel.G(Achievement.GetLinkedGroup(group));
            this.panel.G(group);
            this.nextPanel.G(Achievement.GetPairedGroup(group));
            var sharedState = this.game.SharedState;
            if (sharedState.Side == AchievementsSide.Order) {
                sharedState.CurrentOrderAchievementsGroup = group;
            }
            else {
                sharedState.CurrentChaosAchievementsGroup = group;
            }
        }

        /// <summary>
        /// Selects the linked group and starts the panel's transition from the previous panel's
        /// position.
        /// </summary>
        private void ShowPrevious() {
            this.SelectGroup(Achievement.GetLinkedGroup(this.panel.SelectedGroup));
            this.panel.set_F(BG.AG.J);
            this.panel.CustomPanelPos = this.previousPanel.get_F();
            this.panel.get_F().C = QM.MIN;
        }

        /// <summary>
        /// Mirror of ShowPrevious: the paired group, starting from the next panel's position.
        /// </summary>
        private void ShowNext() {
            this.SelectGroup(Achievement.GetPairedGroup(this.panel.SelectedGroup));
            this.panel.set_F(BG.AG.K);
            this.panel.CustomPanelPos = this.nextPanel.get_F();
            this.panel.get_F().C = QM.MIN;
        }

        #endregion
        private enum State {
            Idle, Pressed, Dragging, Animating
        }
    }
}

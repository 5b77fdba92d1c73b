/*
 * Builds a toggle row on top of HF from two sprites taken from world.Sprites: a box textured with
 * iconTexture and an overlay textured with overlayTexture. A button made from the box sprite is
 * registered with buttonHost, and each click runs OnToggleClicked, which recomputes E, updates the
 * overlay through E's setter and passes the Toggled handlers to EM.C. D places both sprites
 * relative to offset plus rowPosition.
 */
using System;
using UnityEngine;

namespace A {
    public sealed partial class GF : HF
    {
        /// <summary>
        /// Delegates to the main constructor, deriving its bool paused argument from state and a
        /// constant through ZP.H and ZP.D.
        /// </summary>
        public GF(DC world, VO parent, int depth, BQ position, string name, ZP state, UG buttonHost, FastTexture iconTexture, FastTexture overlayTexture)
            : this(world, buttonHost, iconTexture, overlayTexture, parent, depth, position, name, ZP.H(state, ZP.D(XQ.C(13664))))
        {
        }

        public GF(
            DC world,
            UG buttonHost,
            FastTexture iconTexture,
            FastTexture overlayTexture,
            VO parent,
            int depth,
            BQ position,
            string name,
            bool paused
        )
            : base(world, parent, depth, position, name)
        {
            this.checkBoxSprite = world.Sprites.C();
            this.checkBoxSprite.N = iconTexture;
            this.checkBoxSprite.P();
            this.checkBoxSprite.E = depth;
            this.checkMarkSprite = world.Sprites.C();
            this.checkMarkSprite.N = overlayTexture;
            this.checkMarkSprite.P();
            // The overlay's depth is offset by a constant so that it differs from the box sprite's
            // depth.
            this.checkMarkSprite.E = depth + XQ.C(13668);
            this.toggleButton = AE.F(checkBoxSprite);
            this.toggleButton.C += new System.EventHandler(this.OnToggleClicked);
            buttonHost.C(this.toggleButton);
            // Goes through the private setter rather than isChecked so the overlay's C matches the
            // starting value; it must come after checkMarkSprite is created, because the setter
            // dereferences it.
            this.E = paused;
        }

        public event System.EventHandler Toggled
        {
            [System.Runtime.CompilerServices.MethodImpl(
                System.Runtime.CompilerServices.MethodImplOptions
                    .Synchronized
            )]
            add { this.toggled += value; }

            [System.Runtime.CompilerServices.MethodImpl(
                System.Runtime.CompilerServices.MethodImplOptions
                    .Synchronized
            )]
            remove { this.toggled -= value; }
        }

        public override ZP C
        {
            get
            {
                return ZP.D(
                    !this.isChecked
                        ? XQ.C(13640)
                        : XQ.C(13636)
                );
            }
        }

        public bool E
        {
            get
            {
                return this.isChecked;
            }

            private set
            {
                this.isChecked = value;
                this.checkMarkSprite.C =
                    ZP.D(
                        !value
                            ? XQ.C(13648)
                            : XQ.C(13644)
                    );
            }
        }

        private void OnToggleClicked(object sender, EventArgs args)
        {
            // Encodes the current state as 1 or 0 and compares it with a constant; the result of
            // that comparison becomes the new E.
            this.E =
                (this.E
                    ? 1
                    : 0) == XQ.C(13652);
            // Runs after E has been reassigned, so the overlay and E already hold the new value
            // when the handlers are passed on.
            EM.C(this.toggled, this);
        }

        public override void D(BQ offset)
        {
            base.D(offset);
            this.checkBoxSprite.D = BQ.L(offset, this.rowPosition);
            // The overlay sits at the box's position plus a fixed offset whose two axes come from
            // constants passed through ZP.C with Stage.FixNoStretch.
            this.checkMarkSprite.D =
                BQ.L(
                    BQ.L(offset, this.rowPosition),
                    new BQ(
                        ZP.C(
                            ZP.D(XQ.C(13656)),
                            Stage.FixNoStretch
                        ),
                        ZP.C(
                            ZP.D(XQ.C(13660)),
                            Stage.FixNoStretch
                        )
                    )
                );
        }
    }
}

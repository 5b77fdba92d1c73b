using System;

namespace A
{
	/// <summary>
	/// The settings tab's extra option: an icon button in the tab's button group whose click is
	/// passed on through the E event.
	/// </summary>
	public sealed class JF : IF
	{
		private readonly TB icon;
		private readonly ZD button;
		private EventHandler clicked;

		public JF(Game game, UG buttons, FastTexture texture, VO font, int depth, BQ position) : base(position)
		{
			icon = game.World.Sprites.C();
			icon.Texture = texture;
			icon.ResizeToTextureFixNoStretch();
			icon.Depth = depth;
			button = ButtonFactory.CreateMainMenuButton(icon);
			button.OnClickEvent += OnClicked;
			buttons.Add(button);
		}

		public void add_E(EventHandler handler)
		{
			clicked += handler;
		}

		private void OnClicked(object sender, EventArgs e)
		{
			EM.C(clicked, this);
		}

		public override void D(BQ offset)
		{
			button.SetPositionForAllStates(BQ.L(offset, position));
			button.UpdateSurface();
		}
	}
}

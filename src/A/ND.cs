namespace A
{
	/// <summary>
	/// One cell of the achievements grid: a box, the achievement's name and task, a progress bar
	/// filled to the achievement's progress, and a flag once it is completed. The cell keeps its
	/// offset from the panel's centre and follows the panel in D().
	/// </summary>
	public sealed class ND
	{
		private App.Battle2.World2 world;
		private AchievementsPanel panel;
		private BQ offset;
		private TB box;
		private TB progressBar;
		private TB flag;
		private TextLabel nameLabel;
		private TextLabel taskLabel;
		private ZP progressWidth;

		public ND()
		{
		}

		public void C(Game game, AchievementsPanel panel, Achievement achievement, BQ offset, ZP columnSpan, ZP rowSpan, int depth)
		{
			world = game.World;
			this.panel = panel;
			this.offset = offset;
			AchievementsElements elements = panel.AchievementsElements;
			box = world.Sprites.C();
			box.Texture = elements.m_texEmpty;
			box.ResizeToTextureFixNoStretch();
			box.Depth = depth;
			progressBar = world.Sprites.C();
			progressBar.Texture = elements.m_texProgress;
			progressBar.ResizeToTextureFixNoStretch();
			progressBar.Depth = depth + 1;
			progressWidth = progressBar.Width;
			progressBar.Width = progressWidth * (ZP)achievement.GetProgressPercent();
			flag = world.Sprites.C();
			flag.Texture = elements.m_texFlag;
			flag.ResizeToTextureFixNoStretch();
			flag.Depth = depth + 2;
			flag.Alpha = achievement.IsCompleted() ? ZP.One : ZP.Zero;
			nameLabel = world.Texts.C();
			nameLabel.Font = panel.CommonElements.FontSmall;
			nameLabel.Depth = depth + 1;
			nameLabel.Text = achievement.Name;
			nameLabel.FitToTextureIdFixed();
			taskLabel = world.Texts.C();
			taskLabel.Font = panel.CommonElements.FontSmall;
			taskLabel.Depth = depth + 1;
			taskLabel.Text = achievement.Task;
			taskLabel.FitToTextureIdFixed();
			FitWidth(nameLabel, box.Width);
			FitWidth(taskLabel, box.Width);
			D();
		}

		/// <summary>Gives the cell's elements back to the world.</summary>
		public void C()
		{
			world.Sprites.Destroy(box);
			world.Sprites.Destroy(progressBar);
			world.Sprites.Destroy(flag);
			world.Texts.Release(nameLabel);
			world.Texts.Release(taskLabel);
		}

		/// <summary>Places the cell at its offset from the panel's centre.</summary>
		public void D()
		{
			BQ centre = BQ.L(panel.CenterPos, offset);
			ZP quarter = box.Height2 / (ZP)4;
			box.Position = centre;
			nameLabel.Position = new BQ(centre.x, centre.y - quarter);
			taskLabel.Position = centre;
			// The bar fills from its left end.
			progressBar.Position = new BQ(centre.x - progressWidth / (ZP)2 + progressBar.Width / (ZP)2, centre.y + quarter);
			flag.Position = new BQ(centre.x + box.Width / (ZP)2 - flag.Width / (ZP)2, centre.y - quarter);
		}

		private static void FitWidth(TextLabel label, ZP width)
		{
			if (label.Width > width && label.Width > ZP.Zero)
				label.Scale = width / label.Width;
		}
	}
}

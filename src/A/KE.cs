namespace A
{
	/// <summary>
	/// A touch widget with a place and a size on screen: the base of the scroll bar (EH) and of the
	/// scrolling name list (DampishPSE / EF). D() follows the stylus: a press that starts inside the
	/// area holds the widget touched until the frame the stylus is lifted.
	/// </summary>
	public abstract class KE
	{
		protected readonly Game game;
		protected readonly OL stylus;
		protected readonly int depth;
		private BQ position;
		private ZP width;
		private ZP height;
		private bool touched;
		private bool wasDown;

		protected KE(Game game, BQ position, ZP width, ZP height, int depth)
		{
			this.game = game;
			this.stylus = game.Stylus;
			this.position = position;
			this.width = width;
			this.height = height;
			this.depth = depth;
		}

		public BQ Position
		{
			get { return position; }
		}

		public ZP Width
		{
			get { return width; }
			protected set { width = value; }
		}

		public ZP Height
		{
			get { return height; }
			protected set { height = value; }
		}

		/// <summary>True from a press inside the area until the frame the stylus is lifted.</summary>
		public bool Touched
		{
			get { return touched; }
		}

		/// <summary>The widget's D read as its position, its width or whether it is touched.</summary>
		public KED get_D()
		{
			return new KED(this);
		}

		public virtual void set_D(BQ value)
		{
			position = value;
		}

		public bool Contains(BQ point)
		{
			return MathFixed.Abs(point.x - position.x) <= width / 2
			       && MathFixed.Abs(point.y - position.y) <= height / 2;
		}

		/// <summary>Follows the stylus for this frame.</summary>
		public void D()
		{
			bool down = stylus.IsDown;
			if (down && !wasDown)
			{
				touched = Contains(new BQ((ZP)stylus.PosX, (ZP)stylus.PosY));
			}
			else if (!down && !wasDown)
			{
				touched = false;
			}
			wasDown = down;
		}
	}

	/// <summary>KE.get_D(): converts to the widget's position, width or touched state.</summary>
	public struct KED
	{
		private readonly KE owner;

		internal KED(KE owner)
		{
			this.owner = owner;
		}

		public static implicit operator BQ(KED d) { return d.owner.Position; }
		public static implicit operator ZP(KED d) { return d.owner.Width; }
		public static implicit operator bool(KED d) { return d.owner.Touched; }
	}
}

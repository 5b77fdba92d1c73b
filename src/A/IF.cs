namespace A
{
	/// <summary>An option of the settings tab without a value (a button); D(offset) lays it out at the panel's position.</summary>
	public abstract class IF
	{
		protected readonly BQ position;

		protected IF(BQ position)
		{
			this.position = position;
		}

		public abstract void D(BQ offset);
	}
}

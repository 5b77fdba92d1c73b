namespace A
{
	public sealed partial class HelperTalkBox
	{
		/// <summary>The battle closes the help bubble through this name.</summary>
		public void Close()
		{
			this.Hide();
		}
	}
}

namespace tangible.Common
{
	/// <summary>
	/// Checks of the installed product.
	/// </summary>
	public static class VisualStudioChecks
	{
		/// <summary>
		/// The edition check. The product holds no licence mechanism, so this is always the FREE edition.
		/// </summary>
		public static bool IsProVersion()
		{
			return false;
		}
	}
}

// Stand-in for ActiproSoftware SyntaxEditor 4 (commercial, in no registry): plain, only what 001 calls.
using System.Collections.Generic;

namespace ActiproSoftware.Products
{
	// Actipro's licence provider: it only keeps the names of the assemblies that hint at a licence.
	public static class ActiproLicenseProvider
	{
		static readonly List<string> hintAssemblyNames = new List<string>();

		/// <summary>
		/// Keeps the name only; this stub checks no licence.
		/// </summary>
		public static void AddHintAssemblyName(string name)
		{
			lock (hintAssemblyNames)
			{
				if (!hintAssemblyNames.Contains(name))
					hintAssemblyNames.Add(name);
			}
		}
	}
}

// Plain stand-in for Visual Studio (the host program): it starts the packages of this product.
using System;

namespace VisualStudio
{
	static class Program
	{
		[STAThread]
		static int Main(string[] args)
		{
			Console.WriteLine("Visual Studio stand-in: no package is built yet.");
			return 0;
		}
	}
}

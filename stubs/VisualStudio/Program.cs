// Plain stand-in for Visual Studio (the host program): it starts the packages of this product.
using System;
using System.Windows.Forms;

namespace VisualStudio
{
	static class Program
	{
		[STAThread]
		static int Main(string[] args)
		{
			using (var host = new Host(Console.Out))
			{
				int result = host.Run(args);
				if (result != 2 && !host.ExitRequested)
				{
					Application.Run(host.MainWindow);
				}
				return result;
			}
		}
	}
}

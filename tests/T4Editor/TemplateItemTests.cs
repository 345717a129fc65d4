/*
 * Checks the package's TransformOnBuild extender on project items through the DTE automation
 * model. The property is set through the host, written to the project file, and read back as a
 * bool. It is absent on items that are not templates and after the host is disposed. A build in
 * the FREE edition only warns for templates that have it enabled.
 */
using System;
using System.IO;
using System.Linq;
using EnvDTE;
using qualeNo;
using Xunit;

namespace dratenix.Tests.T4Editor
{
	// The package in the sitting: the TransformOnBuild property of template items and the transform on build.
	[Collection("T4Editor")]
	public class TemplateItemTests
	{
		[Fact]
		public void TransformOnBuildIsStoredInTheProjectAndReadBack()
		{
			using (var sitting = new T4Sitting("Demo.tt", "", "Helper.cs", ""))
			{
				// The value is set as the string "true"; the project file stores "True" and the
				// property reads back as the bool true.
				sitting.Host.Set("Demo.tt", "t4Editor.TransformOnBuild", "true");

				Assert.Contains("<TransformOnBuild>True</TransformOnBuild>", File.ReadAllText(sitting.Path("Demo.csproj")));
				Assert.Equal(true, sitting.Host.DTE.Solution.FindProjectItem(sitting.Path("Demo.tt")).Properties.Item("t4Editor.TransformOnBuild").Value);
				// Item throws ArgumentException for Helper.cs, because the extender adds the
				// property only to template items.
				Assert.Throws<ArgumentException>(() => sitting.Host.DTE.Solution.FindProjectItem(sitting.Path("Helper.cs")).Properties.Item("t4Editor.TransformOnBuild"));
			}
		}

		[Fact]
		public void BuildWarnsThatTheFreeEditionDoesNotTransformOnBuild()
		{
			using (var sitting = new T4Sitting("Demo.tt", "", "Other.tt", ""))
			{
				sitting.Host.Set("Demo.tt", "t4Editor.TransformOnBuild", "true");

				// The build output warns for Demo.tt alone; Other.tt, left at the default, is not
				// mentioned and nothing is transformed.
				sitting.Host.Build();

				string build = sitting.Host.OutputPane("Build");
				Assert.Contains("WARNING: 'TransformOnBuild' is enabled on file 'Demo.tt' but this feature is not available in the FREE EDITION.", build);
				Assert.DoesNotContain("Other.tt", build);
				Assert.DoesNotContain("Transforming template", build);
			}
		}

		[Fact]
		public void PackageRegistersItsExtenderOnInitializeAndRemovesItOnDispose()
		{
			using (var sitting = new T4Sitting("Demo.tt", ""))
			{
				ProjectItem item = sitting.Host.DTE.Solution.FindProjectItem(sitting.Path("Demo.tt"));
				// Initialize stored the host's DTE in the static ApplicationObject, and the
				// property starts out false.
				Assert.Same(sitting.Host.DTE, EditorPackage.ApplicationObject);
				Assert.Equal(false, item.Properties.Item("t4Editor.TransformOnBuild").Value);

				sitting.Host.Dispose();

				// The item obtained before Dispose no longer has the property, which shows the
				// extender was removed.
				Assert.Throws<ArgumentException>(() => item.Properties.Item("t4Editor.TransformOnBuild"));
			}
		}
	}
}

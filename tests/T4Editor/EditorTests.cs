using System.IO;
using qualeNo;
using Xunit;

namespace dratenix.Tests.T4Editor
{
	[Collection("T4Editor")]
	public class EditorTests
	{
		[Fact]
		public void OpensATemplateAndSavesIt()
		{
			using (var sitting = new T4Sitting("Demo.tt", "<#@ template language=\"C#\" #>\r\nHello <#= 1 #>\r\n"))
			{
				EditorPane pane = sitting.Open("Demo.tt");
				Assert.Equal("<#@ template language=\"C#\" #>\nHello <#= 1 #>\n", pane.editorControl.editor1.Document.Text);

				pane.editorControl.editor1.Caret.Offset = pane.editorControl.editor1.Document.Text.IndexOf("Hello");
				T4Sitting.Type(pane.editorControl.editor1, "Say ");
				sitting.Host.Save();

				Assert.Equal("<#@ template language=\"C#\" #>\r\nSay Hello <#= 1 #>\r\n", File.ReadAllText(sitting.Path("Demo.tt")));
			}
		}
	}
}

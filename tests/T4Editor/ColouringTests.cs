using System.Net;
using ActiproSoftware.SyntaxEditor;
using Xunit;

namespace dratenix.Tests.T4Editor
{
	// What the editor colours, as its document exports the colours: outside the blocks the host language (the output's),
	// inside them the template's language, inside <#@ #> the directive's names and values.
	[Collection("T4Editor")]
	public class ColouringTests
	{
		[Theory]
		[InlineData("<#@ output extension=\".cs\" #>\npublic class C { }\n<# int n = 1; // code #>\n",
			"public=Blue|int=Blue|// code=Green|output=Maroon|extension=Red|\".cs\"=Blue")]
		[InlineData("<#@ template language=\"VB\" #>\n<#@ output extension=\".vb\" #>\nDim s As String = \"a\" ' host\n<# If True Then ' code #>x<# End If #>\n",
			"Dim=Blue|\"a\"=Maroon|' host=Green|If=Blue|' code=Green")]
		public void ColoursTheHostLanguageTheCodeAndTheDirectives(string template, string colours)
		{
			using (var sitting = new T4Sitting("Demo.tt", template))
			{
				Document document = sitting.Open("Demo.tt").editorControl.editor1.Document;

				foreach (string pieceAndColour in colours.Split('|'))
				{
					string piece = pieceAndColour.Split('=')[0], colour = pieceAndColour.Split('=')[1];
					string html = document.GetSubstringAsHtml(HtmlExportType.FullHtmlPage, template.IndexOf(piece), piece.Length, LineTerminator.Newline);
					Assert.Contains("<span style=\"color:" + colour + "\">" + WebUtility.HtmlEncode(piece) + "</span>", html);
				}
			}
		}
	}
}

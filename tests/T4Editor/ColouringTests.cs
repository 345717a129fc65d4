using System.Linq;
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
					// A piece must hold no '=' or '|'. It is found at its first occurrence in the
					// template, so that occurrence must be the one carrying the colour.
					string piece = pieceAndColour.Split('=')[0], colour = pieceAndColour.Split('=')[1];
					string html = document.GetSubstringAsHtml(HtmlExportType.FullHtmlPage, template.IndexOf(piece), piece.Length, LineTerminator.Newline);
					// The export escapes the text, so the piece is HTML-encoded before it is
					// looked for.
					Assert.Contains("<span style=\"color:" + colour + "\">" + WebUtility.HtmlEncode(piece) + "</span>", html);
				}
			}
		}

		// A class's name is coloured by a mark of the parse: the mark stays on the name while the user types before it, and
		// the parse that the typing put off puts it there again.
		[Fact]
		public void KeepsTheClassColourOnItsNameWhileTheUserTypes()
		{
			using (var sitting = new T4Sitting("Demo.tt", "<# var g = new Greeter(); #>\n<#+ class Greeter { } #>\n"))
			{
				SyntaxEditor editor = sitting.Open("Demo.tt").editorControl.editor1;
				string Coloured() => string.Join("|", (editor.Document.SpanIndicatorLayers["ClassHighlighting"] ?? Enumerable.Empty<SpanIndicator>()).Select(i => editor.Document.GetSubstring(i.TextRange.StartOffset, i.TextRange.Length)));
				Assert.True(T4Sitting.WaitFor(() => Coloured() == "Greeter"), Coloured());

				// Offset 2 lies inside the first block, before the text that uses Greeter, so the
				// typing shifts the name's offset.
				editor.Caret.Offset = 2;
				T4Sitting.EditAfterAWhile(editor, " ");
				T4Sitting.Type(editor, "/* typed */");
				Assert.Equal("Greeter", Coloured());
				Assert.True(T4Sitting.WaitFor(() => ((Document)editor.Document.Tag).Text.Contains("typed") && Coloured() == "Greeter"), Coloured());
			}
		}
	}
}

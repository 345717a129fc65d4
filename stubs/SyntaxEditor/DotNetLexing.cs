// Stand-in for ActiproSoftware SyntaxEditor 4 (commercial, in no registry): the .NET add-on's lexing of C# and VB,
// handed on to Roslyn's lexer.
using System.Collections.Generic;
using System.Drawing;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Text;
using ActiproSoftware.SyntaxEditor.Addons.Dynamic;
using RoslynCSharp = Microsoft.CodeAnalysis.CSharp;
using RoslynVB = Microsoft.CodeAnalysis.VisualBasic;

namespace ActiproSoftware.SyntaxEditor.Addons.DotNet
{
	// The tokens of a piece of C# or VB: keywords, comments, strings and numbers in their styles, the rest plain.
	static class DotNetLexer
	{
		static readonly HighlightingStyle KeywordStyle = new HighlightingStyle("ReservedWordStyle", "Reserved Word", Color.Blue, Color.Empty);
		static readonly HighlightingStyle CommentStyle = new HighlightingStyle("CommentStyle", "Comment", Color.Green, Color.Empty);
		static readonly HighlightingStyle StringStyle = new HighlightingStyle("StringStyle", "String", Color.FromArgb(0xa3, 0x15, 0x15), Color.Empty);
		static readonly HighlightingStyle NumberStyle = new HighlightingStyle("NumberStyle", "Number", Color.Purple, Color.Empty);

		public static void Lex(SyntaxLanguage language, bool vb, string text, int start, int end, List<IToken> tokens)
		{
			string code = text.Substring(start, end - start);
			IEnumerable<SyntaxToken> lexed = vb ? RoslynVB.SyntaxFactory.ParseTokens(code) : RoslynCSharp.SyntaxFactory.ParseTokens(code);
			int pos = start;
			foreach (SyntaxToken token in lexed)
			{
				foreach (SyntaxTrivia trivia in token.LeadingTrivia)
					pos = Add(language, text, pos, start, trivia.Span, StyleOf(KindOf(trivia.RawKind, vb)), tokens);
				pos = Add(language, text, pos, start, token.Span, StyleOf(KindOf(token.RawKind, vb)), tokens);
				foreach (SyntaxTrivia trivia in token.TrailingTrivia)
					pos = Add(language, text, pos, start, trivia.Span, StyleOf(KindOf(trivia.RawKind, vb)), tokens);
			}
			DynamicLexer.AddWords(text, pos, end, language, null, tokens);
		}

		static string KindOf(int rawKind, bool vb)
		{
			return vb ? ((RoslynVB.SyntaxKind)rawKind).ToString() : ((RoslynCSharp.SyntaxKind)rawKind).ToString();
		}

		// By the names of the kinds, which the two languages share: PublicKeyword, StringLiteralToken, NumericLiteralToken,
		// IntegerLiteralToken, SingleLineCommentTrivia, CommentTrivia ...
		static HighlightingStyle StyleOf(string kind)
		{
			if (kind.EndsWith("Keyword"))
				return KeywordStyle;
			if (kind.EndsWith("CommentTrivia"))
				return CommentStyle;
			if (kind.Contains("String") || kind.StartsWith("CharacterLiteral"))
				return StringStyle;
			if (kind.EndsWith("LiteralToken"))
				return NumberStyle;
			return null;
		}

		// A styled span becomes one token, after the text before it in plain tokens; returns where the next one starts.
		static int Add(SyntaxLanguage language, string text, int pos, int start, TextSpan span, HighlightingStyle style, List<IToken> tokens)
		{
			if (style == null || span.Length == 0)
				return pos;
			DynamicLexer.AddWords(text, pos, start + span.Start, language, null, tokens);
			// Every token gets ID 0 in this stub; the add-on's lexer gives each token an ID for
			// its kind.
			tokens.Add(new Token(0, start + span.Start, start + span.End, language, style));
			return start + span.End;
		}
	}
}

// Stand-in for ActiproSoftware SyntaxEditor 4 (commercial, in no registry): plain, only what 001 calls.
using System;
using System.Collections.Generic;

namespace ActiproSoftware.SyntaxEditor
{
	public interface IToken
	{
		int ID { get; }
		int StartOffset { get; }
		int EndOffset { get; }
		SyntaxLanguage Language { get; }
		TextRange TextRange { get; }
	}

	class Token : IToken
	{
		public Token(int id, int startOffset, int endOffset, SyntaxLanguage language, HighlightingStyle style)
		{
			ID = id;
			StartOffset = startOffset;
			EndOffset = endOffset;
			Language = language;
			Style = style;
		}

		public int ID { get; private set; }
		public int StartOffset { get; private set; }
		public int EndOffset { get; private set; }
		public SyntaxLanguage Language { get; private set; }
		public HighlightingStyle Style { get; private set; }

		public TextRange TextRange
		{
			get { return new TextRange(StartOffset, EndOffset); }
		}
	}

	// The document's tokens, in order; an empty document holds one empty token.
	public class TokenCollection
	{
		readonly List<IToken> tokens;

		internal TokenCollection(List<IToken> tokens, int version)
		{
			this.tokens = tokens;
			Version = version;
		}

		internal int Version { get; private set; }

		internal int Count
		{
			get { return tokens.Count; }
		}

		internal IToken this[int index]
		{
			get { return tokens[index]; }
		}

		public IToken GetTokenAtOffset(int offset)
		{
			return tokens[IndexAtOffset(offset)];
		}

		internal int IndexAtOffset(int offset)
		{
			return Document.IndexAtOffset(tokens, offset, t => t.StartOffset);
		}
	}

	// Walks the tokens from the one at an offset: ReadToken returns the current token and moves on,
	// ReadTokenReverse moves back and returns that token.
	public class TextStream : IDisposable
	{
		readonly TokenCollection tokens;
		int index;

		internal TextStream(TokenCollection tokens, int index)
		{
			this.tokens = tokens;
			this.index = index;
		}

		public IToken Token
		{
			get { return index >= 0 && index < tokens.Count ? tokens[index] : null; }
		}

		public bool IsAtDocumentStart
		{
			get { return index <= 0; }
		}

		public bool IsAtDocumentEnd
		{
			get { return index >= tokens.Count; }
		}

		public IToken ReadToken()
		{
			return tokens[index++];
		}

		public IToken ReadTokenReverse()
		{
			return tokens[--index];
		}

		public void Dispose()
		{
		}
	}

	public class TokenStream : TextStream
	{
		internal TokenStream(TokenCollection tokens, int index)
			: base(tokens, index)
		{
		}

		public bool IsDocumentEnd
		{
			get { return IsAtDocumentEnd; }
		}

		public IToken Read()
		{
			return ReadToken();
		}
	}
}

// Stand-in for ActiproSoftware SyntaxEditor 4 (commercial, in no registry): plain, only what 001 calls.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using ActiproSoftware.ComponentModel;
using ActiproSoftware.SyntaxEditor.Addons.Dynamic;

namespace ActiproSoftware.SyntaxEditor
{
	public enum SemanticParseFlags
	{
		None
	}

	public enum LexicalPatternType
	{
		Explicit,
		RegularExpression
	}

	// A language: its lexical states (the lexer walks them), highlighting styles and the hooks a language overrides.
	public abstract class SyntaxLanguage
	{
		protected SyntaxLanguage()
		{
			HighlightingStyles = new HighlightingStyleCollection();
			LexicalStates = new LexicalStateCollection(this);
		}

		public string Key { get; internal set; }
		public bool ErrorDisplayEnabled { get; set; }
		public bool IsUpdating { get; set; }
		public HighlightingStyleCollection HighlightingStyles { get; private set; }
		public LexicalStateCollection LexicalStates { get; private set; }
		public ILexicalState DefaultLexicalState { get; internal set; }

		// Background of the text in this language, where its styles give none.
		public Color BackColor { get; set; }

		// What starts a line comment; none in languages without one.
		internal string LineCommentDelimiter { get; set; }

		// The languages that this language's states hand over to.
		public SyntaxLanguageCollection ChildLanguages
		{
			get
			{
				SyntaxLanguageCollection children = new SyntaxLanguageCollection();
				foreach (ILexicalState state in LexicalStates)
				{
					DynamicLexicalState target = state.LexicalStateTransitionLexicalState as DynamicLexicalState;
					if (target != null && target.Language != null && target.Language != this && !children.Contains(target.Language))
						children.Add(target.Language);
				}
				return children;
			}
		}

		public virtual bool IntelliPromptMemberListSupported
		{
			get { return false; }
		}

		public virtual void PerformSemanticParse(Document document, TextRange parseTextRange, SemanticParseFlags flags)
		{
		}

		// Lexes the text from start to end into tokens where the language does so in code (the .NET languages); false
		// where its states' patterns lex it.
		internal virtual bool LexCode(string text, int start, int end, List<IToken> tokens)
		{
			return false;
		}

		public virtual HighlightingStyle GetHighlightingStyle(IToken token)
		{
			Token t = token as Token;
			return t != null ? t.Style : null;
		}

		protected internal virtual void OnSyntaxEditorViewBracketHighlightingUpdate(SyntaxEditor syntaxEditor, EditorViewBracketHighlightingEventArgs e)
		{
		}
	}

	public class SyntaxLanguageCollection : IEnumerable<SyntaxLanguage>
	{
		readonly List<SyntaxLanguage> languages = new List<SyntaxLanguage>();

		internal SyntaxLanguageCollection()
		{
		}

		public int Count
		{
			get { return languages.Count; }
		}

		public bool Contains(string key)
		{
			return languages.Exists(l => l.Key == key);
		}

		internal bool Contains(SyntaxLanguage language)
		{
			return languages.Contains(language);
		}

		internal void Add(SyntaxLanguage language)
		{
			languages.Add(language);
		}

		public IEnumerator<SyntaxLanguage> GetEnumerator()
		{
			return languages.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class HighlightingStyle
	{
		/// <summary>
		/// The name is dropped in this stub.
		/// </summary>
		public HighlightingStyle(string key, string name, Color foreColor, Color backColor)
		{
			Key = key;
			ForeColor = foreColor;
			BackColor = backColor;
		}

		internal string Key { get; private set; }
		internal Color ForeColor { get; private set; }
		public Color BackColor { get; set; }
	}

	public class HighlightingStyleCollection : KeyedObjectCollection<HighlightingStyle>
	{
		internal HighlightingStyleCollection()
			: base(s => s.Key)
		{
		}
	}

	public interface ILexicalState
	{
		string Key { get; }
		string DefaultTokenKey { get; set; }
		HighlightingStyle DefaultHighlightingStyle { get; set; }
		ILexicalState LexicalStateTransitionLexicalState { get; set; }
		LexicalStateCollection ChildLexicalStates { get; }
		LexicalScopeCollection LexicalScopes { get; }
	}

	// A language's states (which then belong to it) or a state's child states.
	public class LexicalStateCollection : KeyedObjectCollection<ILexicalState>
	{
		readonly SyntaxLanguage owner;

		internal LexicalStateCollection(SyntaxLanguage owner)
			: base(s => s.Key)
		{
			this.owner = owner;
		}

		public override void Add(ILexicalState state)
		{
			DynamicLexicalState dynamicState = state as DynamicLexicalState;
			if (owner != null && dynamicState != null)
				dynamicState.Language = owner;
			base.Add(state);
		}
	}

	public interface ILexicalScope
	{
		LexicalPatternGroup StartLexicalPatternGroup { get; set; }
		LexicalPatternGroup EndLexicalPatternGroup { get; set; }
	}

	public class LexicalScopeCollection : IEnumerable<ILexicalScope>
	{
		readonly List<ILexicalScope> scopes = new List<ILexicalScope>();

		internal LexicalScopeCollection()
		{
		}

		public void Add(ILexicalScope scope)
		{
			scopes.Add(scope);
		}

		public IEnumerator<ILexicalScope> GetEnumerator()
		{
			return scopes.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	// A pattern (explicit text or a regular expression) that makes a token with its id and style where it matches.
	public class LexicalPatternGroup
	{
		readonly LexicalPatternType type;
		readonly string pattern;
		string lookBehindPattern;
		Regex regex;

		public LexicalPatternGroup(LexicalPatternType type, string tokenKey, HighlightingStyle style, string pattern)
		{
			this.type = type;
			this.pattern = pattern;
			Style = style;
			if (type == LexicalPatternType.Explicit && pattern.Length > 0)
				FirstCharacters = pattern.Substring(0, 1);
		}

		public int TokenID { get; set; }
		internal HighlightingStyle Style { get; private set; }

		internal bool IgnoreCase { get; set; }

		// The characters that a match starts with (null: any), so that the lexer tries no pattern where none can match.
		internal string FirstCharacters { get; set; }

		public string LookBehindPattern
		{
			get { return lookBehindPattern; }
			set
			{
				lookBehindPattern = value;
				regex = null;
			}
		}

		// The length of the match at offset, or 0.
		internal int Match(string text, int offset)
		{
			if (FirstCharacters != null && (offset >= text.Length || FirstCharacters.IndexOf(text[offset]) < 0))
				return 0;
			if (regex == null)
			{
				string body = type == LexicalPatternType.Explicit ? Regex.Escape(pattern) : pattern;
				string behind = string.IsNullOrEmpty(lookBehindPattern) ? "" : "(?<=" + lookBehindPattern + ")";
				regex = new Regex(@"\G" + behind + "(?:" + body + ")", IgnoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
			}
			Match m = regex.Match(text, offset);
			return m.Success ? m.Length : 0;
		}
	}
}

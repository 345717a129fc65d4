// Stand-in for ActiproSoftware SyntaxEditor 4 (commercial, in no registry): plain, only what 001 calls.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

namespace ActiproSoftware.SyntaxEditor.Addons.Dynamic
{
	// A language read from a language definition file:
	//   <SyntaxLanguage Key="..." SyntaxLanguageTypeName="Namespace.Class, Assembly" [LineCommentDelimiter="//"]>
	//     <State Key="DefaultState"> [<State Key="..."/> child states] </State>
	//   </SyntaxLanguage>
	// The first state is the default one. It tokenizes by the lexical scopes that code adds to its states.
	public class DynamicSyntaxLanguage : SyntaxLanguage
	{
		protected DynamicSyntaxLanguage()
		{
		}

		public static DynamicSyntaxLanguage LoadFromXml(string path, int encryptionKey)
		{
			XmlDocument xml = new XmlDocument();
			xml.Load(path);
			XmlElement root = xml.DocumentElement;
			string typeName = root.GetAttribute("SyntaxLanguageTypeName");
			DynamicSyntaxLanguage language = typeName.Length == 0 ? new DynamicSyntaxLanguage() : (DynamicSyntaxLanguage)Activator.CreateInstance(FindType(typeName));
			language.Key = root.GetAttribute("Key");
			if (root.HasAttribute("LineCommentDelimiter"))
				language.LineCommentDelimiter = root.GetAttribute("LineCommentDelimiter");
			foreach (XmlElement element in root.SelectNodes("State"))
			{
				ILexicalState state = AddState(language, element);
				if (language.DefaultLexicalState == null)
					language.DefaultLexicalState = state;
			}
			return language;
		}

		static ILexicalState AddState(SyntaxLanguage language, XmlElement element)
		{
			DynamicLexicalState state = new DynamicLexicalState(0, element.GetAttribute("Key"));
			language.LexicalStates.Add(state);
			foreach (XmlElement child in element.SelectNodes("State"))
				state.ChildLexicalStates.Add(AddState(language, child));
			return state;
		}

		// "Namespace.Class, Assembly", looked up first among the assemblies already loaded.
		static Type FindType(string typeName)
		{
			string[] parts = typeName.Split(new[] { ',' }, 2);
			string assemblyName = parts.Length > 1 ? parts[1].Trim() : null;
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (assemblyName == null || assembly.GetName().Name == assemblyName)
				{
					Type type = assembly.GetType(parts[0].Trim());
					if (type != null)
						return type;
				}
			}
			return Type.GetType(typeName, true);
		}
	}

	public class DynamicLexicalState : ILexicalState
	{
		public DynamicLexicalState(int id, string key)
		{
			Key = key;
			ChildLexicalStates = new LexicalStateCollection(null);
			LexicalScopes = new LexicalScopeCollection();
		}

		public string Key { get; private set; }
		public string DefaultTokenKey { get; set; }
		public HighlightingStyle DefaultHighlightingStyle { get; set; }
		public ILexicalState LexicalStateTransitionLexicalState { get; set; }
		public LexicalStateCollection ChildLexicalStates { get; private set; }
		public LexicalScopeCollection LexicalScopes { get; private set; }
		internal SyntaxLanguage Language { get; set; }
	}

	public class DynamicLexicalScope : ILexicalScope
	{
		public LexicalPatternGroup StartLexicalPatternGroup { get; set; }
		public LexicalPatternGroup EndLexicalPatternGroup { get; set; }
	}

	// The lexer: in a state, a child state's scope starts where its start pattern matches; inside it the text is
	// lexed in the state it hands over to (another language's) until the scope's end pattern. Text between
	// patterns becomes default tokens of the current language: words, blanks, line ends, single other characters.
	static class DynamicLexer
	{
		public static List<IToken> Tokenize(string text, SyntaxLanguage language)
		{
			List<IToken> tokens = new List<IToken>();
			Lex(text, 0, language, language != null ? language.DefaultLexicalState : null, null, tokens);
			if (tokens.Count == 0)
				tokens.Add(new Token(0, 0, 0, language, null));
			return tokens;
		}

		static int Lex(string text, int pos, SyntaxLanguage language, ILexicalState state, LexicalPatternGroup end, List<IToken> tokens)
		{
			int textStart = pos;
			while (pos < text.Length)
			{
				if (end != null && end.Match(text, pos) > 0)
					break;
				int next = state != null ? EnterScope(text, pos, language, state, textStart, tokens) : -1;
				if (next < 0)
				{
					pos++;
				}
				else
				{
					pos = next;
					textStart = pos;
				}
			}
			AddText(text, textStart, pos, language, state, tokens);
			return pos;
		}

		// Lexes the scope of a child state that starts at pos; returns the offset after it, or -1.
		static int EnterScope(string text, int pos, SyntaxLanguage language, ILexicalState state, int textStart, List<IToken> tokens)
		{
			foreach (ILexicalState child in state.ChildLexicalStates)
			{
				foreach (ILexicalScope scope in child.LexicalScopes)
				{
					LexicalPatternGroup start = scope.StartLexicalPatternGroup, end = scope.EndLexicalPatternGroup;
					int length = start != null ? start.Match(text, pos) : 0;
					if (length == 0)
						continue;
					AddText(text, textStart, pos, language, state, tokens);
					SyntaxLanguage childLanguage = LanguageOf(child) ?? language;
					tokens.Add(new Token(start.TokenID, pos, pos + length, childLanguage, start.Style));
					pos += length;
					ILexicalState inner = child.LexicalStateTransitionLexicalState ?? child;
					pos = Lex(text, pos, LanguageOf(inner) ?? childLanguage, inner, end, tokens);
					int endLength = end != null && pos < text.Length ? end.Match(text, pos) : 0;
					if (endLength > 0)
					{
						tokens.Add(new Token(end.TokenID, pos, pos + endLength, childLanguage, end.Style));
						pos += endLength;
					}
					return pos;
				}
			}
			return -1;
		}

		static SyntaxLanguage LanguageOf(ILexicalState state)
		{
			DynamicLexicalState dynamicState = state as DynamicLexicalState;
			return dynamicState != null ? dynamicState.Language : null;
		}

		static void AddText(string text, int start, int end, SyntaxLanguage language, ILexicalState state, List<IToken> tokens)
		{
			HighlightingStyle style = state != null ? state.DefaultHighlightingStyle : null;
			int pos = start;
			while (pos < end)
			{
				int next = pos + 1;
				if (Document.IsWordChar(text[pos]))
				{
					while (next < end && Document.IsWordChar(text[next]))
						next++;
				}
				else if (text[pos] == ' ' || text[pos] == '\t')
				{
					while (next < end && (text[next] == ' ' || text[next] == '\t'))
						next++;
				}
				tokens.Add(new Token(0, pos, next, language, style));
				pos = next;
			}
		}
	}
}

// Stand-in for ActiproSoftware SyntaxEditor 4 (commercial, in no registry): plain, only what 001 calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;

namespace ActiproSoftware.SyntaxEditor.Addons.Dynamic
{
	// A language read from a language definition file, the elements of the format that the files use:
	//   <SyntaxLanguage Key="..." SyntaxLanguageTypeName="Namespace.Class, Assembly" [LineCommentDelimiter="//"]>
	//     <Styles> <Style Key="..." Name="..." ForeColor="Blue" /> </Styles>
	//     <States>
	//       <State Key="DefaultState" [DefaultHighlightingStyle="style key"]>
	//         <Scopes> <Scope> start and end pattern groups, Type="StartScope" / Type="EndScope" </Scope> </Scopes>
	//         <PatternGroups>
	//           <ExplicitPatternGroup TokenKey="..." [Style="..."] [LookAhead="regex"] [CaseSensitivity="Insensitive"]
	//             PatternValue="text"> or <ExplicitPatterns>words, blank separated</ExplicitPatterns>
	//           <RegexPatternGroup TokenKey="..." [Style="..."] [LookAhead="regex"] PatternValue="regex" />
	//         </PatternGroups>
	//         <ChildStates> <ChildState Key="..." /> </ChildStates>
	//       </State>
	//     </States>
	//   </SyntaxLanguage>
	// The first state is the default one. It tokenizes by the states' scopes and pattern groups, and by the lexical
	// scopes that code adds to its states.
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
			foreach (XmlElement element in Children(root, "Styles", "Style"))
			{
				language.HighlightingStyles.Add(new HighlightingStyle(element.GetAttribute("Key"), element.GetAttribute("Name"), ColorTranslator.FromHtml(element.GetAttribute("ForeColor")), Color.Empty));
			}
			foreach (XmlElement element in Children(root, "States", "State"))
			{
				DynamicLexicalState state = new DynamicLexicalState(0, element.GetAttribute("Key"));
				state.DefaultHighlightingStyle = language.HighlightingStyles[element.GetAttribute("DefaultHighlightingStyle")];
				foreach (XmlElement scope in Children(element, "Scopes", "Scope"))
				{
					DynamicLexicalScope lexicalScope = new DynamicLexicalScope();
					foreach (XmlElement group in scope.ChildNodes.OfType<XmlElement>())
					{
						if (group.GetAttribute("Type") == "StartScope")
							lexicalScope.StartLexicalPatternGroup = ReadPatternGroup(language, group);
						else if (group.GetAttribute("Type") == "EndScope")
							lexicalScope.EndLexicalPatternGroup = ReadPatternGroup(language, group);
					}
					state.LexicalScopes.Add(lexicalScope);
				}
				foreach (XmlElement group in Children(element, "PatternGroups", null))
				{
					state.PatternGroups.Add(ReadPatternGroup(language, group));
				}
				language.LexicalStates.Add(state);
				if (language.DefaultLexicalState == null)
					language.DefaultLexicalState = state;
			}
			foreach (XmlElement element in Children(root, "States", "State"))
			{
				foreach (XmlElement child in Children(element, "ChildStates", "ChildState"))
					language.LexicalStates[element.GetAttribute("Key")].ChildLexicalStates.Add(language.LexicalStates[child.GetAttribute("Key")]);
			}
			return language;
		}

		// The elements named item (any, if null) in the element named list under parent.
		static IEnumerable<XmlElement> Children(XmlElement parent, string list, string item)
		{
			return parent.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == list).SelectMany(e => e.ChildNodes.OfType<XmlElement>()).Where(e => item == null || e.LocalName == item);
		}

		// An explicit group matches its text or any of its words, a regex group its pattern; either only where its look-ahead follows.
		static LexicalPatternGroup ReadPatternGroup(SyntaxLanguage language, XmlElement element)
		{
			string pattern = element.GetAttribute("PatternValue");
			string[] words = null;
			if (element.LocalName == "ExplicitPatternGroup")
			{
				words = element.HasAttribute("PatternValue") ? new[] { pattern } : element.InnerText.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				pattern = string.Join("|", words.OrderByDescending(w => w.Length).Select(Regex.Escape));
			}
			if (element.HasAttribute("LookAhead"))
				pattern = "(?:" + pattern + ")(?=" + element.GetAttribute("LookAhead") + ")";
			HighlightingStyle style = language.HighlightingStyles[element.GetAttribute("Style")];
			LexicalPatternGroup group = new LexicalPatternGroup(LexicalPatternType.RegularExpression, element.GetAttribute("TokenKey"), style, pattern);
			group.IgnoreCase = element.GetAttribute("CaseSensitivity") == "Insensitive";
			if (words != null)
			{
				string first = string.Concat(words.Select(w => w[0]));
				group.FirstCharacters = group.IgnoreCase ? first.ToLowerInvariant() + first.ToUpperInvariant() : first;
			}
			return group;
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
		internal List<LexicalPatternGroup> PatternGroups { get; } = new List<LexicalPatternGroup>();
	}

	public class DynamicLexicalScope : ILexicalScope
	{
		public LexicalPatternGroup StartLexicalPatternGroup { get; set; }
		public LexicalPatternGroup EndLexicalPatternGroup { get; set; }
	}

	// The lexer: in a state, a child state's scope starts where its start pattern matches; inside it the text is
	// lexed in the state it hands over to (another language's) until the scope's end pattern. Elsewhere the state's
	// pattern groups make tokens where they match, tried at each word's start and each other character. Text between
	// them becomes default tokens of the current language (words, blanks, line ends, single other characters), unless
	// the language lexes it in code (the .NET languages).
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
					next = MatchPatternGroup(text, pos, language, state as DynamicLexicalState, textStart, tokens);
				if (next < 0)
				{
					pos = Document.IsWordChar(text[pos]) ? WordEnd(text, pos, text.Length) : pos + 1;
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
					tokens.Add(new Token(start.TokenID, pos, pos + length, childLanguage, start.Style ?? child.DefaultHighlightingStyle));
					pos += length;
					ILexicalState inner = child.LexicalStateTransitionLexicalState ?? child;
					pos = Lex(text, pos, LanguageOf(inner) ?? childLanguage, inner, end, tokens);
					int endLength = end != null && pos < text.Length ? end.Match(text, pos) : 0;
					if (endLength > 0)
					{
						tokens.Add(new Token(end.TokenID, pos, pos + endLength, childLanguage, end.Style ?? child.DefaultHighlightingStyle));
						pos += endLength;
					}
					return pos;
				}
			}
			return -1;
		}

		// Makes the token of the state's first pattern group that matches at pos; returns the offset after it, or -1.
		static int MatchPatternGroup(string text, int pos, SyntaxLanguage language, DynamicLexicalState state, int textStart, List<IToken> tokens)
		{
			if (state == null)
				return -1;
			foreach (LexicalPatternGroup group in state.PatternGroups)
			{
				int length = group.Match(text, pos);
				if (length == 0)
					continue;
				AddText(text, textStart, pos, language, state, tokens);
				tokens.Add(new Token(group.TokenID, pos, pos + length, language, group.Style ?? state.DefaultHighlightingStyle));
				return pos + length;
			}
			return -1;
		}

		static SyntaxLanguage LanguageOf(ILexicalState state)
		{
			DynamicLexicalState dynamicState = state as DynamicLexicalState;
			return dynamicState != null ? dynamicState.Language : null;
		}

		static int WordEnd(string text, int pos, int end)
		{
			while (pos < end && Document.IsWordChar(text[pos]))
				pos++;
			return pos;
		}

		static void AddText(string text, int start, int end, SyntaxLanguage language, ILexicalState state, List<IToken> tokens)
		{
			if (start < end && (language == null || !language.LexCode(text, start, end, tokens)))
				AddWords(text, start, end, language, state != null ? state.DefaultHighlightingStyle : null, tokens);
		}

		// Default tokens: words, blanks, single other characters.
		internal static void AddWords(string text, int start, int end, SyntaxLanguage language, HighlightingStyle style, List<IToken> tokens)
		{
			int pos = start;
			while (pos < end)
			{
				int next = pos + 1;
				if (Document.IsWordChar(text[pos]))
				{
					next = WordEnd(text, next, end);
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

/*
 * Provides seven syntax-editor languages (C, C++, Python, MSIL, PowerShell, batch and Pascal) that
 * share their behaviour and differ only in the lexer definition they load. Each class derives from
 * DynamicSyntaxLanguage and is built by its static CreateLanguage, which loads an XML lexer file
 * from Program.DynamicLexersPath and turns error display off. Bracket highlighting, semantic
 * parsing and highlighting-style lookup are all handed to CommonLanguageBehaviour, so changing
 * that shared class changes every language here at once. IntelliPrompt member lists are reported
 * as supported by each language.
 */
using ActiproSoftware.SyntaxEditor.Addons.Dynamic;
using ActiproSoftware.SyntaxEditor;
using System.Windows.Forms;

namespace QualeNo
{
	/// <summary>
	/// Language for the C lexer definition; its overrides are the template that the six classes
	/// below repeat line for line.
	/// </summary>
	public class CHostLanguage : DynamicSyntaxLanguage
	{
        /// <summary>
        /// The base update runs first and the shared handler second, both on the same event args,
        /// so the shared step works on whatever the base has already done.
        /// </summary>
        protected override void OnSyntaxEditorViewBracketHighlightingUpdate(SyntaxEditor syntaxEditor, EditorViewBracketHighlightingEventArgs e)
        {
            base.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);

            CommonLanguageBehaviour.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);
        }
		
		/// <summary>
		/// Factory used in place of a constructor, because the grammar, token and style data come
		/// from the XML file rather than from code.
		/// </summary>
		public static CHostLanguage CreateLanguage()
		{
			// Plain string concatenation, not Path.Combine, so DynamicLexersPath must already end
			// with a directory separator. The cast succeeds only if LoadFromXml returns an
			// instance of this class; otherwise it throws InvalidCastException.
			CHostLanguage sl =(CHostLanguage) DynamicSyntaxLanguage.LoadFromXml(Program.DynamicLexersPath + "ActiproSoftware.C.xml", 0);
			// Set on the freshly loaded object before it is returned, so callers never see the
			// language with error display still enabled.
			sl.ErrorDisplayEnabled = false;
			return sl;
		}

        /// <summary>
        /// The base method is not called; all semantic parsing for the given range and flags is
        /// left to the shared implementation.
        /// </summary>
        public override void PerformSemanticParse(ActiproSoftware.SyntaxEditor.Document document, ActiproSoftware.SyntaxEditor.TextRange parseTextRange, ActiproSoftware.SyntaxEditor.SemanticParseFlags flags)
        {
            CommonLanguageBehaviour.PerformSemanticParse(document, parseTextRange, flags);
        }

        /// <summary>
        /// The style the dynamic lexer would normally pick is computed first and passed in, and the
        /// shared method returns the style that is finally used for the token.
        /// </summary>
        public override HighlightingStyle GetHighlightingStyle(IToken token)
        {
            return CommonLanguageBehaviour.GetHighlightingStyle(token, base.GetHighlightingStyle(token));
        }

        /// <summary>
        /// Returns true unconditionally, with no check of the document or the caret position.
        /// </summary>
        public override bool IntelliPromptMemberListSupported
        {
            get
            {
                return true;
            }
        }
    }

	/// <summary>
	/// C++ variant; apart from the XML file name it matches CHostLanguage, so a change to one
	/// override normally needs to be made in all seven classes.
	/// </summary>
	public class CPPHostLanguage : DynamicSyntaxLanguage
	{
        protected override void OnSyntaxEditorViewBracketHighlightingUpdate(SyntaxEditor syntaxEditor, EditorViewBracketHighlightingEventArgs e)
        {
            base.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);

            CommonLanguageBehaviour.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);
        }

        public static CPPHostLanguage CreateLanguage()
        {
			// Same loading path as the C language, but with the C++ definition file; the cast ties
			// that file to this class.
			CPPHostLanguage sl =(CPPHostLanguage) DynamicSyntaxLanguage.LoadFromXml(Program.DynamicLexersPath + "ActiproSoftware.CPP.xml", 0);
			sl.ErrorDisplayEnabled = false;
			return sl;
		}

        public override void PerformSemanticParse(ActiproSoftware.SyntaxEditor.Document document, ActiproSoftware.SyntaxEditor.TextRange parseTextRange, ActiproSoftware.SyntaxEditor.SemanticParseFlags flags)
        {
            CommonLanguageBehaviour.PerformSemanticParse(document, parseTextRange, flags);
        }

        public override HighlightingStyle GetHighlightingStyle(IToken token)
        {
            return CommonLanguageBehaviour.GetHighlightingStyle(token, base.GetHighlightingStyle(token));
        }

        public override bool IntelliPromptMemberListSupported
        {
            get
            {
                return true;
            }
        }
    }

	/// <summary>
	/// Python variant of the same pattern.
	/// </summary>
	public class PythonHostLanguage : DynamicSyntaxLanguage
	{
        protected override void OnSyntaxEditorViewBracketHighlightingUpdate(SyntaxEditor syntaxEditor, EditorViewBracketHighlightingEventArgs e)
        {
            base.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);

            CommonLanguageBehaviour.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);
        }
        public static PythonHostLanguage CreateLanguage()
        {
			// A missing or unreadable Python definition file makes this factory fail, because no
			// fallback is tried.
			PythonHostLanguage sl =(PythonHostLanguage) DynamicSyntaxLanguage.LoadFromXml(Program.DynamicLexersPath + "ActiproSoftware.Python.xml", 0);
			sl.ErrorDisplayEnabled = false;
			return sl;
		}

        public override void PerformSemanticParse(ActiproSoftware.SyntaxEditor.Document document, ActiproSoftware.SyntaxEditor.TextRange parseTextRange, ActiproSoftware.SyntaxEditor.SemanticParseFlags flags)
        {
            CommonLanguageBehaviour.PerformSemanticParse(document, parseTextRange, flags);
        }

        public override HighlightingStyle GetHighlightingStyle(IToken token)
        {
            return CommonLanguageBehaviour.GetHighlightingStyle(token, base.GetHighlightingStyle(token));
        }

        public override bool IntelliPromptMemberListSupported
        {
            get
            {
                return true;
            }
        }
    }

	/// <summary>
	/// MSIL variant of the same pattern.
	/// </summary>
	public class MSILHostLanguage : DynamicSyntaxLanguage
	{
        protected override void OnSyntaxEditorViewBracketHighlightingUpdate(SyntaxEditor syntaxEditor, EditorViewBracketHighlightingEventArgs e)
        {
            base.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);

            CommonLanguageBehaviour.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);
        }
        public static MSILHostLanguage CreateLanguage()
        {
			// Loads the MSIL definition; ErrorDisplayEnabled is then cleared exactly as for the
			// other languages.
			MSILHostLanguage sl =(MSILHostLanguage) DynamicSyntaxLanguage.LoadFromXml(Program.DynamicLexersPath + "ActiproSoftware.MSIL.xml", 0);
			sl.ErrorDisplayEnabled = false;
			return sl;
		}

        public override void PerformSemanticParse(ActiproSoftware.SyntaxEditor.Document document, ActiproSoftware.SyntaxEditor.TextRange parseTextRange, ActiproSoftware.SyntaxEditor.SemanticParseFlags flags)
        {
            CommonLanguageBehaviour.PerformSemanticParse(document, parseTextRange, flags);
        }

        public override HighlightingStyle GetHighlightingStyle(IToken token)
        {
            return CommonLanguageBehaviour.GetHighlightingStyle(token, base.GetHighlightingStyle(token));
        }

        public override bool IntelliPromptMemberListSupported
        {
            get
            {
                return true;
            }
        }
    }

    /// <summary>
    /// PowerShell variant; this class and the two after it differ only in brace and indent style
    /// from the four above.
    /// </summary>
    public class PowerShellHostLanguage : DynamicSyntaxLanguage
    {
        protected override void OnSyntaxEditorViewBracketHighlightingUpdate(SyntaxEditor syntaxEditor, EditorViewBracketHighlightingEventArgs e)
        {
            base.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);

            CommonLanguageBehaviour.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);
        }
        public static PowerShellHostLanguage CreateLanguage()
        {
            // Loads the PowerShell definition from the same lexer directory.
            PowerShellHostLanguage sl = (PowerShellHostLanguage)DynamicSyntaxLanguage.LoadFromXml(Program.DynamicLexersPath + "ActiproSoftware.PowerShell.xml", 0);
            sl.ErrorDisplayEnabled = false;
            return sl;
        }

        public override void PerformSemanticParse(ActiproSoftware.SyntaxEditor.Document document, ActiproSoftware.SyntaxEditor.TextRange parseTextRange, ActiproSoftware.SyntaxEditor.SemanticParseFlags flags)
        {
            CommonLanguageBehaviour.PerformSemanticParse(document, parseTextRange, flags);
        }

        public override HighlightingStyle GetHighlightingStyle(IToken token)
        {
            return CommonLanguageBehaviour.GetHighlightingStyle(token, base.GetHighlightingStyle(token));
        }

        public override bool IntelliPromptMemberListSupported
        {
            get
            {
                return true;
            }
        }
    }

    /// <summary>
    /// Batch file variant of the same pattern.
    /// </summary>
    public class BatchHostLanguage : DynamicSyntaxLanguage
    {
        protected override void OnSyntaxEditorViewBracketHighlightingUpdate(SyntaxEditor syntaxEditor, EditorViewBracketHighlightingEventArgs e)
        {
            base.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);

            CommonLanguageBehaviour.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);
        }

        public static BatchHostLanguage CreateLanguage()
        {
            // The definition file is named Batchfile rather than Batch, so the string must match
            // the file on disk exactly.
            BatchHostLanguage sl = (BatchHostLanguage)DynamicSyntaxLanguage.LoadFromXml(Program.DynamicLexersPath + "ActiproSoftware.Batchfile.xml", 0);
            sl.ErrorDisplayEnabled = false;
            return sl;
        }

        public override void PerformSemanticParse(ActiproSoftware.SyntaxEditor.Document document, ActiproSoftware.SyntaxEditor.TextRange parseTextRange, ActiproSoftware.SyntaxEditor.SemanticParseFlags flags)
        {
            CommonLanguageBehaviour.PerformSemanticParse(document, parseTextRange, flags);
        }

        public override HighlightingStyle GetHighlightingStyle(IToken token)
        {
            return CommonLanguageBehaviour.GetHighlightingStyle(token, base.GetHighlightingStyle(token));
        }

        public override bool IntelliPromptMemberListSupported
        {
            get
            {
                return true;
            }
        }
    }

    /// <summary>
    /// Pascal variant, the last of the seven, with the same delegation to CommonLanguageBehaviour.
    /// </summary>
    public class PascalHostLanguage : DynamicSyntaxLanguage
    {
        protected override void OnSyntaxEditorViewBracketHighlightingUpdate(SyntaxEditor syntaxEditor, EditorViewBracketHighlightingEventArgs e)
        {
            base.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);

            CommonLanguageBehaviour.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);
        }

        public static PascalHostLanguage CreateLanguage()
        {
            // Loads the Pascal definition; as in every factory here, the second argument to
            // LoadFromXml is passed as 0.
            PascalHostLanguage sl = (PascalHostLanguage)DynamicSyntaxLanguage.LoadFromXml(Program.DynamicLexersPath + "ActiproSoftware.Pascal.xml", 0);
            sl.ErrorDisplayEnabled = false;
            return sl;
        }

        public override void PerformSemanticParse(ActiproSoftware.SyntaxEditor.Document document, ActiproSoftware.SyntaxEditor.TextRange parseTextRange, ActiproSoftware.SyntaxEditor.SemanticParseFlags flags)
        {
            CommonLanguageBehaviour.PerformSemanticParse(document, parseTextRange, flags);
        }

        public override HighlightingStyle GetHighlightingStyle(IToken token)
        {
            return CommonLanguageBehaviour.GetHighlightingStyle(token, base.GetHighlightingStyle(token));
        }

        /// <summary>
        /// Like the other six classes, it reports member lists as supported without any condition.
        /// </summary>
        public override bool IntelliPromptMemberListSupported
        {
            get
            {
                return true;
            }
        }
    }
}

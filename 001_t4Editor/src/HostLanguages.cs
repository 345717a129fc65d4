/*
 * Defines a base syntax language for the template host languages and ten concrete languages built
 * on it. The base routes bracket highlighting, semantic parsing and highlighting styles to
 * CommonLanguageBehaviour. Each concrete class has a static factory that loads its lexer
 * definition from Program.DynamicLexersPath, turns off error display and casts the loaded language
 * to its own type. That cast throws unless the loaded language is an instance of that exact class.
 */
using ActiproSoftware.SyntaxEditor.Addons.Dynamic;
using ActiproSoftware.SyntaxEditor;

namespace QualeNo
{
	// What the ten host languages below share, as each of CHostLanguage.cs has it: T4 brackets, parse and highlighting by CommonLanguageBehaviour.
	public abstract class HostLanguage : DynamicSyntaxLanguage
	{
        /// <summary>
        /// Runs the base bracket highlighting first, so that CommonLanguageBehaviour then works on
        /// event args the base has already handled.
        /// </summary>
        protected override void OnSyntaxEditorViewBracketHighlightingUpdate(SyntaxEditor syntaxEditor, EditorViewBracketHighlightingEventArgs e)
        {
            base.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);

            CommonLanguageBehaviour.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);
        }

        /// <summary>
        /// The base semantic parse is not called, so CommonLanguageBehaviour does all of the
        /// parsing for every host language.
        /// </summary>
        public override void PerformSemanticParse(ActiproSoftware.SyntaxEditor.Document document, ActiproSoftware.SyntaxEditor.TextRange parseTextRange, ActiproSoftware.SyntaxEditor.SemanticParseFlags flags)
        {
            CommonLanguageBehaviour.PerformSemanticParse(document, parseTextRange, flags);
        }

        /// <summary>
        /// Computes the style from the lexer definition first and passes it in along with the
        /// token, so CommonLanguageBehaviour has it to work from.
        /// </summary>
        public override HighlightingStyle GetHighlightingStyle(IToken token)
        {
            return CommonLanguageBehaviour.GetHighlightingStyle(token, base.GetHighlightingStyle(token));
        }

        /// <summary>
        /// Member lists are switched on for every host language, whatever its definition file says.
        /// </summary>
        public override bool IntelliPromptMemberListSupported
        {
            get
            {
                return true;
            }
        }
    }

	public class CSharpHostLanguage : HostLanguage
	{
        public static CSharpHostLanguage CreateLanguage()
        {
            // DynamicLexersPath ends with a separator, so the file name is appended directly. The
            // cast throws if the loaded language is not a CSharpHostLanguage.
            CSharpHostLanguage sl = (CSharpHostLanguage)DynamicSyntaxLanguage.LoadFromXml(Program.DynamicLexersPath + "ActiproSoftware.CSharp.xml", 0);
            sl.ErrorDisplayEnabled = false;
            return sl;
        }
    }

	public class VBHostLanguage : HostLanguage
	{
        public static VBHostLanguage CreateLanguage()
        {
            // Same pattern as the C# factory, with the VB.NET definition file and the
            // VBHostLanguage cast.
            VBHostLanguage sl = (VBHostLanguage)DynamicSyntaxLanguage.LoadFromXml(Program.DynamicLexersPath + "ActiproSoftware.VBDotNet.xml", 0);
            sl.ErrorDisplayEnabled = false;
            return sl;
        }
    }

	public class XmlHostLanguage : HostLanguage
	{
        public static XmlHostLanguage CreateLanguage()
        {
            // Same pattern, with the XML definition file.
            XmlHostLanguage sl = (XmlHostLanguage)DynamicSyntaxLanguage.LoadFromXml(Program.DynamicLexersPath + "ActiproSoftware.XML.xml", 0);
            sl.ErrorDisplayEnabled = false;
            return sl;
        }
    }

	public class XamlHostLanguage : HostLanguage
	{
        public static XamlHostLanguage CreateLanguage()
        {
            XamlHostLanguage sl = (XamlHostLanguage)DynamicSyntaxLanguage.LoadFromXml(Program.DynamicLexersPath + "ActiproSoftware.XAML.xml", 0);
            sl.ErrorDisplayEnabled = false;
            return sl;
        }
    }

	public class HTMLHostLanguage : HostLanguage
	{
        public static HTMLHostLanguage CreateLanguage()
        {
            HTMLHostLanguage sl = (HTMLHostLanguage)DynamicSyntaxLanguage.LoadFromXml(Program.DynamicLexersPath + "ActiproSoftware.HTML.xml", 0);
            sl.ErrorDisplayEnabled = false;
            return sl;
        }
    }

	public class PHPHostLanguage : HostLanguage
	{
        public static PHPHostLanguage CreateLanguage()
        {
            // Same pattern, with the PHP definition file.
            PHPHostLanguage sl = (PHPHostLanguage)DynamicSyntaxLanguage.LoadFromXml(Program.DynamicLexersPath + "ActiproSoftware.PHP.xml", 0);
            sl.ErrorDisplayEnabled = false;
            return sl;
        }
    }

	public class CssHostLanguage : HostLanguage
	{
        public static CssHostLanguage CreateLanguage()
        {
            CssHostLanguage sl = (CssHostLanguage)DynamicSyntaxLanguage.LoadFromXml(Program.DynamicLexersPath + "ActiproSoftware.CSS.xml", 0);
            sl.ErrorDisplayEnabled = false;
            return sl;
        }
    }

	public class JScriptHostLanguage : HostLanguage
	{
        public static JScriptHostLanguage CreateLanguage()
        {
            JScriptHostLanguage sl = (JScriptHostLanguage)DynamicSyntaxLanguage.LoadFromXml(Program.DynamicLexersPath + "ActiproSoftware.JScript.xml", 0);
            sl.ErrorDisplayEnabled = false;
            return sl;
        }
    }

	public class JavaHostLanguage : HostLanguage
	{
        public static JavaHostLanguage CreateLanguage()
        {
            JavaHostLanguage sl = (JavaHostLanguage)DynamicSyntaxLanguage.LoadFromXml(Program.DynamicLexersPath + "ActiproSoftware.Java.xml", 0);
            sl.ErrorDisplayEnabled = false;
            return sl;
        }
    }

	public class SQLHostLanguage : HostLanguage
	{
        public static SQLHostLanguage CreateLanguage()
        {
            // Same pattern, with the SQL definition file; each factory returns a new instance on
            // every call.
            SQLHostLanguage sl = (SQLHostLanguage)DynamicSyntaxLanguage.LoadFromXml(Program.DynamicLexersPath + "ActiproSoftware.SQL.xml", 0);
            sl.ErrorDisplayEnabled = false;
            return sl;
        }
    }
}

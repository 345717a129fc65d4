using ActiproSoftware.SyntaxEditor.Addons.Dynamic;
using ActiproSoftware.SyntaxEditor;

namespace QualeNo
{
	public class CSharpHostLanguage : DynamicSyntaxLanguage
	{
        protected override void OnSyntaxEditorViewBracketHighlightingUpdate(SyntaxEditor syntaxEditor, EditorViewBracketHighlightingEventArgs e)
        {
            base.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);

            CommonLanguageBehaviour.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);
        }

        public static CSharpHostLanguage CreateLanguage()
        {
            CSharpHostLanguage sl = (CSharpHostLanguage)DynamicSyntaxLanguage.LoadFromXml(Program.DynamicLexersPath + "ActiproSoftware.CSharp.xml", 0);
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

	public class VBHostLanguage : DynamicSyntaxLanguage
	{
        protected override void OnSyntaxEditorViewBracketHighlightingUpdate(SyntaxEditor syntaxEditor, EditorViewBracketHighlightingEventArgs e)
        {
            base.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);

            CommonLanguageBehaviour.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);
        }

        public static VBHostLanguage CreateLanguage()
        {
            VBHostLanguage sl = (VBHostLanguage)DynamicSyntaxLanguage.LoadFromXml(Program.DynamicLexersPath + "ActiproSoftware.VBDotNet.xml", 0);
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

	public class XmlHostLanguage : DynamicSyntaxLanguage
	{
        protected override void OnSyntaxEditorViewBracketHighlightingUpdate(SyntaxEditor syntaxEditor, EditorViewBracketHighlightingEventArgs e)
        {
            base.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);

            CommonLanguageBehaviour.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);
        }

        public static XmlHostLanguage CreateLanguage()
        {
            XmlHostLanguage sl = (XmlHostLanguage)DynamicSyntaxLanguage.LoadFromXml(Program.DynamicLexersPath + "ActiproSoftware.XML.xml", 0);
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

	public class XamlHostLanguage : DynamicSyntaxLanguage
	{
        protected override void OnSyntaxEditorViewBracketHighlightingUpdate(SyntaxEditor syntaxEditor, EditorViewBracketHighlightingEventArgs e)
        {
            base.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);

            CommonLanguageBehaviour.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);
        }

        public static XamlHostLanguage CreateLanguage()
        {
            XamlHostLanguage sl = (XamlHostLanguage)DynamicSyntaxLanguage.LoadFromXml(Program.DynamicLexersPath + "ActiproSoftware.XAML.xml", 0);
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

	public class HTMLHostLanguage : DynamicSyntaxLanguage
	{
        protected override void OnSyntaxEditorViewBracketHighlightingUpdate(SyntaxEditor syntaxEditor, EditorViewBracketHighlightingEventArgs e)
        {
            base.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);

            CommonLanguageBehaviour.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);
        }

        public static HTMLHostLanguage CreateLanguage()
        {
            HTMLHostLanguage sl = (HTMLHostLanguage)DynamicSyntaxLanguage.LoadFromXml(Program.DynamicLexersPath + "ActiproSoftware.HTML.xml", 0);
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

	public class PHPHostLanguage : DynamicSyntaxLanguage
	{
        protected override void OnSyntaxEditorViewBracketHighlightingUpdate(SyntaxEditor syntaxEditor, EditorViewBracketHighlightingEventArgs e)
        {
            base.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);

            CommonLanguageBehaviour.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);
        }

        public static PHPHostLanguage CreateLanguage()
        {
            PHPHostLanguage sl = (PHPHostLanguage)DynamicSyntaxLanguage.LoadFromXml(Program.DynamicLexersPath + "ActiproSoftware.PHP.xml", 0);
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

	public class CssHostLanguage : DynamicSyntaxLanguage
	{
        protected override void OnSyntaxEditorViewBracketHighlightingUpdate(SyntaxEditor syntaxEditor, EditorViewBracketHighlightingEventArgs e)
        {
            base.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);

            CommonLanguageBehaviour.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);
        }

        public static CssHostLanguage CreateLanguage()
        {
            CssHostLanguage sl = (CssHostLanguage)DynamicSyntaxLanguage.LoadFromXml(Program.DynamicLexersPath + "ActiproSoftware.CSS.xml", 0);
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

	public class JScriptHostLanguage : DynamicSyntaxLanguage
	{
        protected override void OnSyntaxEditorViewBracketHighlightingUpdate(SyntaxEditor syntaxEditor, EditorViewBracketHighlightingEventArgs e)
        {
            base.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);

            CommonLanguageBehaviour.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);
        }

        public static JScriptHostLanguage CreateLanguage()
        {
            JScriptHostLanguage sl = (JScriptHostLanguage)DynamicSyntaxLanguage.LoadFromXml(Program.DynamicLexersPath + "ActiproSoftware.JScript.xml", 0);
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

	public class JavaHostLanguage : DynamicSyntaxLanguage
	{
        protected override void OnSyntaxEditorViewBracketHighlightingUpdate(SyntaxEditor syntaxEditor, EditorViewBracketHighlightingEventArgs e)
        {
            base.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);

            CommonLanguageBehaviour.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);
        }

        public static JavaHostLanguage CreateLanguage()
        {
            JavaHostLanguage sl = (JavaHostLanguage)DynamicSyntaxLanguage.LoadFromXml(Program.DynamicLexersPath + "ActiproSoftware.Java.xml", 0);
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

	public class SQLHostLanguage : DynamicSyntaxLanguage
	{
        protected override void OnSyntaxEditorViewBracketHighlightingUpdate(SyntaxEditor syntaxEditor, EditorViewBracketHighlightingEventArgs e)
        {
            base.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);

            CommonLanguageBehaviour.OnSyntaxEditorViewBracketHighlightingUpdate(syntaxEditor, e);
        }

        public static SQLHostLanguage CreateLanguage()
        {
            SQLHostLanguage sl = (SQLHostLanguage)DynamicSyntaxLanguage.LoadFromXml(Program.DynamicLexersPath + "ActiproSoftware.SQL.xml", 0);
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
}

/*
 * Configures the editor's syntax languages for T4 templates and drives their background parsing.
 * CreateParserEngine builds one host language per output extension and code language, adds T4
 * delimiter lexing to each, and assigns languages to the open editors. SetLanguagesAndImports
 * picks a host from the file extension or from the template and output directives, then feeds
 * referenced assemblies into a project resolver. PerformSemanticParse gathers included files,
 * wraps the template's code in a generated class inside a companion document linked through Tag,
 * and queues it for parsing. CodeDocument_SemanticParseDataChanged then carries the results back
 * as error list entries, underlines and class highlights.
 */
namespace QualeNo
{
    using ActiproSoftware.ComponentModel;
    using ActiproSoftware.SyntaxEditor;
    using ActiproSoftware.SyntaxEditor.Addons.CSharp;
    using ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast;
    using ActiproSoftware.SyntaxEditor.Addons.DotNet.Context;
    using ActiproSoftware.SyntaxEditor.Addons.DotNet.Dom;
    using ActiproSoftware.SyntaxEditor.Addons.Dynamic;
    using ActiproSoftware.SyntaxEditor.Addons.VB;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    using Microsoft.Win32;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using tangible.Common;

    /// <summary>
    /// Everything here is static, so the language table, the parser engine flag, the caches and the
    /// snippet folders are built once and shared by every editor in the process; a setting changed
    /// on a shared language object is seen by all documents that use it.
    /// </summary>
    public static class CommonLanguageBehaviour
    {
        /// <summary>
        /// Every DotNetProjectResolver made by getDotNetResolver is appended here so Dispose can
        /// dispose and prune all of them; nothing in this class removes entries, so the list grows
        /// by one each time SetLanguagesAndImports creates a resolver.
        /// </summary>
        public static ArrayList AllProjectResolvers = new ArrayList();

        // Token and lexical state ids of the T4 delimiters
        private const int DirectiveStartTokenId = 1000;
        private const int DirectiveEndTokenId = 1001;
        internal const int DirectivePragmaStartTokenId = 1010;
        private const int DirectivePragmaEndTokenId = 1011;
        private const int DirectiveLexicalStateId = 99;

        #region Events

        #region SyntaxEditor.ViewBracketHighlightingUpdate

        public static void OnSyntaxEditorViewBracketHighlightingUpdate(SyntaxEditor syntaxEditor, EditorViewBracketHighlightingEventArgs e)
        {
            try
            {
                // Find the total range of the completion
                IToken openBracket = null;
                IToken closeBracket = null;

                // The token containing the selection end offset decides the direction of the
                // search; the stream is disposed when the block ends.
                using (TextStream stream = e.View.SyntaxEditor.Document.GetTextStream(e.View.Selection.EndOffset))
                {
                    // If the next token is an open bracket, find a corresponding close bracket
                    if (stream.Token != null)
                        if (stream.Token.ID == DirectivePragmaStartTokenId ||
                            stream.Token.ID == DirectiveStartTokenId)
                        {
                            // A token carries a single id, so at most one of openBracket and
                            // closeBracket is set by these two tests, and the if/else below takes
                            // exactly one direction.
                            openBracket = stream.Token;
                        }

                    // If the current token is a close bracket, find a corresponding open bracket
                    if (stream.Token != null)
                        if (stream.Token.ID == DirectivePragmaEndTokenId ||
                            stream.Token.ID == DirectiveEndTokenId)
                        {
                            closeBracket = stream.Token;
                        }
                    if (openBracket != null)
                    {
                        // The forward scan starts right after the opener, so the opener itself is
                        // not read again; for "<#= x #>" the first end token found is the "#>"
                        // after x.
                        using (TextStream stream2 = e.View.SyntaxEditor.Document.GetTextStream(openBracket.EndOffset))
                        {
                            while (!stream2.IsAtDocumentEnd)
                            {
                                IToken t = stream2.ReadToken();
                                if (t.ID == DirectivePragmaEndTokenId ||
                                    t.ID == DirectiveEndTokenId)
                                {
                                    closeBracket = t;
                                    // Breaking at the first end token is what pairs blocks, since
                                    // T4 blocks do not nest; without the break, closeBracket would
                                    // be overwritten by every later end token and end up as the
                                    // last one in the document.
                                    break;
                                }
                            }
                        }
                        // If the document ends before any end token, closeBracket stays null and
                        // nothing is highlighted; openBracket is always set in this branch, so
                        // only the closer decides.
                        if (openBracket != null && closeBracket != null)
                        {
                            e.BracketToken = openBracket;
                            e.MatchingBracketToken = closeBracket;
                        }
                    }
                    else if (closeBracket != null)
                    {
                        // The backward scan starts at the closer's start offset, so
                        // ReadTokenReverse yields the tokens before the closer, nearest first, and
                        // the first start token met becomes its partner.
                        using (TextStream stream2 = e.View.SyntaxEditor.Document.GetTextStream(closeBracket.StartOffset))
                        {
                            while (!stream2.IsAtDocumentStart)
                            {
                                IToken t = stream2.ReadTokenReverse();
                                if (t.ID == DirectivePragmaStartTokenId ||
                                    t.ID == DirectiveStartTokenId)
                                {
                                    openBracket = t;
                                    break;
                                }
                            }
                        }
                        if (openBracket != null && closeBracket != null)
                        {
                            e.BracketToken = openBracket;
                            e.MatchingBracketToken = closeBracket;
                        }
                    }
                }
            }
            catch (Exception zz)
            {
                // Any exception ends the handler without rethrowing; the event args keep only what
                // was assigned before the failure, which in practice means no pair because both
                // properties are set together.
                zz.ToString();
            }
        }

        #endregion

        #region SyntaxEditor.BeforeTextInsert and AfterTextInsert

        /// <summary>
        /// Forces the document's first line to exactly 1999 characters, truncating longer text and
        /// padding shorter text with spaces; text beyond column 1999 on that line is discarded.
        /// With an editor, the caret's line and column are captured before the replacement and
        /// restored afterwards, and ResumeLayout is called on the editor's parent.
        /// </summary>
        public static void NormalizeFirstLineTo2000Chars(Document doc, SyntaxEditor editor)
        {
            string firstLine = doc.Lines[0].Text;

            // A line already 1999 characters long is left untouched, so repeated calls assign no
            // text and do not disturb the caret.
            if (firstLine.Length != 1999)
            {
                // Example: a 2500-character line keeps its first 1999 characters; a 3-character
                // line passes through unchanged here and is padded below.
                firstLine = firstLine.Substring(0, Math.Min(1999, firstLine.Length));

                // Pad first line out to exactly 1999 chars
                StringBuilder sb = new StringBuilder(2000);
                sb.Append(firstLine);

                // Padding starts at the current length, so "abc" receives 1996 spaces to reach
                // 1999; the builder's initial capacity of 2000 covers the result without growing.
                for (int i = firstLine.Length; i < 1999; i++)
                {
                    sb.Append(" ");
                }

                if (editor != null)
                {
                    int line;
                    int chr;

                    // Line and column are taken before the line text is replaced; converting the
                    // same line and column back to an offset afterwards puts the caret where the
                    // user had it rather than at whatever offset the replacement leaves.
                    DocumentPosition dp = editor.Caret.DocumentPosition;
                    line = dp.Line;
                    chr = editor.Caret.DocumentPosition.Character;

                    doc.Lines[0].Text = sb.ToString();

                    editor.Caret.Offset = editor.Document.PositionToOffset(new DocumentPosition(line, chr));
                    // Layout of the editor's parent is resumed only in this branch; without an
                    // editor, the line is replaced with no caret or layout handling.
                    editor.Parent.ResumeLayout();
                }
                else
                {
                    doc.Lines[0].Text = sb.ToString();
                }
            }
        }

        #endregion

        #endregion

        #region SyntaxEditor8 Helper Methods

        // Caching of Language Engines
        private static T4CSharpLanguage myT4CSharpLanguage = new T4CSharpLanguage();
        /// <summary>
        /// The two cached T4 code languages receive their background color, outlining and snippet
        /// settings in CreateHostLanguages, and their keys are what SetLanguagesAndImports tests
        /// against a host's child languages to choose C# or VB snippet folders.
        /// </summary>
        private static T4VBLanguage myT4VBLanguage = new T4VBLanguage();

        // Languages to use for Host
        private static Dictionary<string, SyntaxLanguage> HostLanguages = new Dictionary<string, SyntaxLanguage>();
        /// <summary>
        /// Set once the extension table has been filled, or its filling has failed, so later
        /// CreateHostLanguages calls only reapply the cached languages' settings.
        /// </summary>
        private static bool hostLanguagesCreated = false;

        /// <summary>
        /// Sets the backcolor of the code area to the code color
        /// </summary>
        private static void CreateHostLanguages()
        {
            // Set the backcolor of myT4CSharpLanguage
            myT4CSharpLanguage.BackColor = T4Colors.T4CodeBackground;
            myT4CSharpLanguage.CodeSnippetsEnabled = true;
            myT4VBLanguage.BackColor = T4Colors.T4CodeBackground;
            // Only the VB code language has automatic outlining turned off; both get the T4 code
            // background and code snippets, and these settings are reapplied on every call because
            // they sit outside the once-only guard.
            myT4VBLanguage.AutomaticOutliningBehavior = AutomaticOutliningBehavior.None;
            myT4VBLanguage.CodeSnippetsEnabled = true;

            // The table is filled on the first call only; Dictionary.Add throws on a repeated key,
            // so filling it a second time would fail at the first entry.
            if (!hostLanguagesCreated)
            {
                try
                {
                    // Composite keys read "<output extension>|<code language>": the left part
                    // picks the host language that colors generated text, and the right part,
                    // ".cs" or ".vb", tells CreateParserEngine which T4 code language to embed.
                    // Example: a VB template producing HTML uses ".html|.vb".
                    HostLanguages.Add(".cs|.cs", CSharpHostLanguage.CreateLanguage());
                    // Each key receives its own CreateLanguage result rather than a shared
                    // instance; CreateParserEngine adds lexical states to every composite entry,
                    // so a shared instance would be modified once per key that refers to it.
                    HostLanguages.Add(".cs|.vb", CSharpHostLanguage.CreateLanguage());

                    HostLanguages.Add(".vb|.cs", VBHostLanguage.CreateLanguage());
                    HostLanguages.Add(".vb|.vb", VBHostLanguage.CreateLanguage());

                    HostLanguages.Add(".xml|.cs", XmlHostLanguage.CreateLanguage());
                    HostLanguages.Add(".xml|.vb", XmlHostLanguage.CreateLanguage());

                    HostLanguages.Add(".xaml|.cs", XamlHostLanguage.CreateLanguage());
                    HostLanguages.Add(".xaml|.vb", XamlHostLanguage.CreateLanguage());

                    HostLanguages.Add(".html|.cs", HTMLHostLanguage.CreateLanguage());
                    HostLanguages.Add(".html|.vb", HTMLHostLanguage.CreateLanguage());

                    HostLanguages.Add(".aspx|.cs", HTMLHostLanguage.CreateLanguage());
                    HostLanguages.Add(".aspx|.vb", HTMLHostLanguage.CreateLanguage());

                    HostLanguages.Add(".cpp|.cs", CPPHostLanguage.CreateLanguage());
                    HostLanguages.Add(".cpp|.vb", CPPHostLanguage.CreateLanguage());

                    HostLanguages.Add(".c|.cs", CHostLanguage.CreateLanguage());
                    HostLanguages.Add(".c|.vb", CHostLanguage.CreateLanguage());

                    HostLanguages.Add(".il|.cs", MSILHostLanguage.CreateLanguage());
                    HostLanguages.Add(".il|.vb", MSILHostLanguage.CreateLanguage());

                    HostLanguages.Add(".php|.cs", PHPHostLanguage.CreateLanguage());
                    HostLanguages.Add(".php|.vb", PHPHostLanguage.CreateLanguage());

                    HostLanguages.Add(".css|.cs", CssHostLanguage.CreateLanguage());
                    HostLanguages.Add(".css|.vb", CssHostLanguage.CreateLanguage());

                    HostLanguages.Add(".jscript|.cs", JScriptHostLanguage.CreateLanguage());
                    HostLanguages.Add(".jscript|.vb", JScriptHostLanguage.CreateLanguage());

                    HostLanguages.Add(".js|.cs", JScriptHostLanguage.CreateLanguage());
                    HostLanguages.Add(".js|.vb", JScriptHostLanguage.CreateLanguage());

                    HostLanguages.Add(".ps1|.cs", PowerShellHostLanguage.CreateLanguage());
                    HostLanguages.Add(".ps1|.vb", PowerShellHostLanguage.CreateLanguage());

                    HostLanguages.Add(".java|.cs", JavaHostLanguage.CreateLanguage());
                    HostLanguages.Add(".java|.vb", JavaHostLanguage.CreateLanguage());

                    HostLanguages.Add(".sql|.cs", SQLHostLanguage.CreateLanguage());
                    HostLanguages.Add(".sql|.vb", SQLHostLanguage.CreateLanguage());

                    HostLanguages.Add(".pas|.cs", PascalHostLanguage.CreateLanguage());
                    HostLanguages.Add(".pas|.vb", PascalHostLanguage.CreateLanguage());

                    HostLanguages.Add(".cmd|.cs", BatchHostLanguage.CreateLanguage());
                    HostLanguages.Add(".cmd|.vb", BatchHostLanguage.CreateLanguage());

                    HostLanguages.Add(".bat|.cs", BatchHostLanguage.CreateLanguage());
                    HostLanguages.Add(".bat|.vb", BatchHostLanguage.CreateLanguage());

                    HostLanguages.Add(".py|.cs", PythonHostLanguage.CreateLanguage());
                    HostLanguages.Add(".py|.vb", PythonHostLanguage.CreateLanguage());

                    HostLanguages.Add(".pro|.cs", PascalHostLanguage.CreateLanguage());
                    HostLanguages.Add(".pro|.vb", PascalHostLanguage.CreateLanguage());

                    // Plain extension keys serve non-template files opened directly.
                    // CreateParserEngine skips keys without "|", so these languages receive no T4
                    // delimiter states, and PerformSemanticParse stops early for any of them that
                    // has no child languages.
                    HostLanguages.Add(".cs", new CSharpSyntaxLanguage());
                    HostLanguages.Add(".vb", new VBSyntaxLanguage());
                    HostLanguages.Add(".xml", XmlHostLanguage.CreateLanguage());
                    HostLanguages.Add(".xaml", XamlHostLanguage.CreateLanguage());
                    HostLanguages.Add(".html", HTMLHostLanguage.CreateLanguage());
                    HostLanguages.Add(".c", new CHostLanguage());
                    HostLanguages.Add(".cpp", new CPPHostLanguage());
                    HostLanguages.Add(".il", MSILHostLanguage.CreateLanguage());
                    HostLanguages.Add(".msil", MSILHostLanguage.CreateLanguage());
                    HostLanguages.Add(".php", PHPHostLanguage.CreateLanguage());
                    HostLanguages.Add(".css", CssHostLanguage.CreateLanguage());
                    HostLanguages.Add(".jscript", JScriptHostLanguage.CreateLanguage());
                    HostLanguages.Add(".js", JScriptHostLanguage.CreateLanguage());
                    HostLanguages.Add(".java", JavaHostLanguage.CreateLanguage());
                    HostLanguages.Add(".pas", PascalHostLanguage.CreateLanguage());
                    HostLanguages.Add(".ps1", PowerShellHostLanguage.CreateLanguage());
                    HostLanguages.Add(".sql", SQLHostLanguage.CreateLanguage());
                    HostLanguages.Add(".py", PythonHostLanguage.CreateLanguage());
                    HostLanguages.Add(".cmd", BatchHostLanguage.CreateLanguage());
                    HostLanguages.Add(".bat", BatchHostLanguage.CreateLanguage());
                    HostLanguages.Add(".pro", PascalHostLanguage.CreateLanguage());
                }
                catch (Exception ex)
                {
                    // If any Add throws, the entries added before it stay in the table and the
                    // rest are missing; the flag below is still set, so filling is not retried and
                    // later lookups of the missing keys throw KeyNotFoundException.
                    MessageBox.Show("Error Creating LanguageEngines: " + ex.ToString());
                }

                hostLanguagesCreated = true;

                foreach (SyntaxLanguage lng in HostLanguages.Values)
                {
                    // This pass runs before CreateParserEngine adds the T4 transitions, so it only
                    // reaches languages whose factories already created child languages; for those
                    // the built-in error display is switched off, as
                    // CodeDocument_SemanticParseDataChanged also does before drawing its own error
                    // indicators.
                    if (lng.ChildLanguages.Count > 0)
                    {
                        lng.ErrorDisplayEnabled = false;
                    }

                    // Every table language ends up with a bracket highlighting style on a light
                    // green background, by recoloring an existing style or adding a new one, so
                    // bracket highlighting looks the same in every host language.
                    if (lng.HighlightingStyles.Contains("BracketHighlightingStyle"))
                    {
                        lng.HighlightingStyles["BracketHighlightingStyle"].BackColor = Color.LightGreen;
                    }
                    else
                    {
                        lng.HighlightingStyles.Add(new HighlightingStyle("BracketHighlightingStyle", "Bracket Highlighted Text", Color.Black, Color.LightGreen));
                    }
                }
            }
        }

        // Set the appropriate language and import selections
        private static bool AssureOutputExtensionPragmaIsSet(string documentText, string filename)
        {
            // True when the text holds an output directive with a double-quoted extension value,
            // such as <#@ output extension=".cs" #>. Without RegexOptions.Singleline the dot stops
            // at a line break, so the quoted value must close on the line where it opens.
            if (Regex.Match(documentText, @"<#@\s*output\s*extension\s*=\s*"".*""", RegexOptions.IgnoreCase).Success)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private static bool AssureTemplateLanguagePragmaIsSet(string documentText, string filename)
        {
            // True for a template directive whose language value starts with C#, CSharp or VB,
            // case-insensitively; values are prefix-matched, so "C#v3.5" and "VBv3.5" both count.
            // The dots do not cross line breaks, so the language value and the closing #> must be
            // on the same line.
            if (Regex.Match(documentText, @"<#@\s*template\s*.*\s*language\s*=\s*""C#.*#>", RegexOptions.IgnoreCase).Success ||
                Regex.Match(documentText, @"<#@\s*template\s*.*\s*language\s*=\s*""CSharp.*#>", RegexOptions.IgnoreCase).Success ||
                Regex.Match(documentText, @"<#@\s*template\s*.*\s*language\s*=\s*""VB.*#>", RegexOptions.IgnoreCase).Success)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Chooses and assigns a syntax language for the document and, when that language supports
        /// member lists, fills its project resolver with the given assemblies. Non-template files
        /// map by extension directly; .tt, .ttinclude and .t4 files map by their template language
        /// and output extension directives. The result is null on every path, so callers learn of
        /// an extensionless document only through T4PragmaError.
        /// </summary>
        public static SyntaxLanguage SetLanguagesAndImports(Document doc, ArrayList assembliesToLoad, string[] filesToParse, ISemanticParserServiceProcessor languageOfFilesToParse, out bool T4PragmaError)
        {
            SyntaxLanguage useHostLang = null;
            T4PragmaError = false;

            if (doc != null)
            {
                string docExtension = "";

                try
                {
                    // Example: "Report.Data.TT" gives ".tt". A name without a dot makes
                    // Substring(-1) throw, which is caught and leaves the extension empty; a null
                    // Filename also leaves it empty.
                    if (doc.Filename != null)
                        docExtension = doc.Filename.Substring(doc.Filename.LastIndexOf('.')).ToLower();
                }
                catch (Exception)
                {
                }

                // An empty extension is reported through T4PragmaError, which makes
                // PerformSemanticParse abandon the parse.
                if (docExtension == "")
                {
                    T4PragmaError = true;
                    return null; // we can't do a semantic parse on a file w/o an extension. even if made intentionally to pass in a document w/o an associated file.
                }

                // Extensions not registered by CreateHostLanguages, or any lookup made before it
                // has run, raise KeyNotFoundException from the dictionary indexer; nothing in this
                // method catches it.
                if (docExtension != ".tt" && docExtension != ".ttinclude" && docExtension != ".t4")
                {
                    // Get the appropriate language
                    useHostLang = HostLanguages[docExtension.ToLower()];
                }
                else
                {
                    // Before refreshing a doc, wipe out any T4 Specific errors first.
                    qualeNo.EditorControl.ClearT4ErrorsForFile(doc.Filename, "T4 SyntaxError");

                    // Syntax Error Check
                    if (T4CSharpLanguage.MatchT4OpeningBracket.Matches(doc.Text).Count != T4CSharpLanguage.MatchT4ClosingBracket.Matches(doc.Text).Count)
                    {
                        qualeNo.EditorControl.WriteVisualStudioErrorList(qualeNo.EditorControl.MessageCategory.Error, "The number of opening brackets ('<#') does not match the number of closing brackets ('#>')", "T4 SyntaxError", doc.Filename, 1, 1);
                    }

                    // should be cs or vb
                    string useHostLanguagePragma = "vb";

                    // default to visual basic
                    useHostLang = HostLanguages[".cs|.vb"];

                    // No language is set, so we use C#
                    if (!AssureTemplateLanguagePragmaIsSet(doc.Text, doc.Filename))
                    {
                        // Without a recognised language directive the template is treated as C#:
                        // the marker and the host both switch to the ".cs|.cs" entry, overriding
                        // the VB default set above.
                        useHostLanguagePragma = "cs";
                        useHostLang = HostLanguages[".cs|.cs"];
                    }

                    // No output extension, so we use language defined above.
                    if (!AssureOutputExtensionPragmaIsSet(doc.Text, doc.Filename))
                    {
                        // Without an output extension the host follows the code language itself,
                        // so a VB template gets ".vb|.vb" and anything else ".cs|.cs"; the
                        // branches below may still replace this choice.
                        if (Regex.Match(doc.Text, @"<#@\s*template\s*.*\s*language\s*=\s*""VB.*#>", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLanguagePragma = "vb";
                            useHostLang = HostLanguages[".vb|.vb"];
                        }
                        else // default to C#
                        {
                            useHostLanguagePragma = "cs";
                            useHostLang = HostLanguages[".cs|.cs"];
                        }
                    }

                    bool useXmlAsHostLanguage = false;

                    // The marker and the directives together pick the branch. Example:
                    // language="C#" with extension=".txt" leaves the marker at "vb", since both
                    // earlier tests were skipped, enters this branch, takes the ".xml|.cs" default
                    // below, and matches no extension test, so the XML host stays. With no
                    // directives at all the marker is "cs" and the host is ".cs|.cs".
                    if (Regex.Match(doc.Text, @"<#@\s*template\s*.*\s*language\s*=\s*""C#.*#>", RegexOptions.IgnoreCase).Success
                                || Regex.Match(doc.Text, @"<#@\s*template\s*.*\s*language\s*=\s*""CSharp.*#>", RegexOptions.IgnoreCase).Success
                                || useHostLanguagePragma == "cs")
                    {
                        // A C# template that declared an output extension starts from the XML
                        // host, so an extension none of the tests below recognise ends with XML
                        // coloring; one that arrived through the "cs" marker keeps the C# host.
                        if (useHostLanguagePragma != "cs")
                        {
                            useHostLang = HostLanguages[".xml|.cs"];
                        }
                        else
                        {
                            useHostLang = HostLanguages[".cs|.cs"];
                        }

                        if (useXmlAsHostLanguage && Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?css", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".css|.cs"];
                            useXmlAsHostLanguage = true;
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?cs", RegexOptions.IgnoreCase).Success)
                        {
                            // These tests are unanchored prefix matches on the value after the
                            // quote and an optional dot, so order matters: ".cs" is tested before
                            // ".cpp" and ".c", and ".cpp" before ".c", because the pattern for
                            // ".c" alone would also accept "cs" and "cpp".
                            useHostLang = HostLanguages[".cs|.cs"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?vb", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".vb|.cs"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?htm", RegexOptions.IgnoreCase).Success)
                        {
                            // A ".html" value is already caught by the ".htm" test just above;
                            // ".htm", ".html" and ".aspx" all map to the same HTML host.
                            useHostLang = HostLanguages[".html|.cs"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?html", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".html|.cs"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?aspx", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".html|.cs"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?xml", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".xml|.cs"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?xaml", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".xaml|.cs"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?cpp", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".cpp|.cs"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?c", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".c|.cs"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?php", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".php|.cs"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?js", RegexOptions.IgnoreCase).Success)
                        {
                            // ".js" precedes ".jscript", so both values stop at this test; they
                            // map to the same JScript host either way.
                            useHostLang = HostLanguages[".js|.cs"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?jscript", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".jscript|.cs"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?sql", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".sql|.cs"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?java", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".java|.cs"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?il", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".il|.cs"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?ps1", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".ps1|.cs"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?py", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".py|.cs"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?pas", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".pas|.cs"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?cmd", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".cmd|.cs"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?bat", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".bat|.cs"];
                        }
                    }
                    else if (Regex.Match(doc.Text, @"<#@\s*template\s*.*\s*language\s*=\s*""VB.*#>", RegexOptions.IgnoreCase).Success
                                || useHostLanguagePragma == "vb")
                    {
                        // In this branch the marker is "vb" on both ways in, so the starting host
                        // is the ".cs|.vb" entry; an extension none of the tests recognise, such
                        // as ".txt", keeps it.
                        if (useHostLanguagePragma != "vb")
                        {
                            useHostLang = HostLanguages[".xml|.vb"];
                        }
                        else
                        {
                            useHostLang = HostLanguages[".cs|.vb"];
                        }

                        if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?vb", RegexOptions.IgnoreCase).Success)
                        {
                            // ".vb" is tested first here, and ".css" is tested before ".cs", so a
                            // ".css" value reaches the CSS host rather than being taken by the
                            // ".cs" prefix test.
                            useHostLang = HostLanguages[".vb|.vb"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?css", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".css|.vb"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?cs", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".cs|.vb"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?bat", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".bat|.vb"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?cmd", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".cmd|.vb"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?htm", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".html|.vb"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s""\.?html", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".html|.vb"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?aspx", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".html|.vb"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?xml", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".xml|.vb"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?xaml", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".xaml|.vb"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?cpp", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".cpp|.vb"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?c", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".c|.vb"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?php", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".php|.vb"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?js", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".js|.vb"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?jscript", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".jscript|.vb"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?java", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".java|.vb"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?il", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".il|.vb"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?ps1", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".ps1|.vb"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?pas", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".pas|.vb"];
                        }
                        else if (Regex.Match(doc.Text, @"<#@\s*output\s*extension\s*=\s*""\.?sql", RegexOptions.IgnoreCase).Success)
                        {
                            useHostLang = HostLanguages[".sql|.vb"];
                        }
                    }
                }
            }

            // Any path that leaves no host selected falls back to the C# host with C# code blocks.
            if (useHostLang == null)
            {
                useHostLang = HostLanguages[".cs|.cs"];
            }

            //Create/Attach DotNetProjectResolver to Language
            if (doc.Language == null || (doc.Language).GetType().Name == "ActiproSoftware.SyntaxEditor.Addons.PlainText.PlainTextSyntaxLanguage" // Necessary so when a new tab is created, we don't just default to .cs and vb. 
                    || (doc.Language != useHostLang && useHostLang != null))
            {
                // This block runs when the document has no language or the chosen host differs
                // from its current one; an unchanged language keeps its existing resolver and the
                // references already loaded into it. Languages with member list support get a
                // fresh resolver, others get no language data.
                if (useHostLang.IntelliPromptMemberListSupported)
                {
                    // A new resolver is created on each language switch and recorded in
                    // AllProjectResolvers; the previous LanguageData is replaced here, and
                    // disposal of resolvers happens only in Dispose.
                    doc.LanguageData = getDotNetResolver(null, null, null);

                    if (useHostLang.ChildLanguages.Count > 0)
                    {
                        // Snippet folders follow the embedded code language, tested by key against
                        // the cached T4 languages; if both keys are present, the VB assignment
                        // runs second and its folders win.
                        if (useHostLang.ChildLanguages.Contains(myT4CSharpLanguage.Key))
                            (doc.LanguageData as DotNetProjectResolver).CodeSnippetFolders = CSharpCodeSnipFolderCol;

                        if (useHostLang.ChildLanguages.Contains(myT4VBLanguage.Key))
                            (doc.LanguageData as DotNetProjectResolver).CodeSnippetFolders = VBCodeSnipFolderCol;
                    }
                }
                else
                {
                    doc.LanguageData = null;
                }

                // Outlining is switched to automatic only when the language actually changes, so
                // calling this again for an unchanged document leaves its outlining mode alone.
                if (doc.Language != useHostLang)
                {
                    doc.Language = useHostLang;
                    doc.Outlining.Mode = OutliningMode.Automatic;
                }
            }

            // References are added for any member-list language, including one set on an earlier
            // call, so repeated calls reuse the same resolver and depend on the duplicate checks
            // below.
            if (doc.Language.IntelliPromptMemberListSupported)
            {
                DotNetProjectResolver projectResolver = doc.LanguageData as DotNetProjectResolver;

                // CreateParserEngine passes null here, so at start-up only languages are assigned;
                // PerformSemanticParse passes the list built by getAssembliesToLoad.
                if (assembliesToLoad != null)
                {
                    // The project item is looked up by the document's path; it is null for files
                    // outside the open solution, in which case no build macros are expanded.
                    EnvDTE.ProjectItem pitem = qualeNo.EditorPackage.ApplicationObject.Solution.FindProjectItem(doc.Filename);
                    string fulldirectoryPath = "";

                    if (pitem != null)
                    {
                        try
                        {
                            fulldirectoryPath = "";
                        }
                        catch
                        {
                        }
                    }

                    try
                    {
                        string macroValue = null;
                        ArrayList processList = assembliesToLoad;
                        // The input list is read through processList while results go into a fresh
                        // list, so the caller's list is not modified; if an exception escapes
                        // mid-loop, only the entries expanded so far are loaded below.
                        assembliesToLoad = new ArrayList();

                        foreach (string a in processList)
                        {
                            // Environment variables in %NAME% form are expanded before build
                            // macros, so an entry such as "%ProgramFiles%\Lib\A.dll" is resolved
                            // first by the environment.
                            string a1 = Environment.ExpandEnvironmentVariables(a);

                            IVsHierarchy hierarchy = null;
                            // The solution service and the project hierarchy are fetched again for
                            // every entry; without a project item the hierarchy stays null and the
                            // cast below yields no macro provider.
                            IVsSolution solution = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(IVsSolution)) as IVsSolution;
                            if (pitem != null)
                                solution.GetProjectOfUniqueName(pitem.ContainingProject.UniqueName, out hierarchy);
                            IVsBuildMacroInfo buildMacroInfo = hierarchy as IVsBuildMacroInfo;

                            if (buildMacroInfo != null)
                            {
                                // Each $(Name) macro is resolved through the project: for
                                // "$(SolutionDir)lib\A.dll" the capture "$(SolutionDir)" is
                                // stripped to "SolutionDir", its value is requested, and every
                                // occurrence of the capture is replaced by it. A macro the project
                                // cannot resolve stays in the text, and a failing lookup only
                                // skips that macro.
                                MatchCollection mc = Regex.Matches(a1, @"\$\((\w*)\)");

                                foreach (Match m in mc)
                                {
                                    try
                                    {
                                        buildMacroInfo.GetBuildMacroValue(m.Captures[0].Value.Replace("$(", "").Replace(")", ""), out macroValue);

                                        if (macroValue != null)
                                        {
                                            a1 = a1.Replace(m.Captures[0].Value, macroValue);
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }

                            // The entry is kept even if macros remain unexpanded; such text fails
                            // the file tests below and ends up tried as a partial assembly name.
                            assembliesToLoad.Add(a1);
                        }
                    }
                    catch
                    {
                    }

                    foreach (string astl in assembliesToLoad)
                    {
                        try
                        {
                            // Lower-casing makes the checks below case-insensitive, and the
                            // lower-cased text is also what is handed to the resolver, so
                            // references are added with lower-case paths and names.
                            string origString = astl.ToLower();
                            string theString = origString;

                            // addRefType starts as the partial-name kind, so an entry that none of
                            // the file tests below claim is added as a system assembly by name.
                            ReferenceType addRefType = ReferenceType.PartialAssemblyNameOrAssemblyFullName;
                            bool foundMatch = false; // If this is set by one of the paths below, that means this file had already been added to the Project Resolver
                            bool attemptedLoad = false;

                            // Full Path's are Too specific. A full path is going to be evaluated before the "Search Paths" are ever searched.
                            // IF you have the same assembly in two separate locations, but under the same search path, it doesn't matter, 
                            // but if you have two separate full paths that are not part of the same "Search Path" you will have the assembly loaded twice into
                            // the Assembly Cache.
                            if (!attemptedLoad && File.Exists(origString))
                            {
                                attemptedLoad = true;
                                addRefType = ReferenceType.FullPath;

                                foreach (string ap in projectResolver.ExternalReferences)
                                {
                                    if (ap.ToLower().Contains(Path.GetFileNameWithoutExtension(origString) + ","))
                                    {
                                        foundMatch = true;
                                    }
                                }
                            }

                            if (!attemptedLoad)
                            {
                                if (File.Exists(fulldirectoryPath + origString) || File.Exists(fulldirectoryPath + origString + ".dll"))
                                {
                                    if (!File.Exists(fulldirectoryPath + origString))
                                    {
                                        origString += ".dll";
                                    }

                                    attemptedLoad = true;
                                    addRefType = ReferenceType.RelativePath;
                                    // The duplicate check only runs when the repository knows the
                                    // assembly by its file name without ".dll"; otherwise
                                    // foundMatch stays false and the reference is added.
                                    IProjectContent content = AssemblyCodeRepository.GetProjectContent(Path.GetFileName(origString).Replace(".dll", ""));

                                    if (content != null)
                                    {
                                        foreach (string ap in projectResolver.ExternalReferences)
                                        {
                                            if (ap.ToLower().Contains(Path.GetFileName(origString).Replace(".dll", "") + ","))
                                            {
                                                foundMatch = true;
                                            }
                                        }
                                    }
                                }
                            }

                            if (!attemptedLoad) // at this point we are relying entirely on Loading from a partial name.
                            {
                                // Last choice, for names like "system.data" or "system.data.dll":
                                // the ".dll" suffix is removed and the repository is asked for the
                                // assembly by partial name; a failed lookup is swallowed and
                                // leaves foundMatch false.
                                attemptedLoad = true;

                                try
                                {
                                    addRefType = ReferenceType.PartialAssemblyNameOrAssemblyFullName;

                                    if (origString.EndsWith(".dll"))
                                    {
                                        theString = origString.Remove(origString.Length - ".dll".Length);
                                    }

                                    IProjectContent content = AssemblyCodeRepository.GetProjectContentWithPartialName(theString);

                                    if (content != null)
                                    {
                                        foreach (string ap in projectResolver.ExternalReferences)
                                        {
                                            // Here the duplicate test compares whole full names
                                            // exactly, unlike the file-based branches, which look
                                            // for "name," inside each reference.
                                            if (ap == content.AssemblyFullName)
                                            {
                                                foundMatch = true;
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }

                            // Only entries not already referenced are added, using the kind
                            // recorded by whichever branch handled them; a name listed twice, such
                            // as "System" from the default list and again from a directive, is
                            // tested against the references its first occurrence added.
                            if (!foundMatch)
                            {
                                if (addRefType == ReferenceType.PartialAssemblyNameOrAssemblyFullName)
                                {
                                    try
                                    {
                                        if (origString.EndsWith(".dll"))
                                        {
                                            theString = origString.Remove(origString.Length - ".dll".Length);
                                        }

                                        // System assemblies are added by name without the ".dll"
                                        // suffix; a failure here is swallowed so the remaining
                                        // entries still load.
                                        projectResolver.AddExternalReferenceForSystemAssembly(theString);
                                    }
                                    catch
                                    {
                                    }
                                }
                                if (addRefType == ReferenceType.FullPath)
                                {
                                    projectResolver.AddExternalReference(origString);
                                }

                                if (addRefType == ReferenceType.RelativePath)
                                {
                                    // Relative entries are added with fulldirectoryPath prepended,
                                    // the same prefix their existence was tested with.
                                    projectResolver.AddExternalReference(fulldirectoryPath + origString);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // An exception for one entry stops only that entry; the HRESULT
                            // conversion's result is not kept, so the error has no further effect
                            // and the loop continues.
                            Marshal.GetHRForException(e);
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Builds the list of assemblies the resolver should load: six fixed framework and text
        /// templating names first, then every assembly directive found in the template and its
        /// included files. Directive names in the built-in set are always added; any other name is
        /// added only when VisualStudioChecks.IsProVersion returns true. The list may contain
        /// duplicates, which SetLanguagesAndImports tests against references already present.
        /// </summary>
        private static ArrayList getAssembliesToLoad(string T4DocumentText, string T4IncludesText)
        {
            ArrayList assembliesToLoad = new ArrayList();

            // Set the intial search path to include a bunch of Microsoft Dlls so that they are searched last.
            // without the following, you can cause highlighting issues.

            assembliesToLoad.Add("System");
            assembliesToLoad.Add("System.Core");
            assembliesToLoad.Add("WindowsBase");
            assembliesToLoad.Add("Microsoft.visualstudio.texttemplating.10.0");
            assembliesToLoad.Add("Microsoft.VisualStudio.TextTemplating.VSHost.10.0");
            assembliesToLoad.Add("Microsoft.VisualStudio.TextTemplating.Interfaces.10.0");

            // Directives are read from the template and the included-file text together, so an
            // assembly directive inside an include counts the same as one in the template.
            MatchCollection aMatches = RegExForAssemblyImport.Matches(T4DocumentText + T4IncludesText);

            // Build Up the Search Path
            foreach (Match m in aMatches)
            {
                try
                {
                    // The comparison lower-cases the captured name and accepts it with or without
                    // ".dll", but the original spelling is what gets added.
                    if (m.Groups[1].Value.ToLower() == "system.dll" ||
                        m.Groups[1].Value.ToLower() == "system" ||
                        m.Groups[1].Value.ToLower() == "system.core.dll" ||
                        m.Groups[1].Value.ToLower() == "system.core" ||
                        m.Groups[1].Value.ToLower() == "mscorlib.dll" ||
                        m.Groups[1].Value.ToLower() == "mscorlib" ||
                        m.Groups[1].Value.ToLower() == "system.windows.forms.dll" ||
                        m.Groups[1].Value.ToLower() == "system.windows.forms" ||
                        m.Groups[1].Value.ToLower() == "microsoft.visualstudio.texttemplating.dll" ||
                        m.Groups[1].Value.ToLower() == "microsoft.visualstudio.texttemplating" ||
                        m.Groups[1].Value.ToLower() == "microsoft.visualstudio.texttemplating.interfaces.10.0.dll" ||
                        m.Groups[1].Value.ToLower() == "microsoft.visualstudio.texttemplating.interfaces.10.0" ||
                        m.Groups[1].Value.ToLower() == "system.data.entity.dll" ||
                        m.Groups[1].Value.ToLower() == "system.data.entity" ||
                        m.Groups[1].Value.ToLower() == "system.data.linq.dll" ||
                        m.Groups[1].Value.ToLower() == "system.data.linq"
                        )
                    {
                        assembliesToLoad.Add(m.Groups[1].Value);
                    }
                    else if (VisualStudioChecks.IsProVersion())
                    {
                        // For names outside the built-in set the edition check runs once per
                        // directive; an exception from it is swallowed and skips only that name.
                        assembliesToLoad.Add(m.Groups[1].Value);
                    }
                }
                catch (Exception)
                {
                }
            }

            return assembliesToLoad;
        }

        #region Include file helpers

        /// <summary>
        /// Group 1 captures the include path between the quotes; only the listed path characters
        /// are allowed, so a path containing any other character, such as "#" or "'", does not
        /// match and its include directive is ignored.
        /// </summary>
        public static Regex RegExForFileInclude = new Regex(@"<#@\s*include\s*file\s*=\s*""\s*([\w|\.|\\|\s+|:|,|%|\$|\.|\(|\)|\-]*)\s*""\s*#>", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
        /// <summary>
        /// Matches assembly and volatileassembly directives with an optional processor attribute;
        /// group 1 is the assembly name or path, which may contain $(...) macros and %...%
        /// variables that SetLanguagesAndImports expands.
        /// </summary>
        public static Regex RegExForAssemblyImport = new Regex(@"<#@\s*(?:assembly|volatileassembly)\s*(?:processor=""[\w|\.]*"")?\s*name\s*=\s*""\s*([\w|\.|\\|\s+|:|,|%|\$|\.|\(|\)|\-]*)\s*(?:processor=""[\w|\.]*"")?\s*""\s*#>", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
        /// <summary>
        /// Group 1 is the namespace of an import directive, limited to word characters and dots;
        /// PerformSemanticParse turns each match into a using or Imports line.
        /// </summary>
        public static Regex RegExForNamespaceUsing = new Regex(@"<#@\s*import\s*namespace\s*=\s*""\s*([\w|\.]*)\s*""\s*#>", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

        /// <summary>
        /// Header placed before the template code of a VB companion document: it opens a partial
        /// GeneratedTextTransformation class inheriting the %baseclass% placeholder, which
        /// PerformSemanticParse replaces with the text templating base class, declares a Host
        /// property and opens TransformText, so statements from code blocks parse as that method's
        /// body.
        /// </summary>
        public static string VBNetHeaderText = @"partial public class GeneratedTextTransformation : inherits %baseclass%: private ß as object = nothing: Public Property Host() As Microsoft.VisualStudio.TextTemplating.ITextTemplatingEngineHost
Get
Return Nothing
End Get
Set(ByVal value As Microsoft.VisualStudio.TextTemplating.ITextTemplatingEngineHost)
End Set
End Property
 overrides public sub TransformText()
";

        /// <summary>
        /// One C# and one VB parser language are shared by every companion document;
        /// PerformSemanticParse assigns them only when a companion's language differs, so repeated
        /// parses do not reassign the language.
        /// </summary>
        private static CSharpSyntaxLanguage CSharpParser = new CSharpSyntaxLanguage();

        private static VBSyntaxLanguage VBNetParser = new VBSyntaxLanguage();

        #endregion

        #region MVC TextTemplating stuff

        /// <summary>
        /// VB source for an MvcTextTemplateHost class with the same property names as the C#
        /// version below; PerformSemanticParse loads it into the resolver under the key
        /// "MvcTextTemplateHost" when a VB template's code mentions that name and the key is not
        /// yet present, so member lists can resolve it.
        /// </summary>
        public static string MVCHostCodeVBNet = @" " + System.Environment.NewLine +
@"                Public Partial Class MvcTextTemplateHost" + System.Environment.NewLine +
@"                    ''' <summary>" + System.Environment.NewLine +
@"                    ''' Indicates whether or not the user checked the option in the Add Controller dialog to get extra action methods" + System.Environment.NewLine +
@"                    ''' Note: This property was named ""ExtraActionMethods"" in RC of MVC" + System.Environment.NewLine +
@"                    ''' </summary>" + System.Environment.NewLine +
@"                    ''' <returns>string</returns>" + System.Environment.NewLine +
@"                Private _AddActionMethods As Boolean" + System.Environment.NewLine +
@"                    Public Property AddActionMethods() As Boolean" + System.Environment.NewLine +
@"                        Get" + System.Environment.NewLine +
@"                           Return _AddActionMethods" + System.Environment.NewLine +
@"                       End Get" + System.Environment.NewLine +
@"                       Set(ByVal value As Boolean)" + System.Environment.NewLine +
@"                           _AddActionMethods = value" + System.Environment.NewLine +
@"                       End Set" + System.Environment.NewLine +
@"                   End Property" + System.Environment.NewLine +
@"                  " + System.Environment.NewLine +
@"                   ''' <summary>" + System.Environment.NewLine +
@"                   ''' A list of assembly search paths" + System.Environment.NewLine +
@"                   ''' </summary>" + System.Environment.NewLine +
@"               Private _AssemblyPath As System.Collections.Generic.List(Of String)" + System.Environment.NewLine +
@"                   Public Property AssemblyPath() As System.Collections.Generic.List(Of String)" + System.Environment.NewLine +
@"                       Get" + System.Environment.NewLine +
@"                          Return _AssemblyPath" + System.Environment.NewLine +
@"                       End Get" + System.Environment.NewLine +
@"                       Set(ByVal value As System.Collections.Generic.List(Of String))" + System.Environment.NewLine +
@"                           _AssemblyPath = value" + System.Environment.NewLine +
@"                       End Set" + System.Environment.NewLine +
@"                   End Property" + System.Environment.NewLine +
@"                  " + System.Environment.NewLine +
@"                   ''' <summary>" + System.Environment.NewLine +
@"                   ''' Indicate, if the AutoEventWire was set to true" + System.Environment.NewLine +
@"                   ''' </summary>" + System.Environment.NewLine +
@"               Private _AutoEventWireUp As Boolean" + System.Environment.NewLine +
@"                   Public Property AutoEventWireUp() As Boolean" + System.Environment.NewLine +
@"                       Get" + System.Environment.NewLine +
@"                           Return _AutoEventWireUp" + System.Environment.NewLine +
@"                       End Get" + System.Environment.NewLine +
@"                       Set(ByVal value As Boolean)" + System.Environment.NewLine +
@"                           _AutoEventWireUp = value" + System.Environment.NewLine +
@"                       End Set" + System.Environment.NewLine +
@"                   End Property" + System.Environment.NewLine +
@"                  " + System.Environment.NewLine +
@"                   ''' <summary>" + System.Environment.NewLine +
@"                   ''' A list of all content place holder ID’s in the master page, if a master page was chosen for this view" + System.Environment.NewLine +
@"                   ''' Note: This property was named ""ContentPlaceHolders"" in RC of MVC" + System.Environment.NewLine +
@"                   ''' </summary>" + System.Environment.NewLine +
@"                   ''' <returns>string</returns>" + System.Environment.NewLine +
@"               Private _ContentPlaceHolderIDs As System.Collections.Generic.List(Of String)" + System.Environment.NewLine +
@"                   Public Property ContentPlaceHolderIDs() As System.Collections.Generic.List(Of String)" + System.Environment.NewLine +
@"                       Get" + System.Environment.NewLine +
@"                           Return _ContentPlaceHolderIDs" + System.Environment.NewLine +
@"                       End Get" + System.Environment.NewLine +
@"                       Set(ByVal value As System.Collections.Generic.List(Of String))" + System.Environment.NewLine +
@"                           _ContentPlaceHolderIDs = value" + System.Environment.NewLine +
@"                       End Set" + System.Environment.NewLine +
@"                   End Property" + System.Environment.NewLine +
@"                  " + System.Environment.NewLine +
@"                   ''' <summary>" + System.Environment.NewLine +
@"                   ''' The name of the controller class without the ‘Controller’ suffix" + System.Environment.NewLine +
@"                   ''' Note: This property was named ""ItemName"" in RC of MVC" + System.Environment.NewLine +
@"                   ''' </summary>" + System.Environment.NewLine +
@"                   ''' <returns>string</returns>" + System.Environment.NewLine +
@"               Private _ControllerRootName As String" + System.Environment.NewLine +
@"                   Public Property ControllerRootName() As String" + System.Environment.NewLine +
@"                       Get" + System.Environment.NewLine +
@"                          Return _ControllerRootName" + System.Environment.NewLine +
@"                       End Get" + System.Environment.NewLine +
@"                       Set(ByVal value As String)" + System.Environment.NewLine +
@"                           _ControllerRootName = value" + System.Environment.NewLine +
@"                       End Set" + System.Environment.NewLine +
@"                   End Property" + System.Environment.NewLine +
@"                  " + System.Environment.NewLine +
@"                   ''' <summary>" + System.Environment.NewLine +
@"                   ''' The name of the controller" + System.Environment.NewLine +
@"                   ''' </summary>" + System.Environment.NewLine +
@"                   ''' <returns>string</returns>" + System.Environment.NewLine +
@"               Private _ControllerName As String" + System.Environment.NewLine +
@"                   Public Property ControllerName() As String" + System.Environment.NewLine +
@"                       Get" + System.Environment.NewLine +
@"                           Return _ControllerName" + System.Environment.NewLine +
@"                       End Get" + System.Environment.NewLine +
@"                       Set(ByVal value As String)" + System.Environment.NewLine +
@"                           _ControllerName = value" + System.Environment.NewLine +
@"                       End Set" + System.Environment.NewLine +
@"                   End Property" + System.Environment.NewLine +
@"                  " + System.Environment.NewLine +
@"                   ''' <summary>" + System.Environment.NewLine +
@"                   ''' A list of compile errors to show at the task bar in VS." + System.Environment.NewLine +
@"                   ''' You can add errors here to show custom errors" + System.Environment.NewLine +
@"                   ''' </summary>" + System.Environment.NewLine +
@"                   Public ReadOnly Property Errors() As System.CodeDom.Compiler.CompilerErrorCollection" + System.Environment.NewLine +
@"                       Get" + System.Environment.NewLine +
@"                       End Get" + System.Environment.NewLine +
@"                   End Property" + System.Environment.NewLine +
@"                  " + System.Environment.NewLine +
@"                   ''' <summary>" + System.Environment.NewLine +
@"                   ''' The file encoding to use for the output file" + System.Environment.NewLine +
@"                   ''' </summary>" + System.Environment.NewLine +
@"                   Public ReadOnly Property FileEncoding() As System.Text.Encoding" + System.Environment.NewLine +
@"                      Get" + System.Environment.NewLine +
@"                      End Get" + System.Environment.NewLine +
@"                  End Property" + System.Environment.NewLine +
@"                 " + System.Environment.NewLine +
@"                  ''' <summary>" + System.Environment.NewLine +
@"                  ''' The File Extension" + System.Environment.NewLine +
@"                  ''' </summary>" + System.Environment.NewLine +
@"                  Public ReadOnly Property FileExtension() As String" + System.Environment.NewLine +
@"                      Get" + System.Environment.NewLine +
@"                      End Get" + System.Environment.NewLine +
@"                  End Property" + System.Environment.NewLine +
@"                 " + System.Environment.NewLine +
@"                  ''' <summary>" + System.Environment.NewLine +
@"                  ''' Evaluates to true if the page is a content page" + System.Environment.NewLine +
@"                  ''' Note: This property was named ""IsViewContentPage"" in the RC of MVC" + System.Environment.NewLine +
@"                  ''' </summary>" + System.Environment.NewLine +
@"                  ''' <returns>bool</returns>" + System.Environment.NewLine +
@"             Private _IsContentPage As Boolean" + System.Environment.NewLine +
@"                  Public Property IsContentPage() As Boolean" + System.Environment.NewLine +
@"                      Get" + System.Environment.NewLine +
@"                          Return _IsContentPage" + System.Environment.NewLine +
@"                      End Get" + System.Environment.NewLine +
@"                      Set(ByVal value As Boolean)" + System.Environment.NewLine +
@"                          _IsContentPage = value" + System.Environment.NewLine +
@"                      End Set" + System.Environment.NewLine +
@"                  End Property" + System.Environment.NewLine +
@"                 " + System.Environment.NewLine +
@"                  ''' <summary>" + System.Environment.NewLine +
@"                  ''' Evaluates to true if the user chose a partial view in the Add View dialog" + System.Environment.NewLine +
@"                  ''' Note: This property was named ""IsViewUserControl"" in the RC of MVC" + System.Environment.NewLine +
@"                  ''' </summary>" + System.Environment.NewLine +
@"              Private _IsPartialView As Boolean" + System.Environment.NewLine +
@"                  Public Property IsPartialView() As Boolean" + System.Environment.NewLine +
@"                      Get" + System.Environment.NewLine +
@"                          Return _IsPartialView" + System.Environment.NewLine +
@"                      End Get" + System.Environment.NewLine +
@"                      Set(ByVal value As Boolean)" + System.Environment.NewLine +
@"                          _IsPartialView = value" + System.Environment.NewLine +
@"                      End Set" + System.Environment.NewLine +
@"                  End Property" + System.Environment.NewLine +
@"                 " + System.Environment.NewLine +
@"                  ''' <summary>" + System.Environment.NewLine +
@"                  ''' Path to the master page the user chose in the dialog (to be used only when IsViewContentPage is true)" + System.Environment.NewLine +
@"                  ''' </summary>" + System.Environment.NewLine +
@"                  ''' <returns>bool</returns>" + System.Environment.NewLine +
@"              Private _MasterPageFile As String" + System.Environment.NewLine +
@"                  Public Property MasterPageFile() As String" + System.Environment.NewLine +
@"                      Get" + System.Environment.NewLine +
@"                          Return _MasterPageFile" + System.Environment.NewLine +
@"                      End Get" + System.Environment.NewLine +
@"                      Set(ByVal value As String)" + System.Environment.NewLine +
@"                          _MasterPageFile = value" + System.Environment.NewLine +
@"                      End Set" + System.Environment.NewLine +
@"                  End Property" + System.Environment.NewLine +
@"                 " + System.Environment.NewLine +
@"                  ''' <summary>" + System.Environment.NewLine +
@"                  ''' The namespace into which the Controller is being generated" + System.Environment.NewLine +
@"                  ''' </summary>" + System.Environment.NewLine +
@"                  ''' <returns>string</returns>" + System.Environment.NewLine +
@"              Private _Namespace As String" + System.Environment.NewLine +
@"                  Public Property [Namespace]() As String" + System.Environment.NewLine +
@"                      Get" + System.Environment.NewLine +
@"                          Return _Namespace" + System.Environment.NewLine +
@"                      End Get" + System.Environment.NewLine +
@"                      Set(ByVal value As String)" + System.Environment.NewLine +
@"                          _Namespace = value" + System.Environment.NewLine +
@"                      End Set" + System.Environment.NewLine +
@"                  End Property" + System.Environment.NewLine +
@"                 " + System.Environment.NewLine +
@"                  ''' <summary>" + System.Environment.NewLine +
@"                  ''' The output file’s extension" + System.Environment.NewLine +
@"                  ''' Note: This property was simlar to ""LanguageExtension"" in the RC of MVC" + System.Environment.NewLine +
@"                  ''' </summary>" + System.Environment.NewLine +
@"                  ''' <returns>System.Collections.Generic.List<System.String></returns>" + System.Environment.NewLine +
@"              Private _OutputFileExtension As String" + System.Environment.NewLine +
@"                  Public Property OutputFileExtension() As String" + System.Environment.NewLine +
@"                      Get" + System.Environment.NewLine +
@"                          Return _OutputFileExtension" + System.Environment.NewLine +
@"                      End Get" + System.Environment.NewLine +
@"                      Set(ByVal value As String)" + System.Environment.NewLine +
@"                          _OutputFileExtension = value" + System.Environment.NewLine +
@"                      End Set" + System.Environment.NewLine +
@"                  End Property" + System.Environment.NewLine +
@"                 " + System.Environment.NewLine +
@"                  ''' <summary>" + System.Environment.NewLine +
@"                  ''' Name of the primary content place holder into which the generated content will be placed. This is the content place holder id the user typed into the Add View dialog" + System.Environment.NewLine +
@"                  ''' Note: This property was simlar to ""ContentPlaceholder"" in the RC of MVC" + System.Environment.NewLine +
@"                  ''' </summary>" + System.Environment.NewLine +
@"                  ''' <returns>string</returns>" + System.Environment.NewLine +
@"              Private _PrimaryContentPlaceHolderID As String" + System.Environment.NewLine +
@"                  Public Property PrimaryContentPlaceHolderID() As String" + System.Environment.NewLine +
@"                      Get" + System.Environment.NewLine +
@"                          Return _PrimaryContentPlaceHolderID" + System.Environment.NewLine +
@"                      End Get" + System.Environment.NewLine +
@"                      Set(ByVal value As String)" + System.Environment.NewLine +
@"                          _PrimaryContentPlaceHolderID = value" + System.Environment.NewLine +
@"                      End Set" + System.Environment.NewLine +
@"                  End Property" + System.Environment.NewLine +
@"                 " + System.Environment.NewLine +
@"                  ''' <summary>" + System.Environment.NewLine +
@"                  ''' This is a Type object representing the type to which a strongly-typed view is bound. It can be used to get information on the properties in the type and the like" + System.Environment.NewLine +
@"                  ''' </summary>" + System.Environment.NewLine +
@"                  ''' <returns>System.Type</returns>" + System.Environment.NewLine +
@"              Private _ViewDataType As Type" + System.Environment.NewLine +
@"                  Public Property ViewDataType() As Type" + System.Environment.NewLine +
@"                      Get" + System.Environment.NewLine +
@"                          Return _ViewDataType" + System.Environment.NewLine +
@"                      End Get" + System.Environment.NewLine +
@"                      Set(ByVal value As Type)" + System.Environment.NewLine +
@"                         _ViewDataType = value" + System.Environment.NewLine +
@"                      End Set" + System.Environment.NewLine +
@"                  End Property" + System.Environment.NewLine +
@"                 " + System.Environment.NewLine +
@"                  ''' <summary>" + System.Environment.NewLine +
@"                  ''' This is the name representing the type to which a strongly-typed view is bound." + System.Environment.NewLine +
@"                  ''' Note: This property was simlar to ""ViewDataTypeGenericString"" in the RC of MVC" + System.Environment.NewLine +
@"                  ''' </summary>" + System.Environment.NewLine +
@"                  ''' <returns>System.Type</returns>" + System.Environment.NewLine +
@"              Private _ViewDataTypeName As String" + System.Environment.NewLine +
@"                  Public Property ViewDataTypeName() As String" + System.Environment.NewLine +
@"                      Get" + System.Environment.NewLine +
@"                          Return _ViewDataTypeName" + System.Environment.NewLine +
@"                      End Get" + System.Environment.NewLine +
@"                      Set(ByVal value As String)" + System.Environment.NewLine +
@"                          _ViewDataTypeName = value" + System.Environment.NewLine +
@"                      End Set" + System.Environment.NewLine +
@"                  End Property" + System.Environment.NewLine +
@"                 " + System.Environment.NewLine +
@"                  ''' <summary>" + System.Environment.NewLine +
@"                  ''' The name of the view" + System.Environment.NewLine +
@"                  ''' </summary>" + System.Environment.NewLine +
@"              Private _ViewName As String" + System.Environment.NewLine +
@"                  Public Property ViewName() As String" + System.Environment.NewLine +
@"                     Get" + System.Environment.NewLine +
@"                          Return _ViewName" + System.Environment.NewLine +
@"                      End Get" + System.Environment.NewLine +
@"                      Set(ByVal value As String)" + System.Environment.NewLine +
@"                          _ViewName = value" + System.Environment.NewLine +
@"                      End Set" + System.Environment.NewLine +
@"                  End Property" + System.Environment.NewLine +
@"                 " + System.Environment.NewLine +
@"              End Class" + System.Environment.NewLine +
@"            ";
        /// <summary>
        /// C# counterpart of the VB host class above, loaded under the same key by the C# path of
        /// PerformSemanticParse when the template code mentions MvcTextTemplateHost.
        /// </summary>
        public static string MVCHostCodeCSharp = @"                                
                            public partial class MvcTextTemplateHost
                            {
                                /// <summary>
                                /// Indicates whether or not the user checked the option in the Add Controller dialog to get extra action methods
                                /// Note: This property was named ""ExtraActionMethods"" in RC of MVC
                                /// </summary>
                                /// <returns>string</returns>
                                public bool AddActionMethods { get; set; }
                                
                                /// <summary>
                                /// A list of assembly search paths
                                /// </summary>
                                public System.Collections.Generic.List<string> AssemblyPath { get; set; }

                                /// <summary>
                                /// Indicate, if the AutoEventWire was set to true 
                                /// </summary>
                                public bool AutoEventWireUp { get; set; }

                                /// <summary>
                                /// A list of all content place holder ID’s in the master page, if a master page was chosen for this view
                                /// Note: This property was named ""ContentPlaceHolders"" in RC of MVC
                                /// </summary>
                                /// <returns>string</returns>	    
                                public System.Collections.Generic.List<string> ContentPlaceHolderIDs { get; set; }

                                /// <summary>
                                /// The name of the controller class without the ‘Controller’ suffix 
                                /// Note: This property was named ""ItemName"" in RC of MVC
                                /// </summary>
                                /// <returns>string</returns>
                                public string ControllerRootName { get; set; }

                                /// <summary>
                                /// The name of the controller 
                                /// </summary>
                                /// <returns>string</returns>
                                public string ControllerName { get; set; }

                                /// <summary>
                                /// A list of compile errors to show at the task bar in VS.
                                /// You can add errors here to show custom errors
                                /// </summary>
                                public System.CodeDom.Compiler.CompilerErrorCollection Errors { get; }

                                /// <summary>
                                /// The file encoding to use for the output file
                                /// </summary>
                                public System.Text.Encoding FileEncoding { get; }

                                /// <summary>
                                /// The File Extension 
                                /// </summary>
                                public string FileExtension { get;  }

                                /// <summary>
                                /// Evaluates to true if the page is a content page
                                /// Note: This property was named ""IsViewContentPage"" in the RC of MVC
                                /// </summary>
                                /// <returns>bool</returns>
                                public bool IsContentPage { get; set; }
                                
                                /// <summary>
                                /// Evaluates to true if the user chose a partial view in the Add View dialog
                                /// Note: This property was named ""IsViewUserControl"" in the RC of MVC
                                /// </summary>
                                public bool IsPartialView { get; set; }

                                /// <summary>
                                /// Path to the master page the user chose in the dialog (to be used only when IsViewContentPage is true)
                                /// </summary>
                                /// <returns>bool</returns>
                                public string MasterPageFile { get; set; }

                                /// <summary>
                                /// The namespace into which the Controller is being generated
                                /// </summary>
                                /// <returns>string</returns>    
                                public string Namespace { get; set; }

                                /// <summary>
                                /// The output file’s extension 
                                /// Note: This property was simlar to ""LanguageExtension"" in the RC of MVC 
                                /// </summary>
                                /// <returns>System.Collections.Generic.List<System.String></returns>
                                public string OutputFileExtension { get; set; }
                                
                                /// <summary>
                                /// Name of the primary content place holder into which the generated content will be placed. This is the content place holder id the user typed into the Add View dialog
                                /// Note: This property was simlar to ""ContentPlaceholder"" in the RC of MVC 
                                /// </summary>
                                /// <returns>string</returns>
                                public string PrimaryContentPlaceHolderID { get; set; }
                                
                                /// <summary>
                                /// This is a Type object representing the type to which a strongly-typed view is bound. It can be used to get information on the properties in the type and the like
                                /// </summary>
                                /// <returns>System.Type</returns>
                                public Type ViewDataType { get; set; }

                                /// <summary>
                                /// This is the name representing the type to which a strongly-typed view is bound. 
                                /// Note: This property was simlar to ""ViewDataTypeGenericString"" in the RC of MVC
                                /// </summary>
                                /// <returns>System.Type</returns>
                                public string ViewDataTypeName { get; set; }

                                /// <summary>
                                /// The name of the view
                                /// </summary>
                                public string ViewName { get; set; }
                              }";

        #endregion

        #region Loading the VSX Assemblies

        /// <summary>
        /// Records which of the three lookup branches in SetLanguagesAndImports resolved an
        /// assembly entry, which decides whether it is added as a full path, as a path under
        /// fulldirectoryPath, or as a system assembly name.
        /// </summary>
        private enum ReferenceType
        {
            FullPath,
            RelativePath,
            PartialAssemblyNameOrAssemblyFullName,
        }

        #endregion

        #endregion

        #region SyntaxEditor Defaults and Properties

        #region ClassHighlighting Stuff

        /// <summary>
        /// Foreground is the RGB value given here and background the T4 code background;
        /// ColorClassStatementRecursive attaches this style to every token it highlights.
        /// </summary>
        static HighlightingStyle ClassHighlightingStyle = new HighlightingStyle("ClassMemberAccessHighlightingStyle", "ClassMemberAccessHighlightingStyle", Color.FromArgb(0x2b, 0x91, 0xaf), T4Colors.T4CodeBackground);

        /// <summary>
        /// Keys have the form "&lt;template path&gt;:includes:&lt;source key&gt;";
        /// PerformSemanticParse removes an entry when that source is cleared from the resolver.
        /// </summary>
        public static Dictionary<string, string> lastParsedIncludedFileContent = new Dictionary<string, string>();
        public static Dictionary<string, string> lastParsedIncludedFileCodeBlocksOnly = new Dictionary<string, string>();
        public static Dictionary<string, int> lastParsedIncludedFileCodeBlocksOnlyProcStart = new Dictionary<string, int>();
        /// <summary>
        /// Import text per included source file; the C# parse prefixes each class-feature block
        /// with its file's entry, so every such source file must have an entry by then or the
        /// dictionary indexer throws out of PerformSemanticParse.
        /// </summary>
        public static Dictionary<string, string> lastParsedIncludedFileImports = new Dictionary<string, string>();
        /// <summary>
        /// Null until ResolveRelativeIncludedFileLocation first needs it, then filled once from the
        /// registry and reused for every document.
        /// </summary>
        public static ArrayList IncludeFolders = null;
        /// <summary>
        /// Maps each editor document to the class-feature block list from its latest parse; the
        /// entry is overwritten on every C# or VB parse and may hold null.
        /// </summary>
        public static Hashtable IncludeFileSegmentLookup = new Hashtable();

        // semanticParsing
        public static Dictionary<string, DateTime> lastParsedTime = new Dictionary<string, DateTime>();
        /// <summary>
        /// Per filename, true when a parse request arrived within a second of the previous parse
        /// and was skipped; reset to false whenever a parse actually starts.
        /// </summary>
        public static Dictionary<string, bool> isDirty = new Dictionary<string, bool>();

        /// <summary>
        /// One cache entry: the loaded assembly, the file's last write time in UTC at load time,
        /// and the path whose timestamp is checked for staleness.
        /// </summary>
        private class AssemblyCacheItem
        {
            public Assembly _Assembly { get; set; }
            public DateTime _FileDateTime { get; set; }
            public string _LoadPath { get; set; }
        }

        // quasi-static assemblyies to that we don't require loading them twice
        private static class AssemblyCache
        {
            /// <summary>
            /// Keyed by the string the caller passed, a path for getAssembly and a partial name for
            /// getAssemblyFromPartialName, so the same assembly reached both ways is cached twice.
            /// </summary>
            private static Dictionary<string, AssemblyCacheItem> cache = new Dictionary<string, AssemblyCacheItem>();
            private static AppDomain ProbingAppDomain = null;

            /// <summary>
            /// Returns the cached assembly for a path, loading it on first use and reloading it
            /// when the file's last write time has changed; the result is true only when a reload
            /// happened.
            /// </summary>
            public static bool getAssembly(string assemblypath, out Assembly a, out string uniquename)
            {
                bool ReturnIsDirty = false;

                if (cache.ContainsKey(assemblypath))
                {
                    DateTime ft = cache[assemblypath]._FileDateTime;

                    // Any difference counts, earlier or later, so restoring an older build also
                    // triggers a reload; the true result tells the caller a new assembly object
                    // replaced the old one.
                    if (ft.CompareTo(System.IO.File.GetLastWriteTimeUtc(cache[assemblypath]._LoadPath)) != 0)
                    {
                        ReturnIsDirty = true;
                        LoadAssemblyIntoCacheItem(assemblypath);
                    }
                }
                else
                {
                    LoadAssemblyIntoCacheItem(assemblypath);
                }

                a = cache[assemblypath]._Assembly;
                // The unique name appends the timestamp's ticks to the full name, "<full name> -
                // <ticks>", so a rebuilt assembly with an unchanged identity still gets a
                // different name.
                uniquename = a.FullName + " - " + cache[assemblypath]._FileDateTime.Ticks;

                return ReturnIsDirty;
            }

            /// <summary>
            /// Same as getAssembly but keyed by a partial assembly name; staleness is checked
            /// against the Location of the assembly found when it was loaded.
            /// </summary>
            public static bool getAssemblyFromPartialName(string assemblypartialname, out Assembly a, out string uniquename, DotNetProjectResolver x)
            {
                bool ReturnIsDirty = false;

                if (cache.ContainsKey(assemblypartialname))
                {
                    DateTime ft = cache[assemblypartialname]._FileDateTime;

                    if (ft.CompareTo(System.IO.File.GetLastWriteTimeUtc(cache[assemblypartialname]._LoadPath)) != 0)
                    {
                        ReturnIsDirty = true;
                        LoadAssemblyIntoCacheItemFromPartialName(assemblypartialname, x, ReturnIsDirty);
                    }
                }
                else
                {
                    LoadAssemblyIntoCacheItemFromPartialName(assemblypartialname, x, false);
                }

                a = cache[assemblypartialname]._Assembly;
                uniquename = a.FullName + " - " + cache[assemblypartialname]._FileDateTime.Ticks;

                return ReturnIsDirty;
            }

            /// <summary>
            /// The timestamp is read before loading; if LoadFrom throws, any previous cache entry
            /// stays and the exception leaves getAssembly without a result.
            /// </summary>
            private static Assembly LoadAssemblyIntoCacheItem(string assemblypath)
            {
                DateTime ft = System.IO.File.GetLastWriteTimeUtc(assemblypath);
                Assembly a = Assembly.LoadFrom(assemblypath);

                cache[assemblypath] = new AssemblyCacheItem() { _Assembly = a, _FileDateTime = ft, _LoadPath = assemblypath };

                return a;
            }

            private static Assembly LoadAssemblyIntoCacheItemFromPartialName(string assemblyPartialName, DotNetProjectResolver x, bool refreshNeeded)
            {
                // Partial-name loading can return null when nothing matches; that case becomes an
                // exception, which leaves the cache unchanged and propagates out of
                // getAssemblyFromPartialName.
                Assembly a = Assembly.LoadWithPartialName(assemblyPartialName);

                if (a != null)
                {
                    cache[assemblyPartialName] = new AssemblyCacheItem() { _Assembly = a, _FileDateTime = System.IO.File.GetLastWriteTimeUtc(a.Location), _LoadPath = a.Location };
                    return a;
                }
                else
                {
                    throw new Exception("Not a valid partial assemblyName or not found " + assemblyPartialName);
                }
            }
        }

        /// <summary>
        /// Walks include directives depth-first and stores each included file's path and text in
        /// includedfiles. Paths containing ':' are read as given; others are resolved by
        /// ResolveRelativeIncludedFileLocation. Hashtable.Add throws on a repeated key and the
        /// catches turn that into a skip, so each file is read once and cycles end: if A includes B
        /// and B includes A, the second visit of B fails to add and stops.
        /// </summary>
        public static void CollectIncludedFilesRecursive(string basepath, string allT4Content, Hashtable includedfiles)
        {
            try
            {
                MatchCollection IncludedMatches = RegExForFileInclude.Matches(allT4Content);

                foreach (Match m in IncludedMatches)
                {
                    if (m.Groups[1].Value.Contains(":"))
                    {
                        try
                        {
                            includedfiles.Add(m.Groups[1].Value, File.ReadAllText(m.Groups[1].Value));
                            // For paths containing ':' the recursion keeps the original basepath,
                            // so relative includes inside such a file resolve against the
                            // including template's folder, not the file's own.
                            CollectIncludedFilesRecursive(basepath, File.ReadAllText(m.Groups[1].Value), includedfiles);
                            continue;
                        }
                        catch
                        {
                            continue;
                        }
                    }

                    try
                    {
                        // Any failure here, a missing file or a repeated key, skips just this
                        // directive and continues with the next match.
                        string absolutePath = ResolveRelativeIncludedFileLocation(basepath, m.Groups[1].Value);

                        includedfiles.Add(absolutePath, File.ReadAllText(absolutePath));
                        // Relative includes recurse with the included file's own folder, so nested
                        // relative paths are resolved from where that file lives.
                        CollectIncludedFilesRecursive(Path.GetDirectoryName(absolutePath), File.ReadAllText(absolutePath), includedfiles);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the first existing file among basepath combined with relPath and then each
        /// registered include folder combined with relPath, and throws when none exists;
        /// CollectIncludedFilesRecursive catches that and skips the include.
        /// </summary>
        private static string ResolveRelativeIncludedFileLocation(string basepath, string relPath)
        {
            // Path.Combine returns relPath unchanged when it is rooted, so a rooted path without a
            // drive colon is tested as it stands.
            string t = Path.Combine(basepath, relPath);

            if (File.Exists(t))
            {
                return t;
            }
            else
            {
                // Include folders come from the Visual Studio 10.0 text templating include-folder
                // registry key for .tt files, with environment variables expanded. IncludeFolders
                // is assigned before the key is opened, so if the key is missing the exception
                // leaves an empty list, and later calls search no folders instead of retrying the
                // registry.
                if (IncludeFolders == null)
                {
                    IncludeFolders = new ArrayList();
                    RegistryKey a = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\VisualStudio\10.0\TextTemplating\IncludeFolders\.tt");

                    // Each registry value is read by position; a value that fails to read or
                    // expand is skipped.
                    for (int i = 0; i < a.ValueCount; i++)
                    {
                        try
                        {
                            IncludeFolders.Add(Environment.ExpandEnvironmentVariables(a.GetValue(a.GetValueNames()[i]).ToString()));
                        }
                        catch
                        {
                        }
                    }
                }

                foreach (string a in IncludeFolders)
                {
                    try
                    {
                        if (File.Exists(Path.Combine(a, relPath)))
                        {
                            return Path.Combine(a, relPath);
                        }
                    }
                    catch
                    {
                    }
                }
            }

            throw new Exception("included file not found");
        }

        // Semantic Parsing
        public static void PerformSemanticParse(Document document, TextRange parseTextRange, SemanticParseFlags flags)
        {
            // Entry point for background parsing of one template: it throttles requests per file,
            // gathers included files, sets the language and references, then fills a companion
            // code document with only the template's code and queues it with the semantic parser
            // service. The editor document's Tag must hold that companion Document. Results come
            // back through CodeDocument_SemanticParseDataChanged, and the last part recolors line
            // backgrounds.
            DateTime dt;

            // The first request for a filename starts from DateTime.MinValue, so it always passes
            // the one-second test below.
            if (!lastParsedTime.TryGetValue(document.Filename, out dt))
            {
                dt = DateTime.MinValue;
                lastParsedTime[document.Filename] = dt;
                isDirty[document.Filename] = false;
            }

            // At most one parse starts per file per second. Example: a parse at 0.2 s stamps the
            // time; a request at 0.9 s returns early with isDirty set; a request at 1.3 s runs and
            // clears it. Skipped requests are not queued here.
            if (DateTime.Now > dt.AddSeconds(1.0))
            {
                lastParsedTime[document.Filename] = DateTime.Now;
                isDirty[document.Filename] = false;
            }
            else
            {
                isDirty[document.Filename] = true;
                return;
            }

            bool wasPragmaNotTerminatedError = false;

            // With unequal opener and closer counts, "#>" is appended to the text given to
            // getT4CodeOnly below, so the final unclosed block still has an end.
            if (T4CSharpLanguage.MatchT4OpeningBracket.Matches(document.Text).Count != T4CSharpLanguage.MatchT4ClosingBracket.Matches(document.Text).Count)
            {
                wasPragmaNotTerminatedError = true;
            }

            // Collect Files and their Text - Solve Duplication of Methods problem - // Collect All Host Script
            string filetext = document.Text;
            // Keyed by included file path with the file's text as value; the template itself is
            // never added, so only included files end up here.
            Hashtable filesCollected = new Hashtable();

            // Recursive file collecting. Handles Pragma's in subfiles.
            CollectIncludedFilesRecursive(Path.GetDirectoryName(document.Filename), filetext, filesCollected);

            StringBuilder includedT4Text = new StringBuilder();

            // Hashtable values come out in no defined order, so included texts are concatenated in
            // arbitrary order; the result is only searched with regular expressions, so the order
            // does not change which directives are found.
            foreach (object o in filesCollected.Values)
            {
                includedT4Text.Append(o);
            }

            string includedFilesText = includedT4Text.ToString();
            // Done collecting Files and their Text

            //Set Languages and import pragma's

            {
                string allt4text = String.Format(" {0} ", includedFilesText);
                // Perform initial Set of Language and Import Rules
                ArrayList initialAssemblies = getAssembliesToLoad(filetext, allt4text);
                bool T4PragmaErrorMessage;

                // If the language can't be found, then just exit.
                if (SetLanguagesAndImports(document, initialAssemblies, null, null, out T4PragmaErrorMessage) == null)
                {
                    // Since SetLanguagesAndImports returns null on every path, this exits exactly
                    // when T4PragmaErrorMessage is set, that is for a document without an
                    // extension.
                    if (T4PragmaErrorMessage == true)
                    {
                        return;
                    }
                }

                // A language without child languages has no embedded T4 code to extract, so plain
                // code files stop here once their language and references are set.
                if (document.Language.ChildLanguages.Count == 0)
                {
                    return;
                }

                // Set the correct host language
                SyntaxLanguage csLanguage = null;

                SyntaxLanguage vbLanguage = null;

                // Child languages are identified by type, so any instance of T4CSharpLanguage or
                // T4VBLanguage qualifies, not only the cached ones.
                foreach (SyntaxLanguage child in document.Language.ChildLanguages)
                {
                    if (child is T4CSharpLanguage)
                    {
                        csLanguage = child;
                    }
                    if (child is T4VBLanguage)
                    {
                        vbLanguage = child;
                    }
                }

                if (csLanguage != null)
                {
                    // Perform the T4 Parse of C#
                    // Add one line for each import
                    MatchCollection aMatches = RegExForNamespaceUsing.Matches(document.Text + allt4text);
                    string rtext = "";

                    foreach (Match m in aMatches)
                    {
                        // Each import directive from the template or its includes becomes a using
                        // directive on one line, for example namespace="System.Linq" yields "using
                        // System.Linq;".
                        rtext += "using " + m.Groups[1].Value + ";";
                    }

                    string templateCode;
                    StringBuilder PreambleCodeCSharpOnly;
                    List<IncludedClassBlockInfo> PostambleCodeCSharpOnly;
                    bool HasPostamble;

                    // getT4CodeOnly returns the code to parse and reports through its out
                    // parameters the statements that go into the header, the class-feature blocks
                    // per source file, and whether any such blocks exist.
                    if (wasPragmaNotTerminatedError)
                    {
                        templateCode = T4CSharpLanguage.getT4CodeOnly(Path.GetDirectoryName(document.Filename), document.Text + "#>", document.Filename, filesCollected, out PreambleCodeCSharpOnly, out PostambleCodeCSharpOnly, out HasPostamble);
                    }
                    else
                    {
                        templateCode = T4CSharpLanguage.getT4CodeOnly(Path.GetDirectoryName(document.Filename), document.Text, document.Filename, filesCollected, out PreambleCodeCSharpOnly, out PostambleCodeCSharpOnly, out HasPostamble);
                    }

                    string baseClass = "Microsoft.VisualStudio.TextTemplating.TextTransformation";

                    // The companion document comes from the editor document's Tag; the cast throws
                    // if Tag holds another type, and a null Tag fails on the next line.
                    Document tag = (Document)document.Tag;

                    if (tag.Language != CSharpParser)
                    {
                        tag.Language = CSharpParser;
                    }

                    // Sharing LanguageData gives the companion the same resolver, so references
                    // loaded by SetLanguagesAndImports apply to its parse; the filename is copied
                    // so error reports name the template.
                    tag.LanguageData = document.LanguageData;
                    tag.Filename = document.Filename;

                    StringBuilder header = new StringBuilder();
                    // The header holds the using lines, a partial GeneratedTextTransformation
                    // class deriving from TextTransformation, a Host property and an overriding
                    // TransformText whose body begins with the preamble statements; the template
                    // code set as the document text follows it.
                    header.Append(rtext + "partial class GeneratedTextTransformation:");
                    header.Append(baseClass);
                    header.Append("{");
                    header.Append("private object ß=null;");
                    header.Append("public virtual Microsoft.VisualStudio.TextTemplating.ITextTemplatingEngineHost Host {get{return null;}set{}}\n");
                    header.Append("override public void TransformText(){\n");
                    header.Append(PreambleCodeCSharpOnly.ToString());

                    // Lexical & semantic parsing of the code document are disabled; it is parsed through the parser service below
                    tag.LexicalParsingEnabled = false;
                    tag.SemanticParsingEnabled = false;
                    tag.HeaderText = header.ToString();
                    tag.Text = templateCode;
                    tag.FooterText = "";

                    // When template code mentions MvcTextTemplateHost, the C# host class is loaded
                    // under that key unless the resolver already holds it, so it is loaded at most
                    // once per resolver.
                    if (tag.Text.Contains("MvcTextTemplateHost"))
                    {
                        bool foundMatchA = false;

                        foreach (string a in (document.LanguageData as DotNetProjectResolver).SourceProjectContent.GetSourceKeys())
                        {
                            if (a == "MvcTextTemplateHost")
                            {
                                foundMatchA = true;
                            }
                        }

                        if (foundMatchA == false)
                        {
                            (document.LanguageData as DotNetProjectResolver).SourceProjectContent.LoadForCode((tag.Language as ISemanticParserServiceProcessor), "MvcTextTemplateHost", MVCHostCodeCSharp);
                        }
                    }

                    // Drops stale sources from the resolver: every key that is neither this
                    // template's file, nor a source of a current class-feature block, nor the MVC
                    // host class is cleared together with its cached content entry. Example: after
                    // an include directive is removed, its file's key is absent from the blocks
                    // and is cleared on the next parse.
                    if (PostambleCodeCSharpOnly != null)
                    {
                        foreach (string a in (document.LanguageData as DotNetProjectResolver).SourceProjectContent.GetSourceKeys())
                        {
                            bool foundMatch2 = false;

                            if (a == document.Filename)
                            {
                                foundMatch2 = true;
                            }
                            else
                            {
                                foreach (IncludedClassBlockInfo b in PostambleCodeCSharpOnly)
                                {
                                    if (b.SourceFilename == a)
                                    {
                                        foundMatch2 = true;
                                    }
                                }
                            }

                            if ((foundMatch2 == false) && (a != "MvcTextTemplateHost"))
                            {
                                (document.LanguageData as DotNetProjectResolver).SourceProjectContent.Clear(a);

                                lastParsedIncludedFileContent.Remove(document.Filename + ":includes:" + a);
                            }
                        }
                    }

                    // Each class-feature block is loaded as a separate source under its file name,
                    // wrapped in a partial GeneratedTextTransformation class so its members merge
                    // with the header's class, and prefixed with that file's import text.
                    if (HasPostamble == true)
                    {
                        foreach (IncludedClassBlockInfo a in PostambleCodeCSharpOnly)
                        {
                            StringBuilder fullPostambleCode = new StringBuilder("partial class GeneratedTextTransformation  {");
                            fullPostambleCode.Append(a.ClassBodyCSharpOnly);
                            fullPostambleCode.Append("}");

                            (document.LanguageData as DotNetProjectResolver).SourceProjectContent.LoadForCode((tag.Language as ISemanticParserServiceProcessor), a.SourceFilename, lastParsedIncludedFileImports[a.SourceFilename] + fullPostambleCode.ToString());
                        }
                    }

                    // The footer gets one closing brace appended after the template code.
                    tag.FooterText += "}";
                    // The block list is stored per editor document for use after the parse; a
                    // later VB parse of the same document overwrites it.
                    IncludeFileSegmentLookup[document] = PostambleCodeCSharpOnly;

                    // The two documents point at each other through Tag;
                    // CodeDocument_SemanticParseDataChanged uses the companion's Tag to find the
                    // editor document, and ColorClassStatementRecursive uses the editor document's
                    // Tag to find the companion.
                    tag.Tag = document;
                    document.Tag = tag;

                    // START: intital parsing of the C# code
                    SemanticParserService.Parse(new SemanticParserServiceRequest(100, tag, parseTextRange, flags, tag.Language as ISemanticParserServiceProcessor, tag));
                    // END: intital parsing of the C# code
                }

                // The VB path repeats the C# steps with VB syntax: Imports lines, the VB header
                // text, VB-wrapped class-feature blocks without the import prefix, and an "end
                // class" footer. It writes to the same companion document, so if both code
                // languages were present the VB setup would replace the C# one.
                if (vbLanguage != null)
                {
                    // Perform the T4 Parse of VB.Net

                    // Add one line for each import
                    MatchCollection aMatches = RegExForNamespaceUsing.Matches(document.Text + allt4text);
                    string rtext = "";

                    foreach (Match m in aMatches)
                    {
                        // Imports are joined with ':' statement separators on one line, for
                        // example "Imports System.Linq:".
                        rtext += "Imports " + m.Groups[1].Value + ":";
                    }

                    // Get the code only. this will include all outputed code and namespace import declarations
                    string templateCode = "";
                    StringBuilder PreambleCodeCSharpOnly;
                    List<IncludedClassBlockInfo> PostambleCodeCSharpOnly;
                    bool HasPostamble;

                    if (wasPragmaNotTerminatedError)
                    {
                        templateCode = T4VBLanguage.getT4CodeOnly(Path.GetDirectoryName(document.Filename), document.Text + "#>", document.Filename, filesCollected, out PreambleCodeCSharpOnly, out PostambleCodeCSharpOnly, out HasPostamble);
                    }
                    else
                    {
                        templateCode = T4VBLanguage.getT4CodeOnly(Path.GetDirectoryName(document.Filename), document.Text, document.Filename, filesCollected, out PreambleCodeCSharpOnly, out PostambleCodeCSharpOnly, out HasPostamble);
                    }

                    string baseClass = "Microsoft.VisualStudio.TextTemplating.TextTransformation";

                    Document tag = (Document)document.Tag;

                    tag.Filename = document.Filename;

                    if (tag.Language != VBNetParser)
                    {
                        tag.Language = VBNetParser;
                    }

                    tag.LanguageData = document.LanguageData;

                    // %baseclass% is replaced with the TextTransformation base class, and the
                    // preamble builder is appended through its string form.
                    tag.HeaderText = rtext + VBNetHeaderText.Replace("%baseclass%", baseClass);
                    tag.HeaderText += PreambleCodeCSharpOnly;
                    tag.Text = templateCode;
                    tag.FooterText = "";

                    if (tag.Text.Contains("MvcTextTemplateHost"))
                    {
                        bool foundMatchA = false;

                        foreach (string a in (document.LanguageData as DotNetProjectResolver).SourceProjectContent.GetSourceKeys())
                        {
                            if (a == "MvcTextTemplateHost")
                            {
                                foundMatchA = true;
                            }
                        }

                        if (foundMatchA == false)
                        {
                            (document.LanguageData as DotNetProjectResolver).SourceProjectContent.LoadForCode((tag.Language as ISemanticParserServiceProcessor), "MvcTextTemplateHost", MVCHostCodeVBNet);
                        }
                    }

                    if (PostambleCodeCSharpOnly != null)
                    {
                        foreach (string a in (document.LanguageData as DotNetProjectResolver).SourceProjectContent.GetSourceKeys())
                        {
                            bool foundMatch2 = false;

                            if (a == document.Filename)
                            {
                                foundMatch2 = true;
                            }

                            foreach (IncludedClassBlockInfo b in PostambleCodeCSharpOnly)
                            {
                                if (b.SourceFilename == a)
                                {
                                    foundMatch2 = true;
                                }
                            }

                            if ((foundMatch2 == false) && (a != "MvcTextTemplateHost"))
                            {
                                (document.LanguageData as DotNetProjectResolver).SourceProjectContent.Clear(a);

                                lastParsedIncludedFileContent.Remove(document.Filename + ":includes:" + a);
                            }
                        }
                    }

                    if (HasPostamble == true)
                    {
                        foreach (IncludedClassBlockInfo a in PostambleCodeCSharpOnly)
                        {
                            // VB blocks are wrapped in their own partial class with an inherits
                            // clause and a closing "end class" on a new line; unlike the C# path,
                            // no import text is prepended.
                            StringBuilder fullPostambleCode = new StringBuilder("partial public class GeneratedTextTransformation : inherits " + baseClass + "\n");
                            fullPostambleCode.Append(a.ClassBodyCSharpOnly);
                            fullPostambleCode.Append("\n end class");

                            (document.LanguageData as DotNetProjectResolver).SourceProjectContent.LoadForCode((tag.Language as ISemanticParserServiceProcessor), a.SourceFilename, fullPostambleCode.ToString());
                        }
                    }

                    tag.FooterText += "\n end class";

                    IncludeFileSegmentLookup[document] = PostambleCodeCSharpOnly;

                    tag.Tag = document;
                    document.Tag = tag;

                    //START: intital parsing of the VB code
                    SemanticParserService.Parse(new SemanticParserServiceRequest(100, tag, parseTextRange, flags, tag.Language as ISemanticParserServiceProcessor, tag));

                    //END: End initial parsing of the VB code
                }

                // Set cleared Backgroundcolor
                for (int i = 0, iLen = document.Lines.Count; i < iLen; i++)
                {
                    // Line backgrounds are recomputed after each parse: a line whose tokens all
                    // belong to the T4 C# or VB code languages gets the code background, and any
                    // other line is made transparent, so lines holding generated text keep the
                    // host colors.
                    DocumentLine ln = document.Lines[i];
                    bool hasTextOutsideCode = false;

                    // The offset advances to each token's end offset plus one, and the token found
                    // at that offset is tested next.
                    for (int j = ln.StartOffset; j <= ln.EndOffset; j = document.Tokens.GetTokenAtOffset(j).EndOffset + 1)
                    {
                        IToken t = document.Tokens.GetTokenAtOffset(j);

                        if (!(t.Language is T4CSharpLanguage) && !(t.Language is T4VBLanguage))
                        {
                            hasTextOutsideCode = true;
                        }
                    }

                    if (hasTextOutsideCode == false)
                    {
                        // Colors are assigned only when they differ, so lines that already have
                        // the right background are not touched.
                        if (ln.BackColor != T4Colors.T4CodeBackground)
                        {
                            ln.BackColor = T4Colors.T4CodeBackground;
                        }
                    }
                    else
                    {
                        if (ln.BackColor != Color.Transparent)
                        {
                            ln.BackColor = Color.Transparent;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Accumulates a dotted text from an AST node's children: member accesses recurse and
        /// append their result after a dot, qualified identifiers append the word at their start
        /// offset in the companion reached through d.Tag, and a this-access replaces everything
        /// gathered so far with ".this".
        /// </summary>
        private static string getInvocationMethodExpression(Document d, IAstNode theNode, string lastIdentifier)
        {
            foreach (IAstNode c in theNode.ChildNodes)
            {
                if (c is MemberAccess)
                {
                    lastIdentifier = lastIdentifier + "." + getInvocationMethodExpression(d, c, lastIdentifier);
                }

                if (c is QualifiedIdentifier)
                {
                    lastIdentifier = lastIdentifier + "." + ((d.Tag as Document).GetWordText(c.TextRange.StartOffset));
                }

                if (c is ThisAccess)
                {
                    lastIdentifier = ".this";
                }
            }

            return lastIdentifier;
        }

        /// <summary>
        /// Scans every token of the document linked through d.Tag and, where the C# context at that
        /// token's start offset in d is an assignment whose target is a class, adds a class
        /// highlight span over the token's range to layer theLayerName2 of d. Offsets from the
        /// linked document are applied to d unchanged, and only C# context is computed.
        /// </summary>
        private static void ColorClassStatementRecursive(Document d, IAstNode theNode, string lastIdentifier, string theLayerName2)
        {
            try
            {
                Document _hostDocument = d.Tag as Document;

                if (_hostDocument != null)
                {
                    using (TokenStream stream = _hostDocument.GetTokenStream(0))
                    {
                        while (!stream.IsDocumentEnd)
                        {
                            IToken t = stream.Read();
                            // Context comes from d's own semantic data and resolver; an exception
                            // from the lookup ends the whole scan through the outer catch, keeping
                            // the spans already added.
                            CSharpContext context = CSharpContext.GetContextAtOffset(d, t.StartOffset, d.SemanticParseData as CompilationUnit, d.LanguageData as DotNetProjectResolver);

                            if ((context.Type == DotNetContextType.Assignment) && (context.TargetItem.Type == DotNetContextItemType.Class))
                            {
                                // Each indicator gets a new GUID as its key, so indicators never
                                // clash by name; a span the layer rejects is skipped for that
                                // token only.
                                HighlightingStyleSpanIndicator highIndicator = new HighlightingStyleSpanIndicator(Guid.NewGuid().ToString(), ClassHighlightingStyle);

                                try
                                {
                                    d.SpanIndicatorLayers[theLayerName2].Add(highIndicator, new TextRange(t.TextRange.StartOffset, t.TextRange.EndOffset), false);
                                }
                                catch
                                {
                                }
                            }

                            d.GetTokenText(t);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handles the companion document's SemanticParseDataChanged event: the sender is the
        /// companion and its Tag the editor document. It copies the parse result to the editor
        /// document, refreshes error list entries and red underlines, places free-edition warnings
        /// on assembly directives, and redraws class highlights; every failure is swallowed.
        /// </summary>
        public static void CodeDocument_SemanticParseDataChanged(object sender, EventArgs e)
        {
            // Locking on the sender serialises overlapping notifications for the same companion
            // document.
            lock (sender)
            {
                try
                {
                    try
                    {
                        // Earlier semantic-parse reports for the editor document's file are
                        // cleared first, so each parse replaces its predecessor's entries.
                        if ((sender as Document).Tag != null)
                        {
                            qualeNo.EditorControl.ClearT4ErrorsForFile(((sender as Document).Tag as Document).Filename, "T4SemanticParse");
                        }
                    }
                    catch
                    {
                    }

                    // Without the Tag link there is no editor document to update.
                    if ((sender as Document).Tag == null)
                    {
                        return;
                    }

                    ((sender as Document).Tag as Document).SemanticParseData = (sender as Document).SemanticParseData;

                    Document parsedDocument = (Document)((Document)sender).Tag;

                    string t = "";
                    // t is the editor document's text without its final character; the loops below
                    // bound error offsets by its length and search it for assembly directives. An
                    // empty buffer makes ToString throw, which the outer catch absorbs.
                    t = parsedDocument.GetCoreTextBuffer().ToString(0, parsedDocument.GetCoreTextBuffer().Length - 1);

                    //Define SpanIndicatorLayer's
                    if (!parsedDocument.SpanIndicatorLayers.Contains("ClassHighlighting"))
                        parsedDocument.SpanIndicatorLayers.Add(new SpanIndicatorLayer("ClassHighlighting", 0));

                    // Both class highlighting layers are created on first use; only
                    // "ClassHighlighting" is filled below.
                    if (!parsedDocument.SpanIndicatorLayers.Contains("ClassHighlighting2"))
                        parsedDocument.SpanIndicatorLayers.Add(new SpanIndicatorLayer("ClassHighlighting2", 0));

                    ////Auxiliary Info
                    if (t.Contains("DebugT4Editor@tangible"))
                    {
                        string useExt = "";
                        SyntaxLanguage vbLanguage = null;
                        SyntaxLanguage csLanguage = null;

                        foreach (SyntaxLanguage child in parsedDocument.Language.ChildLanguages)
                        {
                            if (child is T4CSharpLanguage)
                            {
                                csLanguage = child;
                            }

                            if (child is T4VBLanguage)
                            {
                                vbLanguage = child;
                            }
                        }

                        if (vbLanguage != null)
                        {
                            useExt = ".vb";
                        }

                        if (csLanguage != null)
                        {
                            useExt = ".cs";
                        }

                        System.IO.File.WriteAllText(parsedDocument.Filename + ".parsed" + useExt, ((Document)sender).HeaderText + t + ((Document)sender).FooterText);
                    }

                    // Semantic Parse Data Processing:START

                    // Error Locating

                    Document _hostDocument = sender as Document;

                    // The error layer is cleared on every parse, or created and made visible on
                    // the first, so underlines reflect only the latest parse.
                    if (parsedDocument.SpanIndicatorLayers.Contains("compilererrors"))
                    {
                        parsedDocument.SpanIndicatorLayers["compilererrors"].Clear();
                    }
                    else
                    {
                        parsedDocument.SpanIndicatorLayers.Add(new SpanIndicatorLayer("compilererrors", 0));
                        parsedDocument.SpanIndicatorLayers["compilererrors"].Visible = true;
                    }

                    if (parsedDocument.SemanticParseData is ICompilationUnit)
                    {
                        ArrayList toDelete = new ArrayList();
                        ICompilationUnit c = (ICompilationUnit)parsedDocument.SemanticParseData;

                        // Syntax Error
                        int postambleMatchLength = 0;

                        foreach (SyntaxError error in c.SyntaxErrors)
                        {
                            // Errors are handled only when their start offset lies within the
                            // editor text; each is written to the error list and then, separately,
                            // underlined.
                            if ((error.TextRange.StartOffset >= 0) && (error.TextRange.StartOffset <= t.Length))
                            {
                                try
                                {
                                    if (parsedDocument.Language.ChildLanguages.Contains("VB"))
                                    {
                                        // For hosts with a child language keyed "VB", a "Sub
                                        // expected." error whose token three characters earlier in
                                        // the editor document is "<#+" is not reported and is
                                        // removed from the parse result after the loop; if that
                                        // token lookup throws, the error is reported anyway.
                                        if (error.Message == "Sub expected.")
                                        {
                                            try
                                            {
                                                if (parsedDocument.GetTokenText(parsedDocument.Tokens.GetTokenAtOffset(error.TextRange.StartOffset - 3)) != "<#+")
                                                {
                                                    // Line and column come from the companion document's
                                                    // position for the error offset, each plus 1 for the
                                                    // one-based error list.
                                                    qualeNo.EditorControl.WriteVisualStudioErrorList(qualeNo.EditorControl.MessageCategory.Error, error.Message, "T4SemanticParse", parsedDocument.Filename, _hostDocument.OffsetToPosition(error.TextRange.StartOffset).Line - postambleMatchLength + 1, _hostDocument.OffsetToPosition(error.TextRange.StartOffset).Character + 1);
                                                }
                                                else
                                                {
                                                    toDelete.Add(error);
                                                }
                                            }
                                            catch
                                            {
                                                qualeNo.EditorControl.WriteVisualStudioErrorList(qualeNo.EditorControl.MessageCategory.Error, error.Message, "T4SemanticParse", parsedDocument.Filename, _hostDocument.OffsetToPosition(error.TextRange.StartOffset).Line - postambleMatchLength + 1, _hostDocument.OffsetToPosition(error.TextRange.StartOffset).Character + 1);
                                            }
                                        }
                                        else
                                        {
                                            qualeNo.EditorControl.WriteVisualStudioErrorList(qualeNo.EditorControl.MessageCategory.Error, error.Message, "T4SemanticParse", parsedDocument.Filename, _hostDocument.OffsetToPosition(error.TextRange.StartOffset).Line - postambleMatchLength + 1, _hostDocument.OffsetToPosition(error.TextRange.StartOffset).Character + 1);
                                        }
                                    }
                                    else
                                    {
                                        qualeNo.EditorControl.WriteVisualStudioErrorList(qualeNo.EditorControl.MessageCategory.Error, error.Message, "T4SemanticParse", parsedDocument.Filename, _hostDocument.OffsetToPosition(error.TextRange.StartOffset).Line - postambleMatchLength + 1, _hostDocument.OffsetToPosition(error.TextRange.StartOffset).Character + 1);
                                    }
                                }
                                catch (Exception)
                                {
                                }

                                try
                                {
                                    CompilerErrorSpanIndicator errorIndicator = new CompilerErrorSpanIndicator();
                                    errorIndicator.UnderlineColor = System.Drawing.Color.Red;
                                    // Every error in range gets an underline attempt, including
                                    // ones just marked for removal; the language's own error
                                    // display is switched off so only these indicators show, and
                                    // the message rides on the indicator's Tag.
                                    parsedDocument.Language.ErrorDisplayEnabled = false;

                                    errorIndicator.Tag = error.Message.ToString();

                                    if (parsedDocument.PositionToOffset(_hostDocument.OffsetToPosition(error.TextRange.StartOffset)) < parsedDocument.Length)
                                    {
                                        // The underline position maps the error's companion line
                                        // and column onto the editor document. It is drawn only
                                        // when that lands inside the editor text and lies on a
                                        // line after the first or at column 0, so errors past
                                        // column 0 of the first line get no underline.
                                        if ((parsedDocument.OffsetToPosition(parsedDocument.PositionToOffset(_hostDocument.OffsetToPosition(error.TextRange.StartOffset))).Line - postambleMatchLength != 0) ||
                                            (parsedDocument.OffsetToPosition(parsedDocument.PositionToOffset(_hostDocument.OffsetToPosition(error.TextRange.StartOffset))).Character == 0))
                                        {
                                            // The length is capped by the text remaining after the
                                            // start offset. Example: an error spanning 120 to 130
                                            // in a 125-character editor text is drawn 5 characters
                                            // long; one starting at 130 gives a negative length
                                            // and is skipped.
                                            int offset = Math.Min(error.TextRange.EndOffset - error.TextRange.StartOffset, -error.TextRange.StartOffset + parsedDocument.Length);

                                            if (offset > 0)
                                            {
                                                parsedDocument.SpanIndicatorLayers["compilererrors"].Add(errorIndicator, parsedDocument.PositionToOffset(new DocumentPosition(_hostDocument.OffsetToPosition(error.TextRange.StartOffset).Line - postambleMatchLength, _hostDocument.OffsetToPosition(error.TextRange.StartOffset).Character)), offset);
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }

                        // Removal is deferred until after the loop, so SyntaxErrors is not changed
                        // while it is being enumerated.
                        foreach (object o in toDelete)
                        {
                            c.SyntaxErrors.Remove(o);
                        }

                        //Import Declarations Warning that there is no Intellisense Help on the Assembly in the Free Edition

                        MatchCollection aMatches = RegExForAssemblyImport.Matches(t);

                        // Two warning layers are created together on first use, one visible and
                        // one hidden, and from then on they swap roles.
                        if (!parsedDocument.SpanIndicatorLayers.Contains("proversionrequired"))
                        {
                            parsedDocument.SpanIndicatorLayers.Add(new SpanIndicatorLayer("proversionrequired", 0));
                            parsedDocument.SpanIndicatorLayers["proversionrequired"].Visible = true;

                            parsedDocument.SpanIndicatorLayers.Add(new SpanIndicatorLayer("proversionrequired2", 0));
                            parsedDocument.SpanIndicatorLayers["proversionrequired2"].Visible = false;
                        }

                        string useLayer = "";
                        string clearLayer = "";

                        // New warnings go into the hidden layer, which is then shown while the
                        // other is hidden and cleared. Example: on the first call
                        // "proversionrequired" is visible, so warnings fill "proversionrequired2",
                        // which becomes visible; on the next call the roles reverse.
                        if (parsedDocument.SpanIndicatorLayers["proversionrequired"].Visible == true)
                        {
                            useLayer = "proversionrequired2";
                            clearLayer = "proversionrequired";
                        }
                        else
                        {
                            useLayer = "proversionrequired";
                            clearLayer = "proversionrequired2";
                        }

                        foreach (Match m in aMatches)
                        {
                            try
                            {
                                // No warning is raised for names in the built-in set or when
                                // VisualStudioChecks.IsProVersion returns true; the name test is
                                // an exact match on the lower-cased group 1 of the assembly
                                // directive.
                                if (m.Groups[1].Value.ToLower() == "system.dll" ||
                             m.Groups[1].Value.ToLower() == "system" ||
                             m.Groups[1].Value.ToLower() == "system.core.dll" ||
                             m.Groups[1].Value.ToLower() == "system.core" ||
                             m.Groups[1].Value.ToLower() == "mscorlib.dll" ||
                             m.Groups[1].Value.ToLower() == "mscorlib" ||
                             m.Groups[1].Value.ToLower() == "system.windows.forms.dll" ||
                             m.Groups[1].Value.ToLower() == "system.windows.forms" ||
                             m.Groups[1].Value.ToLower() == "microsoft.visualstudio.texttemplating.dll" ||
                             m.Groups[1].Value.ToLower() == "microsoft.visualstudio.texttemplating" ||
                             m.Groups[1].Value.ToLower() == "system.data.entity.dll" ||
                             m.Groups[1].Value.ToLower() == "system.data.entity" ||
                             m.Groups[1].Value.ToLower() == "system.data.linq.dll" ||
                             m.Groups[1].Value.ToLower() == "system.data.linq" ||
                             VisualStudioChecks.IsProVersion()
                             )
                                {
                                    // don't write anything to the Error List
                                }
                                else
                                {
                                    // Put Wavy Underline Instead of requiring that the use go to the error list.
                                    try
                                    {
                                        CompilerErrorSpanIndicator warningOrErrorIndicator = new CompilerErrorSpanIndicator();
                                        warningOrErrorIndicator.UnderlineColor = Color.Green;
                                        parsedDocument.Language.ErrorDisplayEnabled = false;

                                        warningOrErrorIndicator.Tag = "IntelliSense is not available for assembly '" + m.Groups[1].Value + "' in the FREE EDITION. Please consider buying PRO EDITION from pro-edition.example";

                                        // The green underline covers only the assembly name, using
                                        // group 1's index within t as the editor offset.
                                        parsedDocument.SpanIndicatorLayers[useLayer].Add(warningOrErrorIndicator, m.Groups[1].Index, m.Groups[1].Value.Length);
                                    }
                                    catch
                                    {
                                    }

                                    // Write Errors to the Task Bar
                                    try
                                    {
                                        qualeNo.EditorControl.WriteVisualStudioErrorList(qualeNo.EditorControl.MessageCategory.Warning, "IntelliSense is not available for assembly '" + m.Groups[1].Value + "' in the FREE EDITION. Please consider buying PRO EDITION from pro-edition.example", "T4SemanticParse", parsedDocument.Filename, 1, 1);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            catch (Exception e2)
                            {
                                // An unexpected failure while testing one directive shows a
                                // message box and the loop continues with the next match.
                                MessageBox.Show(e2.ToString());
                            }
                        }

                        parsedDocument.SpanIndicatorLayers[useLayer].Visible = true;
                        parsedDocument.SpanIndicatorLayers[clearLayer].Visible = false;
                        parsedDocument.SpanIndicatorLayers[clearLayer].Clear();

                        // Class highlights are rebuilt from scratch on each parse.
                        parsedDocument.SpanIndicatorLayers["ClassHighlighting"].Clear();
                        ColorClassStatementRecursive(parsedDocument, c as IAstNode, "", "ClassHighlighting");
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Guards CreateParserEngine; it is set only after every step there has completed, so a
        /// failure leaves it false and a later call runs those steps again.
        /// </summary>
        private static bool ParserEnginesCreated = false;

        // Creates the Semantic parse handler and specifies the singular host language that will be used for daisy chaining..
        public static void CreateParserEngine(SyntaxEditor[] editors)
        {
            // Start-up order matters: the parser service starts, the language table is built, T4
            // transitions are added to each composite entry, and only then are languages assigned
            // to the given editors.
            if (ParserEnginesCreated == false)
            {
                SemanticParserService.Start();

                CreateHostLanguages();

                foreach (string outputLanguage in HostLanguages.Keys)
                {
                    // Only composite keys get a transition, and the part after "|" picks a new T4
                    // code language instance. Example: ".html|.vb" gets VB code blocks inside the
                    // HTML host.
                    if (outputLanguage.Contains("|"))
                    {
                        if (outputLanguage.Split('|')[1] == ".cs")
                        {
                            CreateLanguageTransition(HostLanguages[outputLanguage], new T4CSharpLanguage());
                        }
                        if (outputLanguage.Split('|')[1] == ".vb")
                        {
                            CreateLanguageTransition(HostLanguages[outputLanguage], new T4VBLanguage());
                        }
                    }
                }

                foreach (SyntaxEditor s in editors)
                {
                    bool throwaway;

                    // The assembly list is null here, so only the language is chosen and attached;
                    // references are loaded later by PerformSemanticParse.
                    SetLanguagesAndImports(s.Document, null, null, null, out throwaway);
                }

                ParserEnginesCreated = true;
            }
        }

        private static void CreateLanguageTransition(SyntaxLanguage TemplateOutPutLanguage, SyntaxLanguage T4Language)
        {
            ArrayList key = new ArrayList();

            // Keys are gathered before any state is added, so the new directive states are not
            // themselves in the list that receives them as children.
            key.Add(TemplateOutPutLanguage.DefaultLexicalState.Key);

            foreach (ILexicalState a in TemplateOutPutLanguage.DefaultLexicalState.ChildLexicalStates)
            {
                key.Add(a.Key);
            }

            TemplateOutPutLanguage.IsUpdating = true;

            // Create the DirectiveDelimiter HighlightingStyle
            HighlightingStyle editorHighlightingStyleDirectiveDelimiter = new HighlightingStyle("T4DirectiveDelimiterStyle", null, Color.Black, T4Colors.T4Markers);

            ILexicalState editorDynamicLexicalStateDirectiveDelimiters = new DynamicLexicalState(DirectiveLexicalStateId, "T4DirectiveState");
            TemplateOutPutLanguage.HighlightingStyles.Add(editorHighlightingStyleDirectiveDelimiter);
            editorDynamicLexicalStateDirectiveDelimiters.DefaultTokenKey = "T4DirectiveDefaultToken";
            editorDynamicLexicalStateDirectiveDelimiters.DefaultHighlightingStyle = editorHighlightingStyleDirectiveDelimiter;
            // Content between the delimiters is handed to the T4 code language's DefaultState,
            // which is what makes C# or VB highlighting apply inside code blocks.
            editorDynamicLexicalStateDirectiveDelimiters.LexicalStateTransitionLexicalState = T4Language.LexicalStates["DefaultState"];

            TemplateOutPutLanguage.LexicalStates.Add(editorDynamicLexicalStateDirectiveDelimiters);

            // Add the DirectiveDelimiter Lexical State to the Front of the TemplateOutPutLanguage

            foreach (string t in key)
            {
                // States that already transition into another language are skipped, so the
                // directive state is inserted only into states the host lexes itself; an insert
                // failure for one state is ignored.
                if (TemplateOutPutLanguage.LexicalStates[t].LexicalStateTransitionLexicalState == null)
                {
                    try
                    {
                        TemplateOutPutLanguage.LexicalStates[t].ChildLexicalStates.Insert(0, editorDynamicLexicalStateDirectiveDelimiters);
                    }
                    catch
                    {
                    }
                }
            }

            // Create the Directive Lexer

            {
                DynamicLexicalScope editorDynamicLexicalPatternDirective = new DynamicLexicalScope();
                editorDynamicLexicalStateDirectiveDelimiters.LexicalScopes.Add(editorDynamicLexicalPatternDirective);

                // Add the start pattern
                editorDynamicLexicalPatternDirective.StartLexicalPatternGroup = new LexicalPatternGroup(LexicalPatternType.RegularExpression, "T4DirectiveStartToken", TemplateOutPutLanguage.HighlightingStyles["T4DirectiveDelimiterStyle"], @"(<#=|<#\+|<#(^[=|\+|@])?)");
                // These token ids are what the bracket highlighting handler looks for, so they
                // must stay in step with the constants at the top.
                editorDynamicLexicalPatternDirective.StartLexicalPatternGroup.TokenID = DirectiveStartTokenId;
                // The look-behind accepts any non-backslash character or the start, so an escaped
                // "\<#" stays host text.
                editorDynamicLexicalPatternDirective.StartLexicalPatternGroup.LookBehindPattern = @"[^\\]|^";

                // Add the end pattern
                editorDynamicLexicalPatternDirective.EndLexicalPatternGroup = new LexicalPatternGroup(LexicalPatternType.Explicit, "T4DirectiveEndToken", TemplateOutPutLanguage.HighlightingStyles["T4DirectiveDelimiterStyle"], "#>");
                editorDynamicLexicalPatternDirective.EndLexicalPatternGroup.TokenID = DirectiveEndTokenId;
                editorDynamicLexicalPatternDirective.EndLexicalPatternGroup.LookBehindPattern = @"[^\\]|^";

                TemplateOutPutLanguage.IsUpdating = false;

                // Create the Pragma Pragma Lexer

                TemplateOutPutLanguage.IsUpdating = true;
                {
                    DynamicSyntaxLanguage syntaxLanguagePragma = DynamicSyntaxLanguage.LoadFromXml(Program.DynamicLexersPath + "ActiproSoftware.T4Pragma.xml", 0);

                    HighlightingStyle editorHighlightingStylePragmaDirectiveDelimiter = new HighlightingStyle("T4DirectivePragmaDelimiterStyle", null, Color.Black, T4Colors.T4Markers);

                    ILexicalState editorDynamicLexicalStatePragmaDirectiveDelimiters = new DynamicLexicalState(DirectiveLexicalStateId, "T4DirectivePragmaState");

                    TemplateOutPutLanguage.HighlightingStyles.Add(editorHighlightingStylePragmaDirectiveDelimiter);
                    editorDynamicLexicalStatePragmaDirectiveDelimiters.DefaultTokenKey = "T4DirectivePragmaDefaultToken";
                    editorDynamicLexicalStatePragmaDirectiveDelimiters.DefaultHighlightingStyle = editorHighlightingStylePragmaDirectiveDelimiter;
                    editorDynamicLexicalStatePragmaDirectiveDelimiters.LexicalStateTransitionLexicalState = syntaxLanguagePragma.LexicalStates["DefaultState"];

                    TemplateOutPutLanguage.LexicalStates.Add(editorDynamicLexicalStatePragmaDirectiveDelimiters);

                    TemplateOutPutLanguage.LexicalStates["DefaultState"].ChildLexicalStates.Insert(0, editorDynamicLexicalStatePragmaDirectiveDelimiters);

                    // Add the DirectivePragma Lexical State to the Front of the DefaultState

                    {
                        DynamicLexicalScope editorDynamicLexicalPatternPragmaDirective = new DynamicLexicalScope();
                        editorDynamicLexicalStatePragmaDirectiveDelimiters.LexicalScopes.Add(editorDynamicLexicalPatternPragmaDirective);

                        // Add the start pattern
                        editorDynamicLexicalPatternPragmaDirective.StartLexicalPatternGroup = new LexicalPatternGroup(LexicalPatternType.Explicit, "T4DirectivePragmaStartToken", TemplateOutPutLanguage.HighlightingStyles["T4DirectivePragmaDelimiterStyle"], "<#@");
                        editorDynamicLexicalPatternPragmaDirective.StartLexicalPatternGroup.LookBehindPattern = @"[^\\]|^";
                        editorDynamicLexicalPatternPragmaDirective.StartLexicalPatternGroup.TokenID = DirectivePragmaStartTokenId;

                        // Add the end pattern
                        editorDynamicLexicalPatternPragmaDirective.EndLexicalPatternGroup = new LexicalPatternGroup(LexicalPatternType.Explicit, "T4DirectivePragmaEndToken", TemplateOutPutLanguage.HighlightingStyles["T4DirectivePragmaDelimiterStyle"], "#>");
                        editorDynamicLexicalPatternPragmaDirective.EndLexicalPatternGroup.LookBehindPattern = @"[^\\]|^";
                        editorDynamicLexicalPatternPragmaDirective.EndLexicalPatternGroup.TokenID = DirectivePragmaEndTokenId;

                        TemplateOutPutLanguage.IsUpdating = false;
                    }
                }
            }
        }

        /// <summary>
        /// Shuts down parsing: stops the semantic parser service, disposes every resolver in
        /// AllProjectResolvers not yet disposed, and only after all disposals prunes each
        /// resolver's cache.
        /// </summary>
        public static void Dispose()
        {
            DotNetProjectResolver temp = new DotNetProjectResolver();

            temp.CachePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\qualeNo 2010\Cache\";

            SemanticParserService.Stop();

            foreach (DotNetProjectResolver z in AllProjectResolvers)
            {
                if (z.IsDisposed == false)
                {
                    z.Dispose();
                }
            }

            foreach (DotNetProjectResolver z in AllProjectResolvers)
            {
                z.PruneCache();
            }
        }

        /// <summary>
        /// Creates a resolver with its cache under the local application data folder, adds the
        /// mscorlib reference and registers it in AllProjectResolvers. While the C# snippet
        /// collection is empty it also tries to fill the shared C# and VB snippet folder
        /// collections from the Visual Studio 10.0 install location.
        /// </summary>
        private static DotNetProjectResolver getDotNetResolver(string[] assembliesToLoad, string[] filesToParse, ISemanticParserServiceProcessor languageOfFilesToParse)
        {
            DotNetProjectResolver projectResolver = new DotNetProjectResolver();

            projectResolver.CachePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\qualeNo 2010\Cache\";

            projectResolver.AddExternalReferenceForMSCorLib();
            AllProjectResolvers.Add(projectResolver);

            // The C# collection's count guards the lookup; if the registry read fails, the
            // collections stay empty and the lookup is tried again on the next call.
            if (CSharpCodeSnipFolderCol.Count == 0)
            {
                try
                {
                    string editorSnippetPath = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\VisualStudio\10.0").GetValue("InstallDir").ToString();

                    // The snippet trees are taken two levels above InstallDir:
                    // InstallDir\..\..\VC#\Snippets for C# and InstallDir\..\..\VB\Snippets for
                    // VB.
                    editorSnippetPath = Path.Combine(editorSnippetPath, @"..\..");

                    CodeSnippetFolder snFolder = new CodeSnippetFolder("CSharpSnippets", editorSnippetPath + "\\VC#\\Snippets");
                    CSharpCodeSnipFolderCol.Add(snFolder);

                    snFolder = new CodeSnippetFolder("VBSnippets", editorSnippetPath + "\\VB\\Snippets");
                    VBCodeSnipFolderCol.Add(snFolder);
                }
                catch
                {
                }
            }

            return projectResolver;
        }

        // Code Snippet Folders

        private static CodeSnippetFolderCollection CSharpCodeSnipFolderCol = new CodeSnippetFolderCollection();
        /// <summary>
        /// Both collections are filled by getDotNetResolver and assigned to resolvers by
        /// SetLanguagesAndImports according to the host's code language.
        /// </summary>
        private static CodeSnippetFolderCollection VBCodeSnipFolderCol = new CodeSnippetFolderCollection();

        // Parser Highlighting Style
        public static HighlightingStyle GetHighlightingStyle(IToken token, HighlightingStyle x)
        {
            // The token is not consulted; the given style is returned unchanged and a null style
            // stays null.
            if (x == null)
            {
                return null;
            }

            return x;
        }

        #endregion

        #endregion
    }
}

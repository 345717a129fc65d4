using ActiproSoftware.SyntaxEditor.Addons.CSharp;
using ActiproSoftware.SyntaxEditor.Addons.Dynamic;
using ActiproSoftware.SyntaxEditor.Addons.VB;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace QualeNo
{
    /// <summary>
    /// The C# of the template's blocks (the language inside &lt;# #&gt; when the template language is C#).
    /// </summary>
    public class T4CSharpLanguage : CSharpSyntaxLanguage
    {
        // A block opens with "<#" and closes with "#>"; a backslash escapes either
        public static Regex MatchT4OpeningBracket = new Regex(@"(?<!\\)<#", RegexOptions.Compiled);
        public static Regex MatchT4ClosingBracket = new Regex(@"(?<!\\)#>", RegexOptions.Compiled);

        /// <summary>
        /// Turns a template into the C# code of its blocks with the template's lines and columns kept, so that
        /// errors map back by position: text and directives become blanks, &lt;#= x #&gt; becomes ß=( x );, the first
        /// &lt;#+ closes TransformText. The blocks of the included files go to the preamble (statements) and to one
        /// class block each (&lt;#+ #&gt;), their imports to lastParsedIncludedFileImports.
        /// </summary>
        public static string getT4CodeOnly(string directory, string t4Text, string fileName, Hashtable includedFiles, out StringBuilder preamble, out List<IncludedClassBlockInfo> classBlocks, out bool hasClassBlocks)
        {
            return T4CodeOnly.Get(T4CodeOnly.CSharp, t4Text, fileName, includedFiles, out preamble, out classBlocks, out hasClassBlocks);
        }
    }

    /// <summary>
    /// The VB of the template's blocks (the language inside &lt;# #&gt; when the template language is VB).
    /// </summary>
    public class T4VBLanguage : VBSyntaxLanguage
    {
        /// <summary>
        /// As T4CSharpLanguage.getT4CodeOnly, in VB: &lt;#= x #&gt; becomes ß=( x ):, the first &lt;#+ becomes End (of TransformText).
        /// </summary>
        public static string getT4CodeOnly(string directory, string t4Text, string fileName, Hashtable includedFiles, out StringBuilder preamble, out List<IncludedClassBlockInfo> classBlocks, out bool hasClassBlocks)
        {
            return T4CodeOnly.Get(T4CodeOnly.VB, t4Text, fileName, includedFiles, out preamble, out classBlocks, out hasClassBlocks);
        }
    }

    /// <summary>
    /// The language inside &lt;#@ #&gt;; ActiproSoftware.T4Pragma.xml names it.
    /// </summary>
    public class T4PragmaLanguage : DynamicSyntaxLanguage
    {
    }

    /// <summary>
    /// The &lt;#+ #&gt; class blocks of one included file.
    /// </summary>
    public class IncludedClassBlockInfo
    {
        public string SourceFilename;
        public string ClassBodyCSharpOnly;
        public int offsetInIncludingDocument;
    }

    internal static class T4CodeOnly
    {
        // What a language writes: an import, the open and close of an expression block (as long as "<#=" and "#>"),
        // the end of TransformText at the first class block (as long as "<#+") and after the code without one
        internal class Dialect
        {
            public string Import, ExpressionOpen, ExpressionClose, ClassBlockOpen, MethodEnd;
        }

        internal static readonly Dialect CSharp = new Dialect { Import = "using {0};", ExpressionOpen = "ß=(", ExpressionClose = ");", ClassBlockOpen = "}  ", MethodEnd = "\n}" };
        internal static readonly Dialect VB = new Dialect { Import = "Imports {0}:", ExpressionOpen = "ß=(", ExpressionClose = "):", ClassBlockOpen = "End", MethodEnd = "\nEnd Sub" };

        // One block: its kind (' ', '=', '@', '+'), where it opens, where its content starts and ends, where it closes
        private struct Block
        {
            public char Kind;
            public int Start, ContentStart, ContentEnd, End;
        }

        private static IEnumerable<Block> Blocks(string text)
        {
            int pos = 0;
            Match open;
            while ((open = T4CSharpLanguage.MatchT4OpeningBracket.Match(text, pos)).Success)
            {
                Block block = new Block { Kind = ' ', Start = open.Index, ContentStart = open.Index + 2 };
                if (block.ContentStart < text.Length && "=@+".IndexOf(text[block.ContentStart]) >= 0)
                {
                    block.Kind = text[block.ContentStart++];
                }
                Match close = T4CSharpLanguage.MatchT4ClosingBracket.Match(text, block.ContentStart);
                block.ContentEnd = close.Success ? close.Index : text.Length;
                block.End = close.Success ? close.Index + 2 : text.Length;
                yield return block;
                pos = block.End;
            }
        }

        private static void Put(StringBuilder code, int offset, string text)
        {
            for (int i = 0; i < text.Length; i++)
            {
                code[offset + i] = text[i];
            }
        }

        internal static string Get(Dialect dialect, string t4Text, string fileName, Hashtable includedFiles, out StringBuilder preamble, out List<IncludedClassBlockInfo> classBlocks, out bool hasClassBlocks)
        {
            // Blanks in place of everything but line ends, then the code of the blocks where it stands
            StringBuilder code = new StringBuilder(Regex.Replace(t4Text, @"[^\r\n]", " "));
            bool inClassBlocks = false;
            foreach (Block block in Blocks(t4Text))
            {
                if (block.Kind == '@')
                {
                    continue;
                }
                Put(code, block.ContentStart, t4Text.Substring(block.ContentStart, block.ContentEnd - block.ContentStart));
                if (block.Kind == '=')
                {
                    Put(code, block.Start, dialect.ExpressionOpen);
                    if (block.End > block.ContentEnd)
                    {
                        Put(code, block.ContentEnd, dialect.ExpressionClose);
                    }
                }
                if (block.Kind == '+' && !inClassBlocks)
                {
                    Put(code, block.Start, dialect.ClassBlockOpen);
                    inClassBlocks = true;
                }
            }
            if (!inClassBlocks)
            {
                code.Append(dialect.MethodEnd);
            }

            // The included files: statements to the preamble, class blocks to one block info each
            preamble = new StringBuilder();
            classBlocks = new List<IncludedClassBlockInfo>();
            int offset = code.Length;
            foreach (DictionaryEntry file in includedFiles)
            {
                string path = (string)file.Key;
                string text = (string)file.Value;
                StringBuilder imports = new StringBuilder();
                StringBuilder classBody = new StringBuilder();
                foreach (Block block in Blocks(text))
                {
                    string content = text.Substring(block.ContentStart, block.ContentEnd - block.ContentStart);
                    switch (block.Kind)
                    {
                        case '@':
                            Match import = CommonLanguageBehaviour.RegExForNamespaceUsing.Match(text.Substring(block.Start, block.End - block.Start));
                            if (import.Success)
                            {
                                imports.AppendFormat(dialect.Import, import.Groups[1].Value);
                            }
                            break;
                        case '=':
                            preamble.Append(dialect.ExpressionOpen).Append(content).Append(dialect.ExpressionClose).Append('\n');
                            break;
                        case '+':
                            classBody.Append(content).Append('\n');
                            break;
                        default:
                            preamble.Append(content).Append('\n');
                            break;
                    }
                }

                CommonLanguageBehaviour.lastParsedIncludedFileImports[path] = imports.ToString();
                CommonLanguageBehaviour.lastParsedIncludedFileContent[fileName + ":includes:" + path] = text;
                if (classBody.Length > 0)
                {
                    classBlocks.Add(new IncludedClassBlockInfo { SourceFilename = path, ClassBodyCSharpOnly = classBody.ToString(), offsetInIncludingDocument = offset });
                    offset += classBody.Length;
                }
            }
            hasClassBlocks = classBlocks.Count > 0;
            return code.ToString();
        }
    }
}

using System.Collections;
using System.Collections.Generic;
using System.Text;
using QualeNo;
using Xunit;

namespace dratenix.Tests.T4Editor
{
	// The template's code, as the editor parses it: at the template's lines and columns, so that errors map back.
	public class CodeOnlyTests
	{
		[Fact]
		public void CodeOfATemplateKeepsItsLinesAndColumns()
		{
			string template = "<#@ template language=\"C#\" #>\nHello <#= name #>!\n<# foreach (var x in list) { #>\nitem\n<# } #>\n<#+ int Count() { return 1; } #>\n";
			string include = "<#@ import namespace=\"System.Linq\" #>\n<# var shared = 1; #>\n<#+ string Helper() { return \"\"; } #>\n";

			string code = T4CSharpLanguage.getT4CodeOnly("/t", template, "/t/Demo.tt", new Hashtable { { "/inc/Common.ttinclude", include } },
				out StringBuilder preamble, out List<IncludedClassBlockInfo> classBlocks, out bool hasClassBlocks);

			Assert.Equal(new string(' ', 29) + "\n      ß=( name ); \n   foreach (var x in list) {   \n    \n   }   \n}   int Count() { return 1; }   \n", code);
			Assert.Equal(" var shared = 1; \n", preamble.ToString());
			IncludedClassBlockInfo block = Assert.Single(classBlocks);
			Assert.True(hasClassBlocks);
			Assert.Equal(new object[] { "/inc/Common.ttinclude", " string Helper() { return \"\"; } \n", code.Length }, new object[] { block.SourceFilename, block.ClassBodyCSharpOnly, block.offsetInIncludingDocument });
			Assert.Equal("using System.Linq;", CommonLanguageBehaviour.lastParsedIncludedFileImports["/inc/Common.ttinclude"]);
			Assert.Equal(include, CommonLanguageBehaviour.lastParsedIncludedFileContent["/t/Demo.tt:includes:/inc/Common.ttinclude"]);

			// Without class blocks TransformText ends after the code; VB writes expressions and that end its own way
			Assert.Equal("ß=( x ):\n\nEnd Sub", T4VBLanguage.getT4CodeOnly("/t", "<#= x #>\n", "/t/Demo.tt", new Hashtable(), out preamble, out classBlocks, out hasClassBlocks));
			Assert.False(hasClassBlocks);
		}
	}
}

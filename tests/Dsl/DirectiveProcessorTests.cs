using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Reflection;
using System.Text;
using dratenix.Dsl;
using Microsoft.VisualStudio.Modeling;
using Mono.TextTemplating;
using Xunit;

namespace dratenix.Tests.Dsl
{
	[Collection(DslTestModel.Collection)]
	public class DirectiveProcessorTests
	{
		// Runs a template with the processor registered under the name 003's package gives it. Debian's Mono has no csc for
		// the engine's own compile step, so the template is preprocessed by the engine and compiled with CodeDom (mcs).
		private static string Transform(string templateFile, CompilerErrorCollection errors)
		{
			TemplateGenerator generator = new TemplateGenerator();
			generator.AddDirectiveProcessor("TangiblePersistentObjectDiagramDirectiveProcessor", typeof(TangiblePersistentObjectDiagramDirectiveProcessor).FullName, typeof(TangiblePersistentObjectDiagramDirectiveProcessor).Assembly.Location);
			string language, code;
			string[] references;
			Assert.True(generator.PreprocessTemplate(templateFile, "Template", "Generated", File.ReadAllText(templateFile), out language, out references, out code), string.Join("\n", generator.Errors));
			CompilerParameters parameters = new CompilerParameters(references) { GenerateInMemory = true };
			CompilerResults compiled = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(parameters, code);
			Assert.False(compiled.Errors.HasErrors, string.Join("\n", compiled.Errors));
			Type type = compiled.CompiledAssembly.GetType("Generated.Template");
			object template = Activator.CreateInstance(type);
			type.GetMethod("Initialize").Invoke(template, null);
			string output = (string)type.GetMethod("TransformText").Invoke(template, null);
			errors.AddRange((CompilerErrorCollection)type.GetProperty("Errors", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(template));
			return output;
		}

		[Fact]
		public void TemplateReadsTheModelFileItIsGiven()
		{
			using (DslTestModel m = new DslTestModel().Build(withDiagram: false))
			{
				SerializationResult saved = new SerializationResult();
				dratenixSerializationHelper.Instance.SaveModel(saved, m.Model, m.File("Staff.dratenix"), Encoding.UTF8, false);
				string template = m.File("Classes.tt");
				File.WriteAllText(template, "<#@ template language=\"C#\" #>\n"
					+ "<#@ TangiblePersistentObjectDiagram processor=\"TangiblePersistentObjectDiagramDirectiveProcessor\" requires=\"fileName='" + m.File("Staff.dratenix") + "'\" provides=\"PersistentObjectModel=Staff\" #>\n"
					+ "<# foreach (var type in this.Staff.PersistentObjects) { #>class <#= type.Name #> {}\n<# } #>");
				CompilerErrorCollection errors = new CompilerErrorCollection();

				string output = Transform(template, errors);

				Assert.Empty(errors);
				Assert.Equal("class Department {}\nclass Employee {}\nclass Manager {}\n", output);
			}
		}
	}
}

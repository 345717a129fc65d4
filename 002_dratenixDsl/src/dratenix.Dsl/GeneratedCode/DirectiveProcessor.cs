#pragma warning disable 1591

namespace dratenix.Dsl
{
	#region TangiblePersistentObjectDiagramDirectiveProcessor

	/// <summary>
	/// Gives a text template the persistent object model of a .dratenix file, as a property of the transformation:
	/// &lt;#@ TangiblePersistentObjectDiagram processor="TangiblePersistentObjectDiagramDirectiveProcessor" requires="fileName='Model.dratenix'" #&gt;
	/// provides the property PersistentObjectModel (another name with provides="PersistentObjectModel=OtherName").
	/// </summary>
	public sealed partial class TangiblePersistentObjectDiagramDirectiveProcessor : global::Microsoft.VisualStudio.TextTemplating.RequiresProvidesDirectiveProcessor
	{
		/// <summary>
		/// The name of the directive this processor handles.
		/// </summary>
		public const string DirectiveName = "TangiblePersistentObjectDiagram";

		protected override string FriendlyName
		{
			get { return "TangiblePersistentObjectDiagramDirectiveProcessor"; }
		}

		public override bool IsDirectiveSupported(string directiveName)
		{
			return string.Compare(directiveName, DirectiveName, global::System.StringComparison.OrdinalIgnoreCase) == 0;
		}

		protected override void InitializeRequiresDictionary(string directiveName, global::System.Collections.Generic.IDictionary<string, string> requiresDictionary)
		{
			if (!requiresDictionary.ContainsKey("fileName"))
			{
				requiresDictionary["fileName"] = null;
			}
		}

		protected override void InitializeProvidesDictionary(string directiveName, global::System.Collections.Generic.IDictionary<string, string> providesDictionary)
		{
			if (!providesDictionary.ContainsKey("PersistentObjectModel"))
			{
				providesDictionary["PersistentObjectModel"] = "PersistentObjectModel";
			}
		}

		/// <summary>
		/// Keeps the plain values of name='value' arguments: engines differ in what they leave of the '=' and the quotes.
		/// </summary>
		protected override void PostProcessArguments(string directiveName, global::System.Collections.Generic.IDictionary<string, string> requiresArguments, global::System.Collections.Generic.IDictionary<string, string> providesArguments)
		{
			foreach (global::System.Collections.Generic.IDictionary<string, string> arguments in new[] { requiresArguments, providesArguments })
			{
				foreach (string key in new global::System.Collections.Generic.List<string>(arguments.Keys))
				{
					arguments[key] = arguments[key].TrimStart('=').Trim().Trim('\'', '"');
				}
			}
		}

		/// <summary>
		/// Adds the model property and its field to the transformation class.
		/// </summary>
		protected override void GenerateTransformCode(string directiveName, global::System.Text.StringBuilder codeBuffer, global::System.CodeDom.Compiler.CodeDomProvider languageProvider, global::System.Collections.Generic.IDictionary<string, string> requiresArguments, global::System.Collections.Generic.IDictionary<string, string> providesArguments)
		{
			string propertyName = providesArguments["PersistentObjectModel"];
			codeBuffer.AppendLine("private global::dratenix.Dsl.PersistentObjectModel " + propertyName + "Value;");
			codeBuffer.AppendLine("public global::dratenix.Dsl.PersistentObjectModel " + propertyName + " { get { return this." + propertyName + "Value; } }");
		}

		protected override void GeneratePreInitializationCode(string directiveName, global::System.Text.StringBuilder codeBuffer, global::System.CodeDom.Compiler.CodeDomProvider languageProvider, global::System.Collections.Generic.IDictionary<string, string> requiresArguments, global::System.Collections.Generic.IDictionary<string, string> providesArguments)
		{
		}

		/// <summary>
		/// Loads the model file (resolved against the template) when the transformation initializes.
		/// </summary>
		protected override void GeneratePostInitializationCode(string directiveName, global::System.Text.StringBuilder codeBuffer, global::System.CodeDom.Compiler.CodeDomProvider languageProvider, global::System.Collections.Generic.IDictionary<string, string> requiresArguments, global::System.Collections.Generic.IDictionary<string, string> providesArguments)
		{
			string fileName = this.Host.ResolvePath(requiresArguments["fileName"]);
			codeBuffer.AppendLine("this." + providesArguments["PersistentObjectModel"] + "Value = global::dratenix.Dsl.TangiblePersistentObjectDiagramDirectiveProcessor.LoadModel(@\"" + fileName.Replace("\"", "\"\"") + "\", this.Errors);");
		}

		public override string[] GetReferencesForProcessingRun()
		{
			global::System.Collections.Generic.List<string> references = new global::System.Collections.Generic.List<string>(base.GetReferencesForProcessingRun() ?? new string[0]);
			references.Add(typeof(global::dratenix.Dsl.PersistentObjectModel).Assembly.Location);
			references.Add(typeof(global::Microsoft.VisualStudio.Modeling.ModelElement).Assembly.Location);
			return references.ToArray();
		}

		/// <summary>
		/// Loads a model file into a new store for a template; the load messages become the template's errors and warnings.
		/// </summary>
		public static global::dratenix.Dsl.PersistentObjectModel LoadModel(string fileName, global::System.CodeDom.Compiler.CompilerErrorCollection errors)
		{
			global::Microsoft.VisualStudio.Modeling.Store store = new global::Microsoft.VisualStudio.Modeling.Store(null, typeof(global::dratenix.Dsl.dratenixDomainModel));
			global::Microsoft.VisualStudio.Modeling.SerializationResult result = new global::Microsoft.VisualStudio.Modeling.SerializationResult();
			global::dratenix.Dsl.PersistentObjectModel model = global::dratenix.Dsl.dratenixSerializationHelper.Instance.LoadModel(result, store.DefaultPartition, fileName, null, null, null);
			foreach (global::Microsoft.VisualStudio.Modeling.SerializationMessage message in result)
			{
				global::System.CodeDom.Compiler.CompilerError error = new global::System.CodeDom.Compiler.CompilerError(fileName, message.Line, message.Column, null, message.Message);
				error.IsWarning = message.Kind != global::Microsoft.VisualStudio.Modeling.SerializationMessageKind.Error;
				errors.Add(error);
			}
			return model;
		}
	}
	#endregion
}
#pragma warning restore 1591

// Stand-in for Microsoft's DSL Tools runtime (Microsoft.VisualStudio.Modeling.Shell): the validation controller in the shell and the error list items of a designer, plain.
// The shell layer sits on the MPF and the interop assemblies, which are not CLS-compliant.
#pragma warning disable CS3001, CS3002, CS3003, CS3009
using System;
using System.Linq;
using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.Shell;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	public class ErrorListItem : ErrorTask
	{
	}

	public class SimpleErrorListItem : ErrorListItem
	{
		public SimpleErrorListItem(string text, string fileName, TaskPriority priority, TaskErrorCategory errorCategory)
		{
			Text = text;
			Document = fileName;
			Priority = priority;
			ErrorCategory = errorCategory;
		}
	}

	// A message of a load or save, at its line and column of the file (the error list counts lines from 0).
	public class SerializationErrorListItem : ErrorListItem
	{
		public SerializationErrorListItem(IServiceProvider serviceProvider, SerializationMessage message)
		{
			Text = message.Message;
			Document = message.Location;
			Line = Math.Max(0, message.Line - 1);
			Column = Math.Max(0, message.Column - 1);
			ErrorCategory = message.Kind == SerializationMessageKind.Error ? TaskErrorCategory.Error : message.Kind == SerializationMessageKind.Warning ? TaskErrorCategory.Warning : TaskErrorCategory.Message;
		}
	}

	// Puts the messages of each validation run into the host's error list, in place of the previous run's.
	public class ErrorListObserver : ValidationMessageObserver, IDisposable
	{
		private readonly ErrorListProvider errorListProvider;

		public ErrorListObserver(IServiceProvider serviceProvider)
		{
			errorListProvider = new ErrorListProvider(serviceProvider);
		}

		// The item is in the file of the document whose store holds the elements the message is about.
		protected internal override void OnValidationMessageAdded(ValidationMessage message)
		{
			TaskErrorCategory category = message.Type == ViolationType.Error ? TaskErrorCategory.Error : TaskErrorCategory.Warning;
			object docData = null;
			message.ReferencedModelElements.FirstOrDefault()?.Store.PropertyBag.TryGetValue(typeof(ModelingDocData), out docData);
			errorListProvider.Tasks.Add(new SimpleErrorListItem(message.Description, (docData as ModelingDocData)?.FileName, TaskPriority.Normal, category));
		}

		protected internal override void OnValidationMessagesCleared()
		{
			errorListProvider.Tasks.Clear();
		}

		public void Dispose()
		{
			errorListProvider.Dispose();
		}
	}

	// The validation controller of a document in Visual Studio.
	public class VsValidationController : ValidationController
	{
		public VsValidationController(IServiceProvider serviceProvider, Type modelExplorerToolWindowType)
		{
		}
	}
}

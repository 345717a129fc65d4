using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Shell;

namespace dratenix.DslPackage
{
	// Summary:
	//     Provides the base structure for a model's explorer containers.
	internal abstract class dratenixExplorerBase : ModelExplorerTreeContainer
	{
		protected dratenixExplorerBase(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}

		#region Abstract functions

		// Summary:
		//     When overridden in a derived class, creates an element visitor.
		//
		// Returns:
		//     The element visitor.
		protected override IElementVisitor CreateElementVisitor()
		{
			return new ExplorerElementVisitor(this);
		}

		// Summary:
		//     When overridden in a derived class, gets the explorer menu's command
		//     identifier.
		protected override CommandID ContextMenuCommandId
		{
			get { return Constants.dratenixExplorerMenu; }
		}

		// Summary:
		//     When overridden in a derived class, gets the domain class type for the
		//     model root element.
		protected override Guid RootElementDomainClassId
		{
			get { return global::dratenix.Dsl.PersistentObjectModel.DomainClassId; }
		}

		// Summary:
		//     When overridden in a derived class, finds all the elements in a model that
		//     are of the root element type.
		//
		// Parameters:
		//   store:
		//     Store containing the element directory to be searched.
		//
		// Returns:
		//     A list of model elements.
		protected override IList FindRootElements(Store store)
		{
			return store.ElementDirectory.FindElements(RootElementDomainClassId);
		}

		#endregion

	}

	// Summary:
	//     Provides a model explorer tree container for your model.
	internal class dratenixExplorer : dratenixExplorerBase
	{
		/// <summary>
		/// Constructs a new instance of the dratenixExplorer
		/// </summary>
		/// <param name="serviceProvider"></param>
		public dratenixExplorer(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}
	}
}

using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace dratenix.DslPackage
{
	/// <summary>
	/// DocData class for Domain-Specific Language
	/// </summary>
	/// <remarks>
	/// DocData class represents the file stored on disk.  It manages reading, writing, initialization and unloading of a file and its associated resources.
	/// </remarks>
	internal class dratenixDocData : dratenixDocDataBase
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="dratenixDocData"/> class.
        /// </summary>
        public dratenixDocData(IServiceProvider serviceProvider, Guid editorFactoryId)
            : base(serviceProvider, editorFactoryId)
		{
		}
	}
}

using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop;
using tangible.Common;

namespace qualeNo
{
	/// <summary>
	/// Editor factory that creates the editor pane for template files.
	/// </summary>
	[Guid("93fa4dc3-61ec-47af-b0ca-50cad3caf049")]
    public class EditorFactory : IVsEditorFactory, IDisposable
    {
        private ServiceProvider vsServiceProvider;


        public EditorFactory()
        {
            Trace.WriteLine(string.Format(System.Globalization.CultureInfo.CurrentCulture, "Entering {0} constructor", typeof(EditorFactory).ToString()));
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                if (this.vsServiceProvider != null)
                {
                    this.vsServiceProvider.Dispose();
                    this.vsServiceProvider = null;
                }
            }
        }
        #endregion

        #region IVsEditorFactory Members
        public int SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp)
        {
            // Create new service provider and store away for processing in CreateEditor
            this.vsServiceProvider = new ServiceProvider(psp);
            return VSConstants.S_OK;
        }

        public int MapLogicalView(ref Guid rguidLogicalView, out string pbstrPhysicalView)
        {
            pbstrPhysicalView = null;		// initialize out parameter

            // we support only a single physical view
            if (VSConstants.LOGVIEWID_Primary == rguidLogicalView)
                return VSConstants.S_OK;        // primary view uses NULL as pbstrPhysicalView
            else
                return VSConstants.E_NOTIMPL;   // you must return E_NOTIMPL for any unrecognized rguidLogicalView values
        }

        public int Close()
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Create the editor instance, used for opening files.
        /// </summary>
        /// <param name="grfCreateDoc">Flags determining when to create the editor. Only open and silent flags are valid</param>
        /// <param name="pszMkDocument">path to the file to be opened</param>
        /// <param name="pszPhysicalView">name of the physical view</param>
        /// <param name="pvHier">pointer to the IVsHierarchy interface</param>
        /// <param name="itemid">Item identifier for this editor instance</param>
        /// <param name="punkDocDataExisting">This parameter is used to determine if a document buffer (DocData object) has already been created</param>
        /// <param name="ppunkDocView">Pointer to the IUnknown interface for the DocView object</param>
        /// <param name="ppunkDocData">Pointer to the IUnknown interface for the DocData object</param>
        /// <param name="pbstrEditorCaption">Caption mentioned by the editor for the doc window</param>
        /// <param name="pguidCmdUI">the Command UI Guid. Any UI element that is visible in the editor has to use this GUID.</param>
        /// <param name="pgrfCDW">Flags for CreateDocumentWindow</param>
        /// <returns>S_OK on success, otherwise an error code</returns>
        [System.Security.Permissions.EnvironmentPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, Unrestricted = true)]
        public int CreateEditorInstance(uint grfCreateDoc,
                                                   String pszMkDocument,
                                                   String pszPhysicalView,
                                                   IVsHierarchy pvHier,
                                                   uint itemid,
                                                   System.IntPtr punkDocDataExisting,
                                                   out System.IntPtr ppunkDocView,
                                                   out System.IntPtr ppunkDocData,
                                                   out String pbstrEditorCaption,
                                                   out Guid pguidCmdUI,
                                                   out int pgrfCDW)
        {

            Trace.WriteLine(string.Format(System.Globalization.CultureInfo.CurrentCulture, "Entering {0} CreateEditorInstance()", this.ToString()));

            // Initialize to null
            ppunkDocView = IntPtr.Zero;
            ppunkDocData = IntPtr.Zero;
            pguidCmdUI = GuidList.guidEditorFactory;
            pgrfCDW = 0;
            pbstrEditorCaption = null;		// null means use default

            if (punkDocDataExisting != IntPtr.Zero)
            {
                return VSConstants.VS_E_INCOMPATIBLEDOCDATA;
            }

            if ((grfCreateDoc & (VSConstants.CEF_OPENFILE | VSConstants.CEF_SILENT)) == 0)
            {
                return VSConstants.E_INVALIDARG;
            }

            // Create the Document (editor)
            EditorPane newEditor = new EditorPane();
            
            ppunkDocView = Marshal.GetIUnknownForObject(newEditor);
            ppunkDocData = Marshal.GetIUnknownForObject(newEditor);
            pbstrEditorCaption = "";

            newEditor.fileName = pszMkDocument;

			return VSConstants.S_OK;
		}

		public object GetService(Type serviceType)
		{
			return vsServiceProvider.GetService(serviceType);
		}

		#endregion
	}
}

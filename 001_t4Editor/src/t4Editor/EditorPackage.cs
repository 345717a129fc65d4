/*
 * Loads with any open solution, registers the template editor factory and a property extender for
 * project items, and scans the solution when a build begins so it can run the custom tool on
 * templates flagged TransformOnBuild. Initialize stores the DTE in the static ApplicationObject.
 * If the DTE is not available yet, Initialize subscribes to shell property events, and
 * OnShellPropertyChange calls DoInitialize once the shell leaves its zombie state. The build
 * handler walks every project through GetAllSolutionItems and reads each matched item's extender
 * property. Dispose uses the saved cookies to undo the registrations that Initialize made.
 */
using System.Runtime.InteropServices;
using System.ComponentModel.Design;
using System.Diagnostics;
using Microsoft.Win32;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using System;
using ActiproSoftware.Products;
using EnvDTE;
using System.Collections.Generic;
using VSLangProj;

namespace qualeNo
{
	// This attribute registers the custom editor with VS
	[ProvideEditorExtension(typeof(EditorFactory), ".t4", 100)]
	[ProvideEditorExtension(typeof(EditorFactory), ".tt", 100)]
	[ProvideEditorExtension(typeof(EditorFactory), ".ttinclude", 100)]

	// This attribute registers the logical view supported by our editor
	[ProvideEditorLogicalView(typeof(EditorFactory), "{7651a703-06e5-11d1-8ebd-00a0c90f26ea}")]

	// Load the package as soon as a solution exists
	[ProvideAutoLoad(UIContextGuids80.SolutionExists)]

	// Registration entries to show "About" in VS.
	[InstalledProductRegistration("#100", "#102", "1.0", IconResourceID = 400)] // Info on this package for Help/About
	[ProvideLoadKeyAttribute("Standard", "1.0", "Northwind SelviRex", "Northwind Labs", 200)]
	[PackageRegistration(UseManagedResourcesOnly = true)]
	[DefaultRegistryRoot("Software\\Microsoft\\VisualStudio\\10.0")]
	[Guid("68a4ede7-8f63-44f2-804e-65f770e709e1")]
	public partial class EditorPackage : Package, IDisposable, IVsShellPropertyEvents
	{


		/// <summary>
		/// Kept so Dispose can release the factory after it has been registered.
		/// </summary>
		EditorFactory editorFactory;
		/// <summary>
		/// Static, and set in Initialize. GetAllSolutionItems reads it, so it must be non-null
		/// before a build begins.
		/// </summary>
		public static DTE ApplicationObject;
		BuildEvents buildEvents;
		t4ExtenderProvider dynamicExtenderProvider;
		/// <summary>
		/// Cookies returned by RegisterExtenderProvider. Zero means that registration never
		/// happened, which Dispose checks before unregistering.
		/// </summary>
		int dynamicExtenderProviderCookieCS, dynamicExtenderProviderCookieVB;

		void BuildEvents_OnBuildBegin(vsBuildScope Scope, vsBuildAction Action)
		{
			try
			{
				// Only solution-scope and project-scope builds trigger the scan. Other scopes fall
				// through without output.
				if ((Scope == vsBuildScope.vsBuildScopeSolution) || (Scope == vsBuildScope.vsBuildScopeProject))
				{
					var bp = GetOutputPane(new Guid("{1BD8A850-02D1-11d1-BEE7-00A0C913D1F8}"), "Build");
					var bFirst = true;
					// Matches names such as "a.tt" or "B.T4" case-insensitively. "x.ttinclude"
					// fails because $ requires the t or 4 to be the last character.
					foreach (var projItem in GetAllSolutionItems(@".*\.t[t|4]$"))
					{
						// Reads the value that TemplateExtender.TransformOnBuild exposes through
						// the registered extender. If the property is missing or the cast fails,
						// the outer catch ends the whole scan silently.
						var bTransformOnBuild = (bool)projItem.Properties.Item("t4Editor.TransformOnBuild").Value;
						if (bTransformOnBuild)
						{
							// bFirst makes the header print once, just before the first flagged
							// template. It also decides later whether the footer is written.
							if (bFirst)
							{
								bp.OutputString("Transforming all T4 templates marked with TransformOnBuild via Northwind SelviRex\n-------------------------------------\n");
								bFirst = false;
							}
							if (!tangible.Common.VisualStudioChecks.IsProVersion())
							{
								try
								{
									// In this branch a flagged template only produces a warning
									// line, and its custom tool is not run.
									bp.OutputString("WARNING: 'TransformOnBuild' is enabled on file '" + projItem.Name + "' but this feature is not available in the FREE EDITION. Please consider buying PRO EDITION from selvirex.northwind.example\n");
								}
								catch (Exception e)
								{
									bp.OutputString(string.Format("Error: {0}\n", e.Message));
								}
							}
							else
							{
								bp.OutputString(string.Format("Transforming template \"{0}\" with {1} ... ", projItem.Name, projItem.Properties.Item("CustomTool").Value));
								// Each template gets its own try, so one failing transform is
								// logged and the loop moves on to the next item.
								try
								{
									(projItem.Object as VSLangProj.VSProjectItem).RunCustomTool();
									bp.OutputString("succeeded.\n");
								}
								catch (Exception e)
								{
									bp.OutputString(string.Format("Error: {0}\n", e.Message));
								}
							}
						}
					}
					if (!bFirst)
					{
						bp.OutputString("-------------------------------------\nText templating transformation complete.\n\n");
					}
				}
			}
			catch (Exception)
			{
			}
		}

		private IEnumerable<EnvDTE.ProjectItem> GetAllSolutionItems(string match = null)
		{
			// Drains the lazy per-project iterators into one list, so the caller enumerates the
			// DTE collections only once.
			List<EnvDTE.ProjectItem> Items = new List<EnvDTE.ProjectItem>();
			foreach (EnvDTE.Project project in ApplicationObject.Solution.Projects)
			{
				// Skips projects that have no item collection.
				if ((project != null) && (project.ProjectItems != null))
				{
					Items.AddRange(GetAllProjectItemsRecursive(project.ProjectItems, match));
				}
			}
			return Items;
		}

		/// <summary>
		/// Returns all project items recursively.
		/// </summary>
		private IEnumerable<EnvDTE.ProjectItem> GetAllProjectItemsRecursive(EnvDTE.ProjectItems projectItemCol, string match = null)
		{
			// For each item, its descendants are yielded before the item itself. The recursive
			// call passes no pattern, so it returns every descendant, and the filter is applied at
			// this level. Example: a folder "Gen" holding "a.tt" yields a.tt, while "Gen" itself
			// is dropped because it does not match.
			foreach (EnvDTE.ProjectItem projectItem in projectItemCol)
			{
				if (projectItem.ProjectItems != null)
				{
					foreach (EnvDTE.ProjectItem subItem in GetAllProjectItemsRecursive(projectItem.ProjectItems))
					{
						if (string.IsNullOrEmpty(match) || System.Text.RegularExpressions.Regex.IsMatch(subItem.Name, match, System.Text.RegularExpressions.RegexOptions.IgnoreCase))
						{
							yield return subItem;
						}
					}
				}

				if (string.IsNullOrEmpty(match) || System.Text.RegularExpressions.Regex.IsMatch(projectItem.Name, match, System.Text.RegularExpressions.RegexOptions.IgnoreCase))
				{
					yield return projectItem;
				}
			}
		}



		#region Package Members
		public EditorPackage()
		{
			Trace.WriteLine(string.Format(System.Globalization.CultureInfo.CurrentCulture, "Entering constructor for: {0}", typeof(EditorPackage).ToString()));
		}

		protected override void Initialize()
		{
			ActiproSoftware.Products.ActiproLicenseProvider.AddHintAssemblyName("T4Editor");


			Trace.WriteLine(string.Format(System.Globalization.CultureInfo.CurrentCulture, "Entering Initialize() of: {0}", typeof(EditorPackage).ToString()));

			base.Initialize();

			// Get DTE (for buildEvents and G2 Stuff.
			ApplicationObject = (DTE)GetService(typeof(DTE));
			// Null here means the shell has not finished starting. DoInitialize is then deferred
			// until the shell property event arrives.
			if (ApplicationObject == null)
			{
				var shell = (IVsShell)GetService(typeof(SVsShell));
				if (shell != null)
				{
					// The cookie is kept in ShellCookie so that OnShellPropertyChange can
					// unsubscribe.
					shell.AdviseShellPropertyChanges(this, out ShellCookie);
				}

				else
				{
					System.Windows.Forms.MessageBox.Show("Error getting shell service!");
				}
			}
			else
			{
				DoInitialize();
			}

			base.Initialize();

			// Register the editor factory
			editorFactory = new EditorFactory();
			RegisterEditorFactory(editorFactory);

			// Register the extender provider for C# and VB project items
			var objectExtenders = (ObjectExtenders)GetService(typeof(ObjectExtenders));
			if (objectExtenders != null)
			{
				dynamicExtenderProvider = new t4ExtenderProvider();
				dynamicExtenderProviderCookieCS = objectExtenders.RegisterExtenderProvider("{8D58E6AF-ED4E-48B0-8C7B-C74EF0735451}", "t4Editor", dynamicExtenderProvider, "t4Editor");
				dynamicExtenderProviderCookieVB = objectExtenders.RegisterExtenderProvider("{EA5BD05D-3C72-40A5-95A0-28A2773311CA}", "t4Editor", dynamicExtenderProvider, "t4Editor");
			}
		}



		/// <summary>
		/// Required implementation for IDisposable
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Required to remove editor factory
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				Trace.WriteLine(string.Format(System.Globalization.CultureInfo.CurrentCulture, "Entering Dispose() of: {0}", this.ToString()));

				if (disposing)
				{
					// Unregister editor factory
					if (editorFactory != null)
					{
						// Failures while releasing the factory are swallowed, so the extender
						// cleanup below still runs.
						try
						{
							QualeNo.CommonLanguageBehaviour.Dispose();
							editorFactory.Dispose();
							editorFactory = null;
						}
						catch
						{
						}
					}

					var objectExtenders = (ObjectExtenders)GetService(typeof(ObjectExtenders));
					if (objectExtenders != null)
					{
						// Skipped when the provider was never registered, for example when the
						// ObjectExtenders service was unavailable in Initialize.
						if (dynamicExtenderProviderCookieCS != 0)
						{
							objectExtenders.UnregisterExtenderProvider(dynamicExtenderProviderCookieCS);
						}

						if (dynamicExtenderProviderCookieVB != 0)
						{
							objectExtenders.UnregisterExtenderProvider(dynamicExtenderProviderCookieVB);
						}
					}

					GC.SuppressFinalize(this);
				}
			}

			finally
			{
				// Any exception from the base class dispose is discarded, so shutdown is not
				// interrupted.
				try
				{
					base.Dispose(disposing);
				}
				catch
				{
				}
			}
		}

		uint ShellCookie;
		public int OnShellPropertyChange(int progid, object vari)
		{
			// Reacts only when the zombie property turns false, meaning the shell has finished
			// starting. All other property changes are ignored.
			if (((int)__VSSPROPID.VSSPROPID_Zombie == progid) && ((bool)vari == false))
			{
				var shell = (IVsShell)GetService(typeof(SVsShell));
				if (shell != null)
				{
					// The subscription is removed before DoInitialize runs, so later property
					// changes cannot trigger a second initialization.
					shell.UnadviseShellPropertyChanges(ShellCookie);
				}

				DoInitialize();
			}
			return VSConstants.S_OK;
		}

		#endregion

	}
}

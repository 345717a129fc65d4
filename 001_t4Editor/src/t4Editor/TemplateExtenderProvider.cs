using System;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Runtime.InteropServices;
using EnvDTE;
using System.ComponentModel;

/// <summary>
/// Extender provider for Dynamic Extenders. Dynamic extenders can be extended onto any
/// item in the Visual Studio Project system. Different extenders can be attached to different
/// parts of the system. 
/// 
/// Common extension points are:
/// projItem extender - Extend file properties from Solution Explorer
/// project extender - Extend the project file to e.g. set attributes that are saved into the project
/// 
/// Extenders are very useful for writing Visual Studio extensions that need to persist custom
/// project item data.
/// 
/// To use a provider you need to:
///   Create the instance of the extender in the global package normally
///   Register the extender
///     RegisterExtenderProvider("{8D58E6AF-ED4E-48B0-8C7B-C74EF0735451}", // VS Installed Extender Catego
///                               ExtenderName,
///                               Extender,    // must be COM visible
///                               ExtenderName);
///     cookie is stored and used to unregister the extender as well
///   At the time of the item query the extender is queried:
///     CanExtend(ExtenderCATID, ExtenderName, ExtendeeObject);
///        CATID is registration for the type of extender to check whether we're being called
///        for the correct extension point
///        ExtenderName is the specific extender you're trying to access
///         ExtendeeObject is the object that being extended - typically you're checking for
///     GetExtender(extenderCATID, extenderName, extendeeObject);
///         Create an extender instance for the given object and return it
/// </summary>
[GuidAttribute("A27F83C9-5F15-4749-89AF-38C7DC1EDE86"),
ProgId("qualeNoExtenderProvider"),
ComVisible(true)]
public class t4ExtenderProvider : EnvDTE.IExtenderProvider
{
    /// <summary>
    /// Must equal the name used in RegisterExtenderProvider. It also forms the "t4Editor." prefix
    /// under which the build pass reads TransformOnBuild.
    /// </summary>
    public const string ExtenderName = "t4Editor";

    public bool CanExtend(string ExtenderCATID, string ExtenderName, Object ExtendeeObject)
    {
		if (ExtenderName == t4ExtenderProvider.ExtenderName)
		{
			// These are the same C# and VB categories the package registers. ToUpper makes the
			// GUID comparison case-insensitive.
			if ((ExtenderCATID.ToUpper() == "{8D58E6AF-ED4E-48B0-8C7B-C74EF0735451}") ||
                (ExtenderCATID.ToUpper() == "{EA5BD05D-3C72-40A5-95A0-28A2773311CA}"))
			{
				// The extendee's own category is checked as well, so only file browse objects of
				// those project types qualify.
				var prop = TypeDescriptor.GetProperties(ExtendeeObject)["ExtenderCATID"];
				if (prop != null)
				{
					var s = prop.GetValue(ExtendeeObject).ToString().ToUpper();
					if ((s == "{8D58E6AF-ED4E-48B0-8C7B-C74EF0735451}") || (s == "{EA5BD05D-3C72-40A5-95A0-28A2773311CA}"))
					{
						var prop2 = TypeDescriptor.GetProperties(ExtendeeObject)["Extension"];
						if (prop2 != null)
						{
							// Only ".tt" and ".t4" get the extender. ".ttinclude" files show no
							// TransformOnBuild property.
							var ext = prop2.GetValue(ExtendeeObject).ToString().ToLower();
                            if((ext == ".tt") || (ext == ".t4"))
							{
								return true;
							}
						}
					}
				}
			}
		}
        return false;
    }

    public Object GetExtender(string ExtenderCATID, string ExtenderName, object ExtendeeObject, IExtenderSite ExtenderSite, int Cookie)
    {

        // The check is repeated because GetExtender can be called without a prior CanExtend.
        if (CanExtend(ExtenderCATID, ExtenderName, ExtendeeObject))
        {
            try
            {
                uint itemId;
                IVsHierarchy ppHierarchy = null;
                //Get the IVsHierarchy and item id of the object being extended
                //through its IVsBrowseObject interface
                if ((ExtendeeObject as IVsBrowseObject).GetProjectItem(out ppHierarchy, out itemId) == VSConstants.S_OK)
                {
                    //Create and initialize your extender object
                    var extender = new TemplateExtender();
                    // The cookie is handed over so the extender's finalizer can notify the site
                    // when it is collected.
                    extender.Init(ppHierarchy, Cookie, ExtenderSite, itemId);
                    return extender;
                }
            }
            catch (Exception)
            {
            }
        }
        // Null tells the caller that no extender applies to this object.
        return null;
    }
}

using System;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Runtime.InteropServices;
using EnvDTE;
using Microsoft.VisualStudio.OLE.Interop;
using System.Drawing.Design;
using System.ComponentModel;

/// <summary>
/// represents a VSItem extender which lets you dynamically define properties on any
/// item that shows up in a ProjectExplorer.
/// 
/// The properties defined here show up in the Properties window when an item is selected.
/// 
/// Note that extenders are referentially transparent - each refernce (Dynamic.ExtenderName)
/// is a new instance of this extender. As such class level variables are out of scope for any
/// Get/set operations. To store any data you have to do so with the Extender object using 
/// the AddXXXXAttribute approach to store temporary data, or store persistent data into the
/// project or store in some external storage
/// 
/// To make an extender useful it typically needs to hold onto some state when it's instantiated,
/// so this extender provides an Init method that can be called from Provider.GetExtender to
/// hold onto the IVsHierarchy, ItemId and ExtenderSite.
/// </summary>
[ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(ITemplateExtender))]
public class TemplateExtender : ITemplateExtender
{
    /// <summary>
    /// A cookie of 0 means Init was never called, so the finalizer sends no delete notification.
    /// </summary>
    int Cookie = 0;
    IExtenderSite Site = null;
    IVsHierarchy Hierarchy = null;
    uint ItemId;
    /// <summary>
    /// Called by the provider right after construction. The extender keeps no other state, so every
    /// property reads through these fields.
    /// </summary>
    public void Init(IVsHierarchy hierarchy, int ExtenderCookie, IExtenderSite ExtenderSite, uint itemId)
    {
        Site = ExtenderSite;
        Cookie = ExtenderCookie;
        Hierarchy = hierarchy;
        ItemId = itemId;
    }

    [Category("Northwind T4")]
    [Description("Set to true if you want this template transformed before each build (requires PRO Edition).")]
    [DefaultValue(false)]
    [Browsable(true)]
    [ReadOnly(false)]
    public bool TransformOnBuild
    {
        get
        {
            var result = false;
            try
            {
                // The value is stored as item metadata in the project file. If it is missing,
                // unparsable or unreadable, the result is false.
                var sValue = "";
                ((IVsBuildPropertyStorage)Hierarchy).GetItemAttribute(ItemId, "TransformOnBuild", out sValue);
                bool.TryParse(sValue, out result);
            }
            catch (Exception)
            {
            }
            return result;
        }
        set
        {
            // Written as "True" or "False" via bool.ToString, which the getter's TryParse accepts.
            // Write failures are dropped silently.
            try
            {
                ((IVsBuildPropertyStorage)Hierarchy).SetItemAttribute(ItemId, "TransformOnBuild", value.ToString());
            }
            catch (Exception)
            {
            }
        }
    }


    /// <summary>
    /// Tells the extender site that this instance is gone. Exceptions are swallowed because an
    /// unhandled exception on the finalizer thread would end the process.
    /// </summary>
    ~TemplateExtender()
    {
        try
        {
            if ((Site != null) && (Cookie != 0))
            {
                Site.NotifyDelete(Cookie);
            }
        }
        catch (Exception)
        {
        }
    }
}

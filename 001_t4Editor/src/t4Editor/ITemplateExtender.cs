using System.Runtime.InteropServices;

/// <summary>
/// The COM interface of TemplateExtender: the properties it adds to a template item of a C# or VB project,
/// read through the item's Properties as "t4Editor.&lt;name&gt;".
/// </summary>
[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual)]
[Guid("E5CB06C3-179B-4F19-A456-AE24A816664F")]
public interface ITemplateExtender
{
    bool TransformOnBuild { get; set; }
}

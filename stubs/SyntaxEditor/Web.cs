// Stand-in for ActiproSoftware SyntaxEditor 4 (commercial, in no registry): plain, only what 001 calls.
namespace ActiproSoftware.SyntaxEditor.Addons.Web
{
	// The web add-on: 001 imports its namespace and calls nothing in it.
	static class WebAddon
	{
	}
}

using EnvDTE;

namespace qualeNo
{
	public partial class EditorPackage
	{
		/// <summary>
		/// Runs once the shell is ready: gets the DTE if it was not there at Initialize and subscribes
		/// to the build events, so that TransformOnBuild runs when a build begins.
		/// </summary>
		private void DoInitialize()
		{
			if (ApplicationObject == null)
			{
				ApplicationObject = (DTE)GetService(typeof(DTE));
			}

			if (ApplicationObject != null && buildEvents == null)
			{
				// Keep the BuildEvents object: the handler lives only as long as it does
				buildEvents = ApplicationObject.Events.BuildEvents;
				buildEvents.OnBuildBegin += new _dispBuildEvents_OnBuildBeginEventHandler(BuildEvents_OnBuildBegin);
			}
		}
	}
}

// Stand-in for the framework's System.Drawing.Design.ToolboxItemContainer, which Mono does not implement: it carries a toolbox item in a data object.
using System.Collections;
using System.Windows.Forms;

namespace System.Drawing.Design
{
	public class ToolboxItemContainer
	{
		internal const string Format = "CF_TOOLBOXITEMCONTAINER";

		private readonly ToolboxItem item;

		public ToolboxItemContainer(ToolboxItem item)
		{
			this.item = item ?? throw new ArgumentNullException(nameof(item));
		}

		public IDataObject ToolboxData => new DataObject(Format, this);

		public ToolboxItem GetToolboxItem(ICollection creators) => item;
	}
}

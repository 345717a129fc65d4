// Stand-in for Visual Studio's managed package framework (MPF): plain, only what the parts and the other stand-ins call.
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Shell
{
	public enum TaskPriority
	{
		High = VSTASKPRIORITY.TP_HIGH,
		Normal = VSTASKPRIORITY.TP_NORMAL
	}

	public enum TaskErrorCategory
	{
		Error = __VSERRORCATEGORY.EC_ERROR,
		Warning = __VSERRORCATEGORY.EC_WARNING,
		Message = __VSERRORCATEGORY.EC_MESSAGE
	}

	public enum TaskCategory
	{
		Other = VSTASKCATEGORY.CAT_MISC
	}

	// One item of the task list; the host's list navigates it (Navigate event) and opens its help (Help event).
	public class Task : IVsTaskItem
	{
		public string Document { get; set; }
		public int Line { get; set; }
		public int Column { get; set; }
		public string Text { get; set; }
		public TaskPriority Priority { get; set; } = TaskPriority.Normal;
		public TaskCategory Category { get; set; }
		public string HelpKeyword { get; set; }

		public event EventHandler Navigate;
		public event EventHandler Help;

		protected virtual void OnNavigate(EventArgs e)
		{
			Navigate?.Invoke(this, e);
		}

		protected virtual void OnHelp(EventArgs e)
		{
			Help?.Invoke(this, e);
		}

		#region IVsTaskItem
		int IVsTaskItem.Document(out string pbstrMkDocument) { pbstrMkDocument = Document; return VSConstants.S_OK; }
		int IVsTaskItem.Line(out int piLine) { piLine = Line; return VSConstants.S_OK; }
		int IVsTaskItem.Column(out int piCol) { piCol = Column; return VSConstants.S_OK; }
		int IVsTaskItem.get_Text(out string pbstrName) { pbstrName = Text; return VSConstants.S_OK; }
		int IVsTaskItem.put_Text(string bstrName) { Text = bstrName; return VSConstants.S_OK; }
		int IVsTaskItem.get_Priority(VSTASKPRIORITY[] ptpPriority) { ptpPriority[0] = (VSTASKPRIORITY)Priority; return VSConstants.S_OK; }
		int IVsTaskItem.put_Priority(VSTASKPRIORITY tpPriority) { Priority = (TaskPriority)tpPriority; return VSConstants.S_OK; }
		int IVsTaskItem.Category(VSTASKCATEGORY[] pCat) { pCat[0] = (VSTASKCATEGORY)Category; return VSConstants.S_OK; }
		int IVsTaskItem.HasHelp(out int pfHasHelp) { pfHasHelp = Help != null ? 1 : 0; return VSConstants.S_OK; }
		int IVsTaskItem.NavigateTo() { OnNavigate(EventArgs.Empty); return VSConstants.S_OK; }
		int IVsTaskItem.NavigateToHelp() { OnHelp(EventArgs.Empty); return VSConstants.S_OK; }
		int IVsTaskItem.CanDelete(out int pfCanDelete) { pfCanDelete = 0; return VSConstants.S_OK; }
		int IVsTaskItem.IsReadOnly(VSTASKFIELD field, out int pfReadOnly) { pfReadOnly = 1; return VSConstants.S_OK; }
		/// <summary>
		/// The stub keeps no Checked state and answers E_NOTIMPL, whereas MPF's Task reports its
		/// Checked property here.
		/// </summary>
		int IVsTaskItem.get_Checked(out int pfChecked) { pfChecked = 0; return VSConstants.E_NOTIMPL; }
		int IVsTaskItem.put_Checked(int fChecked) => VSConstants.E_NOTIMPL;
		/// <summary>
		/// MPF's Task reports its ImageIndex property here; the stub answers 0 with E_NOTIMPL.
		/// </summary>
		int IVsTaskItem.ImageListIndex(out int pIndex) { pIndex = 0; return VSConstants.E_NOTIMPL; }
		/// <summary>
		/// MPF's Task reports its SubcategoryIndex property here; the stub answers 0 with
		/// E_NOTIMPL.
		/// </summary>
		int IVsTaskItem.SubcategoryIndex(out int pIndex) { pIndex = 0; return VSConstants.E_NOTIMPL; }
		int IVsTaskItem.OnDeleteTask() => VSConstants.E_NOTIMPL;
		int IVsTaskItem.OnFilterTask(int fVisible) => VSConstants.E_NOTIMPL;
		#endregion
	}

	public class ErrorTask : Task, IVsErrorItem
	{
		public TaskErrorCategory ErrorCategory { get; set; } = TaskErrorCategory.Error;

		int IVsErrorItem.GetCategory(out uint pCategory) { pCategory = (uint)ErrorCategory; return VSConstants.S_OK; }
		/// <summary>
		/// MPF's ErrorTask gives its HierarchyItem here; the stub has no such property and gives
		/// null with E_NOTIMPL.
		/// </summary>
		int IVsErrorItem.GetHierarchy(out IVsHierarchy ppProject) { ppProject = null; return VSConstants.E_NOTIMPL; }
	}

	// The provider of a set of error list items: it registers with the host's error list (SVsErrorList) when it first
	// has tasks and asks the list to refresh whenever its tasks change; the list reads them through EnumTaskItems.
	public class ErrorListProvider : IVsTaskProvider, IDisposable
	{
		readonly System.IServiceProvider serviceProvider;
		IVsTaskList errorList;
		uint cookie;

		public ErrorListProvider(System.IServiceProvider serviceProvider)
		{
			this.serviceProvider = serviceProvider;
			Tasks = new TaskCollection(this);
		}

		public string ProviderName { get; set; }

		public Guid ProviderGuid { get; set; }

		public TaskCollection Tasks { get; }

		void Refresh()
		{
			if (errorList == null)
			{
				errorList = serviceProvider?.GetService(typeof(SVsErrorList)) as IVsTaskList;
				if (errorList == null || ErrorHandler.Failed(errorList.RegisterTaskProvider(this, out cookie)))
				{
					errorList = null;
					return;
				}
			}
			errorList.RefreshTasks(cookie);
		}

		public void Dispose()
		{
			errorList?.UnregisterTaskProvider(cookie);
			errorList = null;
		}

		int IVsTaskProvider.EnumTaskItems(out IVsEnumTaskItems ppenum)
		{
			ppenum = new TaskEnumerator(new List<Task>(Tasks.items));
			return VSConstants.S_OK;
		}

		int IVsTaskProvider.ImageList(out IntPtr phImageList) { phImageList = IntPtr.Zero; return VSConstants.E_NOTIMPL; }
		int IVsTaskProvider.OnTaskListFinalRelease(IVsTaskList pTaskList) { errorList = null; return VSConstants.S_OK; }
		int IVsTaskProvider.ReRegistrationKey(out string pbstrKey) { pbstrKey = ProviderName; return VSConstants.S_OK; }
		int IVsTaskProvider.SubcategoryList(uint cbstr, string[] rgbstr, out uint pcActual) { pcActual = 0; return VSConstants.S_OK; }

		public class TaskCollection : IEnumerable
		{
			readonly ErrorListProvider owner;
			internal readonly List<Task> items = new List<Task>();

			internal TaskCollection(ErrorListProvider owner)
			{
				this.owner = owner;
			}

			public int Count => items.Count;

			public int Add(Task task)
			{
				items.Add(task);
				owner.Refresh();
				return items.Count - 1;
			}

			public void Remove(Task task)
			{
				if (items.Remove(task))
				{
					owner.Refresh();
				}
			}

			public void Clear()
			{
				items.Clear();
				owner.Refresh();
			}

			public IEnumerator GetEnumerator() => items.GetEnumerator();
		}

		class TaskEnumerator : IVsEnumTaskItems
		{
			readonly List<Task> tasks;
			int next;

			public TaskEnumerator(List<Task> tasks)
			{
				this.tasks = tasks;
			}

			public int Next(uint celt, IVsTaskItem[] rgelt, uint[] pceltFetched)
			{
				uint fetched = 0;
				while (fetched < celt && next < tasks.Count)
				{
					rgelt[fetched++] = tasks[next++];
				}
				if (pceltFetched != null && pceltFetched.Length > 0)
				{
					pceltFetched[0] = fetched;
				}
				return fetched == celt ? VSConstants.S_OK : 1;
			}

			public int Skip(uint celt) { next += (int)celt; return VSConstants.S_OK; }
			public int Reset() { next = 0; return VSConstants.S_OK; }
			public int Clone(out IVsEnumTaskItems ppenum) { ppenum = new TaskEnumerator(tasks) { next = next }; return VSConstants.S_OK; }
		}
	}
}

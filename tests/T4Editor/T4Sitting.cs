using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using QualeNo;
using qualeNo;
using VisualStudio;

namespace dratenix.Tests.T4Editor
{
	// One sitting of the Visual Studio stand-in with the T4 editor, over a C# project in a temporary folder that holds the given files.
	sealed class T4Sitting : IDisposable
	{
		public readonly string Folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "t4editor-" + Guid.NewGuid().ToString("N"));
		public readonly Host Host = new Host();

		public T4Sitting(params string[] nameAndText)
		{
			Directory.CreateDirectory(Folder);
			var items = new StringBuilder();
			// Arguments come in name and text pairs; an odd count throws IndexOutOfRangeException
			// on the last name.
			for (int i = 0; i < nameAndText.Length; i += 2)
			{
				File.WriteAllText(Path(nameAndText[i]), nameAndText[i + 1]);
				items.AppendFormat("    <None Include=\"{0}\" />\n", nameAndText[i]);
			}
			File.WriteAllText(Path("Demo.csproj"), "<Project xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\">\n  <ItemGroup>\n" + items + "  </ItemGroup>\n</Project>\n");
			// Visual Studio is one process a sitting: the editor's error list provider belongs to the sitting's DTE,
			// and the user's application data (the code gallery's copy) to the sitting
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Folder);
			// The static field outlives a sitting, so it is cleared before Start to keep an
			// earlier sitting's provider from serving this DTE.
			typeof(EditorControl).GetField("_errorListProvider", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			Host.Start(Path("Demo.csproj"));
		}

		// Visual Studio's standard command set and its Find command.
		public static readonly Guid StandardCommands = new Guid("5efc7975-14bc-11cf-9b2b-00aa00573819");
		public const uint Find = 97;

		public string Path(string name) => System.IO.Path.Combine(Folder, name);

		public EditorPane Open(string name)
		{
			Host.Open(Path(name));
			return (EditorPane)Host.DocData;
		}

		public string[] Errors => Host.ErrorList.Select(item => { item.get_Text(out string text); return text; }).ToArray();

		// Pumps the window messages until the condition holds (at most a few seconds).
		public static bool WaitFor(Func<bool> condition)
		{
			// 100 rounds of 30 ms give about three seconds. The condition is checked once more
			// after the loop, so a change during the last round still counts.
			for (int i = 0; i < 100 && !condition(); i++)
			{
				Application.DoEvents();
				Thread.Sleep(30);
			}
			return condition();
		}

		// What the keyboard does: keys to the editor's key handler, characters to its character handler.
		public static void Key(Control control, Keys keyData)
		{
			typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new KeyEventArgs(keyData) });
		}

		public static void Type(Control control, string text)
		{
			foreach (char c in text)
			{
				typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new KeyPressEventArgs(c) });
			}
		}

		// An edit a while after the last parse (the editor parses at most once a second).
		public static void EditAfterAWhile(SyntaxEditor editor, string text)
		{
			// Parses are timed per file name. Removing this file's last time makes the typed text
			// count as a while after the last parse.
			CommonLanguageBehaviour.lastParsedTime.Remove(editor.Document.Filename);
			Type(editor, text);
		}

		// Data dropped with the mouse at the top left of the editor.
		public static void Drop(SyntaxEditor editor, IDataObject data)
		{
			System.Drawing.Point point = editor.PointToScreen(new System.Drawing.Point(0, 0));
			// DragEventArgs takes screen coordinates, so the client point (0, 0) is converted
			// first.
			typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { new DragEventArgs(data, 0, point.X, point.Y, DragDropEffects.Copy, DragDropEffects.Copy) });
		}

		// What the user does in the next modal dialog of that type (other than one that is closing), once it shows.
		public static void WhenModal<T>(Action<T> action, Form closing = null) where T : Form
		{
			var timer = new System.Windows.Forms.Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && f != closing);
				if (form != null)
				{
					// The timer is disposed before the action runs. If the action opens another
					// modal loop, a later tick cannot run it a second time.
					timer.Dispose();
					action(form);
				}
			};
			timer.Start();
		}

		// The items of the completion list that the editor shows.
		public static string[] MemberList(SyntaxEditor editor) => editor.IntelliPrompt.MemberList.Visible ? editor.Controls.OfType<ListBox>().Single().Items.Cast<object>().Select(o => o.ToString()).ToArray() : new string[0];

		// A menu action of the editor's context menu, as its menu item runs it.
		public static void MenuAction(EditorControl control, string handler)
		{
			// The handler is called like a click handler, with a null sender.
			typeof(EditorControl).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { null, EventArgs.Empty });
		}

		public void Dispose()
		{
			Host.Dispose();
			// The folder is deleted after the host is disposed, so the host has closed the project
			// and its files first.
			Directory.Delete(Folder, true);
		}
	}
}

/*
 * Lets the user pick one of the XML nodes handed in through NodesToDisplay and shows that node's
 * CodeToInsert child as editable text. Insert (or a double-click on the list) closes with OK, and
 * the caller then reads NodeToInsert. Save writes the edited text into the node's owning XML
 * document and closes with Cancel and pleaseReopen set. The list index is used as the index into
 * nodesToDisplay, so the two must stay in the same order.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;

namespace qualeNo
{
	/// <summary>
	/// The code gallery: lists the gallery entries (FileDropActionInsertText nodes of DragAndDropActions.xml) and
	/// shows the code of the selected one. Insert returns it as NodeToInsert; Save writes the edited code back to
	/// the gallery file and asks for the gallery to be opened again (pleaseReopen).
	/// </summary>
	public class AddCodeDialog : Form
	{
		private ListBox entryList;
		private TextBox codeBox;
		private Button insertButton;
		private Button saveButton;
		private Button cancelButton;
		private ArrayList nodesToDisplay = new ArrayList();

		/// <summary>
		/// Set only after a successful save, which closes the dialog with Cancel, so the caller
		/// must check this flag even when the result is not OK.
		/// </summary>
		public bool pleaseReopen;

		public AddCodeDialog()
		{
			InitializeComponent();
		}

		public ArrayList NodesToDisplay
		{
			get
			{
				return nodesToDisplay;
			}
			set
			{
				nodesToDisplay = value;
				entryList.Items.Clear();
				foreach (XmlNode node in nodesToDisplay)
				{
					// The entry's label is its Name attribute, else its ToLowerEndsWith attribute,
					// else the element name.
					XmlAttribute name = node.Attributes["Name"] ?? node.Attributes["ToLowerEndsWith"];
					entryList.Items.Add(name != null ? name.Value : node.Name);
				}
				if (entryList.Items.Count > 0)
				{
					// Selecting the first entry raises SelectedIndexChanged, which fills the code
					// box.
					entryList.SelectedIndex = 0;
				}
			}
		}

		public XmlNode NodeToInsert
		{
			get
			{
				// Null when nothing is selected, for example with an empty list.
				return entryList.SelectedIndex >= 0 ? (XmlNode)nodesToDisplay[entryList.SelectedIndex] : null;
			}
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.entryList = new System.Windows.Forms.ListBox();
			this.codeBox = new System.Windows.Forms.TextBox();
			this.insertButton = new System.Windows.Forms.Button();
			this.saveButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// entryList
			// 
			this.entryList.Location = new System.Drawing.Point(8, 8);
			this.entryList.Size = new System.Drawing.Size(180, 290);
			this.entryList.SelectedIndexChanged += new System.EventHandler(this.entryList_SelectedIndexChanged);
			this.entryList.DoubleClick += new System.EventHandler(this.insertButton_Click);
			// 
			// codeBox
			// 
			this.codeBox.Location = new System.Drawing.Point(196, 8);
			this.codeBox.Size = new System.Drawing.Size(380, 290);
			this.codeBox.Multiline = true;
			this.codeBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.codeBox.WordWrap = false;
			this.codeBox.AcceptsReturn = true;
			this.codeBox.AcceptsTab = true;
			this.codeBox.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9F);
			// 
			// insertButton
			// 
			this.insertButton.Location = new System.Drawing.Point(340, 306);
			this.insertButton.Size = new System.Drawing.Size(75, 23);
			this.insertButton.Text = "Insert";
			this.insertButton.Click += new System.EventHandler(this.insertButton_Click);
			// 
			// saveButton
			// 
			this.saveButton.Location = new System.Drawing.Point(421, 306);
			this.saveButton.Size = new System.Drawing.Size(75, 23);
			this.saveButton.Text = "Save";
			this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(502, 306);
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.Text = "Cancel";
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			// 
			// AddCodeDialog
			// 
			this.AcceptButton = this.insertButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(584, 337);
			this.Controls.Add(this.entryList);
			this.Controls.Add(this.codeBox);
			this.Controls.Add(this.insertButton);
			this.Controls.Add(this.saveButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Insert Code from Gallery";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void entryList_SelectedIndexChanged(object sender, EventArgs e)
		{
			XmlNode code = NodeToInsert != null ? NodeToInsert.SelectSingleNode("CodeToInsert") : null;
			// CRLF is turned into LF first and every LF then into CRLF, so "a\nb" and "a\r\nb"
			// both show as two lines in the multiline box.
			codeBox.Text = code != null ? code.InnerText.Replace("\r\n", "\n").Replace("\n", "\r\n") : "";
		}

		private void insertButton_Click(object sender, EventArgs e)
		{
			// Without a selection, Insert and double-click do nothing and the dialog stays open.
			if (NodeToInsert != null)
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		/// <summary>
		/// Writes the edited code of the selected entry back to the gallery file it was read from.
		/// </summary>
		private void saveButton_Click(object sender, EventArgs e)
		{
			XmlNode code = NodeToInsert != null ? NodeToInsert.SelectSingleNode("CodeToInsert") : null;
			if (code == null)
			{
				return;
			}
			try
			{
				// The text is stored back with LF line ends only, the reverse of the display
				// conversion.
				code.InnerText = codeBox.Text.Replace("\r\n", "\n");
				code.OwnerDocument.Save(new Uri(code.OwnerDocument.BaseURI).LocalPath);
				pleaseReopen = true;
				this.DialogResult = DialogResult.Cancel;
				this.Close();
			}
			catch (Exception ex)
			{
				// If the save fails, the message is shown and the dialog stays open with
				// pleaseReopen unchanged.
				MessageBox.Show("Error saving the gallery: " + ex.Message);
			}
		}
	}
}

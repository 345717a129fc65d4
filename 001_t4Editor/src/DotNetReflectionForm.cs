/*
 * A Windows Forms user control that puts an Actipro SyntaxEditor under a type and member drop-down
 * bar docked at its top, and ties it to an editor pane. The constructor stores the pane, builds
 * the child controls and registers the editor with the CommonLanguageBehaviour parser engine. The
 * nested drop-down subclass strips a marker entry from its member list whenever the type selection
 * changes. It also has helpers that map a selected class declaration to the included file whose
 * code it came from, and open that file through the Visual Studio automation object.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Dom;

namespace QualeNo
{
	public class DotNetReflectionForm : UserControl
	{
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.ContextMenu addReferenceContextMenu;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.ComponentModel.IContainer components;
		private qualeNo.EditorPane _pane;

        /// <summary>
        /// Gives callers the pane passed to the constructor.
        /// </summary>
        public qualeNo.EditorPane getPane() { return _pane; }

        public DotNetReflectionForm(qualeNo.EditorPane pane)
        {
			
            _pane = pane;            
            InitializeComponent();
            // Must run after InitializeComponent, because editor1 is only created there.
            CommonLanguageBehaviour.CreateParserEngine(new ActiproSoftware.SyntaxEditor.SyntaxEditor[] { this.editor1 });
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}
                
        /// <summary>
        /// Drop-down bar bound to editor1 in InitializeComponent; it fills the top 26 pixels, above
        /// the editor.
        /// </summary>
        protected TypeMemberDropDownList2 typeMemberDropDownList1;
        public ActiproSoftware.SyntaxEditor.SyntaxEditor editor1;

        #region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DotNetReflectionForm));
			ActiproSoftware.SyntaxEditor.Document document1 = new ActiproSoftware.SyntaxEditor.Document();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.addReferenceContextMenu = new System.Windows.Forms.ContextMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.typeMemberDropDownList1 = new DotNetReflectionForm.TypeMemberDropDownList2();
			this.editor1 = new ActiproSoftware.SyntaxEditor.SyntaxEditor();
			this.SuspendLayout();
			// 
			// addReferenceContextMenu
			// 
			this.addReferenceContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																									 this.menuItem1,
																									 this.menuItem2,
																									 this.menuItem3,
																									 this.menuItem4,
																									 this.menuItem5,
																									 this.menuItem6});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.Text = "";
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.Text = "";
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 2;
			this.menuItem3.Text = "";
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 3;
			this.menuItem4.Text = "";
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 4;
			this.menuItem5.Text = "";
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 5;
			this.menuItem6.Text = "";

            this.Controls.Add(editor1);
            this.Controls.Add(this.typeMemberDropDownList1);
			this.typeMemberDropDownList1.Dock = System.Windows.Forms.DockStyle.Top;
			this.typeMemberDropDownList1.Location = new System.Drawing.Point(0, 0);
			this.typeMemberDropDownList1.Name = "typeMemberDropDownList1";
			this.typeMemberDropDownList1.Size = new System.Drawing.Size(1094, 26);
			this.typeMemberDropDownList1.SyntaxEditor = this.editor1;
			this.typeMemberDropDownList1.TabIndex = 13;
			this.typeMemberDropDownList1.TabStop = false;
			this.typeMemberDropDownList1.Text = "label1";
// 
			// editor1
			// 
			this.editor1.AllowDrop = true;
			this.editor1.Dock = System.Windows.Forms.DockStyle.Fill;
			document1.LineModificationMarkingEnabled = true;
			this.editor1.Document = document1;
			this.editor1.Location = new System.Drawing.Point(0, 26);
			this.editor1.Name = "editor1";
			this.editor1.Size = new System.Drawing.Size(1094, 664);
			this.editor1.SplitType = ActiproSoftware.SyntaxEditor.SyntaxEditorSplitType.None;
			this.editor1.TabIndex = 4;
			// 
			// DotNetReflectionForm
			// 
			this.ClientSize = new System.Drawing.Size(1102, 716);
			this.Name = "DotNetReflectionForm";
			this.ResumeLayout(false);

		}

        #endregion
		
        /// <summary>
        /// Extends the library drop-down bar. Its first child control is treated as the type combo
        /// box and its second as the member combo box.
        /// </summary>
        public class TypeMemberDropDownList2 : TypeMemberDropDownList
        {

            private ComboBox TypeDropDown;

            private ComboBox MemberDropDown;

            public TypeMemberDropDownList2()
            {
                
            }

            /// <summary>
            /// Keeps the handler from subscribing itself to SelectedTypeChanged more than once.
            /// </summary>
            private bool SetEvent = false;

            /// <summary>
            /// Runs the selection handler directly, so the first call also wires it to later
            /// SelectedTypeChanged events.
            /// </summary>
            public void OnSelectedTypeChanged2()
            {
                TypeMemberDropDownList2_SelectedTypeChanged(this, null);
            }
            private void TypeMemberDropDownList2_SelectedTypeChanged(object sender, System.EventArgs e)
            {
                // Before the base control has built its combo boxes there is nothing to inspect.
                if (this.Controls.Count == 0) {
                    return;
                }

                TypeDropDown = (ComboBox)this.Controls[0];
                MemberDropDown = (ComboBox)this.Controls[1];

                if (!SetEvent)
                {
                    this.SelectedTypeChanged += new System.EventHandler(this.TypeMemberDropDownList2_SelectedTypeChanged);
                    SetEvent = true;
                }

                //test for marker
                object marker = null;
                // If several items have the text "ß", the last one found is the one removed.
                foreach (object ob in MemberDropDown.Items)
                {
                    if (ob.ToString() == "ß")
                    {
                        marker = ob;
                    }
                }

                try
                {
                    //remove marker
                    if (marker != null)
                    {
                        // Goes through Control.Invoke so that the Items collection is changed on
                        // the thread that owns the combo box.
                        MemberDropDown.Invoke(new GenericMethodInvoke(doRemove), MemberDropDown, marker);
                    }
                }
                catch (Exception ex)
                {
                    ex.ToString();
                }

                //check if string comes from internal or external assignment
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
                string stackTraceString = st.ToString();
                if (stackTraceString.Contains("SemanticParseDataChanged"))//comes from SemanticParseDataChanged? -> dont do anything?
                {
                    return;
                }
            }

            private delegate void GenericMethodInvoke(object a, object b);
            /// <summary>
            /// Reads the private instance field "a" of the selected item as the ClassDeclaration.
            /// It compares the class start offset with the length of the text kept in the editor
            /// document's Tag. A start at or past that length means the class comes from included
            /// code, not from the edited text itself.
            /// </summary>
            private static void doNavigateToClass(object dropdown, object form)//opens the file that defines the selected class
            {
                object cDecl = (dropdown as ComboBox).SelectedItem;
                if (cDecl != null)
                {
                    try
                    {
                        ClassDeclaration clsDecl = cDecl.GetType().GetField("a", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(cDecl) as ClassDeclaration;
                        //where doed class decl originate from
                        string doc = (((form as TypeMemberDropDownList2).Parent as qualeNo.EditorControl).editor1.Document.Tag as Document).GetText(LineTerminator.Newline);
                        
                        
                        //in which document?
                        if (clsDecl.StartOffset >= doc.Length)
                        {
                            OpenFileThatDefinesClass(clsDecl, (((form as TypeMemberDropDownList2).Parent as qualeNo.EditorControl).editor1.Document));
                        }
                    }
                    catch
                    {
                    }

                }                
            }

            private delegate void GenericMethodInvoke2(object a, object b);
            /// <summary>
            /// Both arguments are taken as objects to fit the delegate used with Invoke; layout is
            /// suspended around the removal.
            /// </summary>
            private static void doRemove(object m, object ItemToRemove)
            {
                (m as ComboBox).SuspendLayout();
                (m as ComboBox).Items.Remove(ItemToRemove);
                (m as ComboBox).ResumeLayout();                
            }            
    
            //a prototype for opening files upon context menu selection in text editor -> dllfiles or filename.tt.cs
            private static void OpenFileThatDefinesClass(ClassDeclaration clsDecl, Document d)
            {
                try
                {
                    // Gets the included class blocks recorded for this document, each with its
                    // offset in the including document and its C# body.
                    List<IncludedClassBlockInfo> clsBlocks = CommonLanguageBehaviour.IncludeFileSegmentLookup[d] as List<IncludedClassBlockInfo>;
                    IncludedClassBlockInfo wanted = null;
                    foreach (IncludedClassBlockInfo blk in clsBlocks)
                    {
                        // A block covers the half-open range from its offset to offset plus body
                        // length. For example, offset 500 and length 200 cover 500 to 699, so an
                        // EndOffset of 650 matches. When ranges overlap, the last matching block
                        // wins.
                        if (clsDecl.EndOffset >= blk.offsetInIncludingDocument && clsDecl.EndOffset < (blk.offsetInIncludingDocument + blk.ClassBodyCSharpOnly.Length))
                        {
                            wanted = blk;
                        }
                    }
                    if (wanted != null)
                    {
                        try
                        {
                            EnvDTE.DTE dte = qualeNo.EditorPackage.ApplicationObject;
                            // Opens the block's source file through the DTE ItemOperations service
                            // with the given view kind; any exception drops the attempt without a
                            // message.
                            dte.ItemOperations.OpenFile(wanted.SourceFilename, "{7651a703-06e5-11d1-8ebd-00a0c90f26ea}");
                        }
                        catch { }
                    }
                }
                catch { }
            }
        }
	}
}

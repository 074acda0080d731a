/*
 * Base form for the log entity lists: a read-only grid in panelGrid sits under either the filter
 * panel or the prompt panel. Each subclass sets DataGridWorkSet.DataView and then calls
 * ShowFormNode, which binds the grid, shows the node and describes the current row through the
 * virtual RowHasBeenChanged. _previousRow remembers the last row described, so only row changes
 * reach subclasses; it is reset on every rebind. Column widths are restored in
 * OnGridStylesInitialized and saved in HideFormNode, keyed by the concrete form type and
 * TableName.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using GenuineLogViewer.UserInterface;
using GenuineLogViewer.UserInterface.Grid;
using GenuineLogViewer.UserInterface.TreeNodes;
using GenuineLogViewer.UserInterface.PropertyGridStuff;

namespace GenuineLogViewer.UserInterface.EntityForms
{
	/// <summary>
	/// Summary description for FormNodeWithFilteredGrid.
	/// </summary>
	public class FormNodeWithFilteredGrid : FormBaseNode
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		protected System.Windows.Forms.Panel panelFilter;
		protected System.Windows.Forms.Button buttonApplyFilter;

		/// <summary>
		/// Subclasses replace its DataView before calling ShowFormNode, and both the grid binding
		/// and the row lookups read it.
		/// </summary>
		public DataGridWorkSet DataGridWorkSet = new DataGridWorkSet();
		private System.Windows.Forms.Panel panelGrid;
		protected GenuineLogViewer.UserInterface.Grid.FixedDataGrid dataGrid;
		
		public FormNodeWithFilteredGrid()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormNodeWithFilteredGrid));
			this.panelFilter = new System.Windows.Forms.Panel();
			this.buttonApplyFilter = new System.Windows.Forms.Button();
			this.panelGrid = new System.Windows.Forms.Panel();
			this.dataGrid = new GenuineLogViewer.UserInterface.Grid.FixedDataGrid();
			this.panelFilter.SuspendLayout();
			this.panelGrid.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// labelTitle
			// 
			this.labelTitle.Name = "labelTitle";
			// 
			// panelPrompt
			// 
			this.panelPrompt.Name = "panelPrompt";
			// 
			// autoSizeStringControl
			// 
			this.autoSizeStringControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("autoSizeStringControl.BackgroundImage")));
			this.autoSizeStringControl.Name = "autoSizeStringControl";
			// 
			// panelFilter
			// 
			this.panelFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panelFilter.BackColor = System.Drawing.SystemColors.Control;
			this.panelFilter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelFilter.Controls.Add(this.buttonApplyFilter);
			this.panelFilter.Location = new System.Drawing.Point(2, 58);
			this.panelFilter.Name = "panelFilter";
			this.panelFilter.Size = new System.Drawing.Size(732, 53);
			this.panelFilter.TabIndex = 6;
			// 
			// buttonApplyFilter
			// 
			this.buttonApplyFilter.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.buttonApplyFilter.Location = new System.Drawing.Point(648, 8);
			this.buttonApplyFilter.Name = "buttonApplyFilter";
			this.buttonApplyFilter.TabIndex = 0;
			this.buttonApplyFilter.Text = "&Apply";
			// 
			// panelGrid
			// 
			this.panelGrid.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.panelGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelGrid.Controls.Add(this.dataGrid);
			this.panelGrid.Location = new System.Drawing.Point(8, 408);
			this.panelGrid.Name = "panelGrid";
			this.panelGrid.Size = new System.Drawing.Size(720, 64);
			this.panelGrid.TabIndex = 7;
			// 
			// dataGrid
			// 
			this.dataGrid.AllowNavigation = false;
			this.dataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dataGrid.CaptionVisible = false;
			this.dataGrid.DataMember = "";
			this.dataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid.Location = new System.Drawing.Point(0, 0);
			this.dataGrid.Name = "dataGrid";
			this.dataGrid.ParentRowsVisible = false;
			this.dataGrid.ReadOnly = true;
			this.dataGrid.Size = new System.Drawing.Size(718, 62);
			this.dataGrid.TabIndex = 0;
			this.dataGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGrid_MouseUp);
			this.dataGrid.CurrentCellChanged += new System.EventHandler(this.dataGrid_CurrentCellChanged);
			// 
			// FormNodeWithFilteredGrid
			// 
			this.AcceptButton = this.buttonApplyFilter;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(736, 477);
			this.Controls.Add(this.panelGrid);
			this.Controls.Add(this.panelFilter);
			this.Name = "FormNodeWithFilteredGrid";
			this.Load += new System.EventHandler(this.FormNodeWithFilteredGrid_Load);
			this.Controls.SetChildIndex(this.panelPrompt, 0);
			this.Controls.SetChildIndex(this.panelFilter, 0);
			this.Controls.SetChildIndex(this.panelGrid, 0);
			this.panelFilter.ResumeLayout(false);
			this.panelGrid.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public DataRow SelectedDataRow
		{
			get
			{
				if (DesignMode)
					return null;
				// CurrentRowIndex is a position in the view, so the underlying DataRow is taken
				// from the view row at that position.
				return DataGridWorkSet.DataView[dataGrid.CurrentRowIndex].Row;
			}
		}
		
		public virtual string TableName
		{
			// Forms that do not override this share the "TableRecord" key for their saved widths.
			get { return "TableRecord"; }
		}
		
		public override void ShowFormNode(TreeNodeBase treeNodeBase, string treePath)
		{
			// Binding happens before the row is described, so CurrentRowIndex refers to the new
			// view.
			dataGrid.SetDataBinding(DataGridWorkSet.DataView, null);
			
			base.ShowFormNode (treeNodeBase, treePath);
			
			ShowCurrentRow();
		}

		/// <summary>
		/// Describes the grid's current row in the panes; called whenever the grid is rebound,
		/// since the grid raises no CurrentCellChanged then.
		/// </summary>
		protected void ShowCurrentRow()
		{
			// Clearing the remembered row makes the next CurrentCellChanged count as a change,
			// even for the same index as before the rebind.
			_previousRow = -1;
			// An empty view has no row to describe, so both panes are cleared instead of calling
			// RowHasBeenChanged.
			if (DataGridWorkSet.DataView.Count <= 0)
			{
				FormMain.MainWindow.PropertyGridSelectedObject = null;
				FormMain.MainWindow.DetailWindowContent = string.Empty;
			}
			else
				RowHasBeenChanged(dataGrid.CurrentRowIndex);
		}
		
		/// <summary>
		/// Widths are saved before the base hides the node, keyed by the concrete type and
		/// TableName so each form keeps its own.
		/// </summary>
		public override void HideFormNode()
		{
			// saving style
			GridHelper.SaveColumnWidthsForTable(dataGrid, GetType(), TableName);
			// hide
			base.HideFormNode ();
		}
		
		/// <summary>
		/// Subclasses call this from their Load handler, after adding their table style, so the
		/// stored widths apply to existing columns.
		/// </summary>
		public virtual void OnGridStylesInitialized()
		{
			GridHelper.LoadColumnWidthsForTable(dataGrid, GetType(), TableName);
		}
		
		/// <summary>
		/// -1 means no row has been described since the last rebind.
		/// </summary>
		private int  _previousRow = -1;
		
		private void dataGrid_CurrentCellChanged(object sender, System.EventArgs e)
		{
			// Moving between cells in the same row does not trigger a new description.
			if (dataGrid.CurrentRowIndex != _previousRow)
			{
				_previousRow = dataGrid.CurrentRowIndex;
				// -1 means the grid has no current row, so there is no row to describe.
				if (_previousRow >= 0)
					RowHasBeenChanged(_previousRow);
			}
		}

		private void FormNodeWithFilteredGrid_Load(object sender, System.EventArgs e)
		{
			// Calling the handler directly on Load describes the row that is already current when
			// the form appears.
			dataGrid_CurrentCellChanged(sender, e);	// catch current cell maximization
		}

		protected void CalculatePanelGridSize()
		{
			// Size
			Panel previousPanel = panelFilter;
			// Subclasses hide panelFilter in their designer code, so the grid then sits under
			// panelPrompt.
			if (!panelFilter.Visible)	// prompt?
				previousPanel = panelPrompt;
			
			// Example: with the filter panel at its designer Bottom of 111 (58 + 53) and a form
			// Height of 477, the grid gets a height of 477 - 111 - 4 = 362 and a top of 113.
			panelGrid.Size = new Size(previousPanel.Width, this.Height - previousPanel.Bottom - 4);
			panelGrid.Left = previousPanel.Left;
			panelGrid.Top = previousPanel.Bottom + 2;
		}
		
		/// <summary>
		/// Subclasses override this to fill the property grid and detail pane from the view row at
		/// selectedRow.
		/// </summary>
		protected virtual void RowHasBeenChanged(int selectedRow)
		{
		}

		private void dataGrid_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if ((e.Button & MouseButtons.XButton1) != 0)	// extra button?
				UIHelper.ShowInfoMessageBox("Please do not press this mouse button. Anyway, it's not supported here.");	
			
			// A right click shows a Copy menu only over a data cell; clicks on headers or empty
			// space are ignored.
			if ((e.Button & MouseButtons.Right) != 0)	// right?
			{
				DataGrid.HitTestInfo hitTest = dataGrid.HitTest(new Point(e.X, e.Y));
				if (hitTest.Type == DataGrid.HitTestType.Cell)
				{
					Crownwood.Magic.Menus.PopupMenu popupMenu = new Crownwood.Magic.Menus.PopupMenu();
					
					popupMenu.MenuCommands.Add(FormMain.MainWindow.ActionManager[CommandList.Copy].CreateMagicMenuCommand());

					// A null result, meaning no command was chosen, does nothing, and the chosen
					// command's Tag is expected to hold an Action.
					Crownwood.Magic.Menus.MenuCommand item = popupMenu.TrackPopup(Control.MousePosition);
					if (item != null)
					{
						Action action = (Action) item.Tag;
						if (action.ActionName == CommandList.Copy)
						{
							// The copied value is the clicked cell's, which may differ from the
							// grid's current cell, and it is placed on the clipboard as its string
							// form.
							Object o = dataGrid[hitTest.Row, hitTest.Column];
							Clipboard.SetDataObject(o.ToString());
						}
					}
				}
			
			}
		}
	}
}

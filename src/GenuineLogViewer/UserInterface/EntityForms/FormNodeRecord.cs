/*
 * Lists the log's general records in a filtered grid, with the filter driven by the panel fields
 * and by the main window's category menu. buttonApplyFilter_Click turns these settings into a row
 * filter over TableRecord and rebinds the grid; ShowFormNode, the category actions and the apply
 * button all go through it. Selecting a row fills the main window's property grid and detail pane
 * from the record's RecordId. It also enables the content commands only when the log storage holds
 * content for that record. As an action consumer the form handles category toggles and the save
 * and view content commands, and double-clicking a cell opens the content view.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Text;

using Belikov.GenuineChannels;
using Belikov.GenuineChannels.Logbook;

using Crownwood.Magic.Menus;

using GenuineLogViewer.UserInterface.PropertyGridStuff;
using GenuineLogViewer.UserInterface.StreamViewers;
using GenuineLogViewer.UserInterface.TreeNodes;
using GenuineLogViewer.UserInterface.Grid;
using GenuineLogViewer.UserInterface.DataFillers;

namespace GenuineLogViewer.UserInterface.EntityForms
{
	public class FormNodeRecord : GenuineLogViewer.UserInterface.EntityForms.FormNodeWithFilteredGrid, IActionConsumer
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		/// <summary>
		/// Zero, the starting value, means no message id filter. The maximum is the largest int, so
		/// the cast to int in the filter cannot overflow.
		/// </summary>
		private System.Windows.Forms.NumericUpDown numericUpDownMessageId;
		private System.Windows.Forms.TextBox textBoxHostUri;
		private System.Windows.Forms.TextBox textBoxSecuritySessionName;
		private System.Windows.Forms.NumericUpDown numericUpDownConnectionId;
		private System.Windows.Forms.TextBox textBoxThreadNameOrId;
		/// <summary>
		/// When checked, only records with a non-empty Exception field are listed.
		/// </summary>
		private System.Windows.Forms.CheckBox checkBoxOnlyExceptions;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FormNodeRecord()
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
				if(components != null)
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
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormNodeRecord));
			this.label1 = new System.Windows.Forms.Label();
			this.numericUpDownMessageId = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.textBoxHostUri = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.textBoxSecuritySessionName = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.numericUpDownConnectionId = new System.Windows.Forms.NumericUpDown();
			this.textBoxThreadNameOrId = new System.Windows.Forms.TextBox();
			this.checkBoxOnlyExceptions = new System.Windows.Forms.CheckBox();
			this.panelFilter.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMessageId)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownConnectionId)).BeginInit();
			// 
			// panelFilter
			// 
			this.panelFilter.Controls.Add(this.checkBoxOnlyExceptions);
			this.panelFilter.Controls.Add(this.textBoxThreadNameOrId);
			this.panelFilter.Controls.Add(this.numericUpDownConnectionId);
			this.panelFilter.Controls.Add(this.label5);
			this.panelFilter.Controls.Add(this.label4);
			this.panelFilter.Controls.Add(this.textBoxSecuritySessionName);
			this.panelFilter.Controls.Add(this.label3);
			this.panelFilter.Controls.Add(this.textBoxHostUri);
			this.panelFilter.Controls.Add(this.label2);
			this.panelFilter.Controls.Add(this.numericUpDownMessageId);
			this.panelFilter.Controls.Add(this.label1);
			this.panelFilter.Name = "panelFilter";
			this.panelFilter.Size = new System.Drawing.Size(732, 86);
			this.panelFilter.Controls.SetChildIndex(this.label1, 0);
			this.panelFilter.Controls.SetChildIndex(this.numericUpDownMessageId, 0);
			this.panelFilter.Controls.SetChildIndex(this.label2, 0);
			this.panelFilter.Controls.SetChildIndex(this.textBoxHostUri, 0);
			this.panelFilter.Controls.SetChildIndex(this.label3, 0);
			this.panelFilter.Controls.SetChildIndex(this.textBoxSecuritySessionName, 0);
			this.panelFilter.Controls.SetChildIndex(this.label4, 0);
			this.panelFilter.Controls.SetChildIndex(this.label5, 0);
			this.panelFilter.Controls.SetChildIndex(this.numericUpDownConnectionId, 0);
			this.panelFilter.Controls.SetChildIndex(this.textBoxThreadNameOrId, 0);
			this.panelFilter.Controls.SetChildIndex(this.checkBoxOnlyExceptions, 0);
			this.panelFilter.Controls.SetChildIndex(this.buttonApplyFilter, 0);
			// 
			// buttonApplyFilter
			// 
			this.buttonApplyFilter.Location = new System.Drawing.Point(648, 56);
			this.buttonApplyFilter.Name = "buttonApplyFilter";
			this.buttonApplyFilter.TabIndex = 10;
			this.buttonApplyFilter.Click += new System.EventHandler(this.buttonApplyFilter_Click);
			// 
			// dataGrid
			// 
			this.dataGrid.Name = "dataGrid";
			this.dataGrid.DoubleClick += new System.EventHandler(this.dataGrid_DoubleClick);
			// 
			// labelTitle
			// 
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Text = "List of log records";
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
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "Message Id:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// numericUpDownMessageId
			// 
			this.numericUpDownMessageId.Location = new System.Drawing.Point(144, 8);
			this.numericUpDownMessageId.Maximum = new System.Decimal(new int[] {
																				   2147483647,
																				   0,
																				   0,
																				   0});
			this.numericUpDownMessageId.Name = "numericUpDownMessageId";
			this.numericUpDownMessageId.Size = new System.Drawing.Size(152, 20);
			this.numericUpDownMessageId.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(304, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 20);
			this.label2.TabIndex = 2;
			this.label2.Text = "Host Uri:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxHostUri
			// 
			this.textBoxHostUri.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxHostUri.Location = new System.Drawing.Point(368, 8);
			this.textBoxHostUri.Name = "textBoxHostUri";
			this.textBoxHostUri.Size = new System.Drawing.Size(352, 20);
			this.textBoxHostUri.TabIndex = 3;
			this.textBoxHostUri.Text = "";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 32);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(136, 20);
			this.label3.TabIndex = 4;
			this.label3.Text = "Security Session Name:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxSecuritySessionName
			// 
			this.textBoxSecuritySessionName.Location = new System.Drawing.Point(144, 32);
			this.textBoxSecuritySessionName.Name = "textBoxSecuritySessionName";
			this.textBoxSecuritySessionName.Size = new System.Drawing.Size(152, 20);
			this.textBoxSecuritySessionName.TabIndex = 5;
			this.textBoxSecuritySessionName.Text = "";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(304, 32);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(64, 20);
			this.label4.TabIndex = 6;
			this.label4.Text = "Thread:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 56);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(136, 20);
			this.label5.TabIndex = 8;
			this.label5.Text = "Connection Id:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// numericUpDownConnectionId
			// 
			this.numericUpDownConnectionId.Location = new System.Drawing.Point(144, 56);
			this.numericUpDownConnectionId.Maximum = new System.Decimal(new int[] {
																					  2147483647,
																					  0,
																					  0,
																					  0});
			this.numericUpDownConnectionId.Name = "numericUpDownConnectionId";
			this.numericUpDownConnectionId.Size = new System.Drawing.Size(152, 20);
			this.numericUpDownConnectionId.TabIndex = 9;
			// 
			// textBoxThreadNameOrId
			// 
			this.textBoxThreadNameOrId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxThreadNameOrId.Location = new System.Drawing.Point(368, 32);
			this.textBoxThreadNameOrId.Name = "textBoxThreadNameOrId";
			this.textBoxThreadNameOrId.Size = new System.Drawing.Size(352, 20);
			this.textBoxThreadNameOrId.TabIndex = 7;
			this.textBoxThreadNameOrId.Text = "";
			// 
			// checkBoxOnlyExceptions
			// 
			this.checkBoxOnlyExceptions.Location = new System.Drawing.Point(304, 56);
			this.checkBoxOnlyExceptions.Name = "checkBoxOnlyExceptions";
			this.checkBoxOnlyExceptions.TabIndex = 11;
			this.checkBoxOnlyExceptions.Text = "Only exceptions";
			// 
			// FormNodeRecord
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(736, 477);
			this.MinimumSize = new System.Drawing.Size(416, 200);
			this.Name = "FormNodeRecord";
			this.Load += new System.EventHandler(this.FormNodeRecord_Load);
			this.panelFilter.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMessageId)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownConnectionId)).EndInit();

		}
		#endregion

		private void FormNodeRecord_Load(object sender, System.EventArgs e)
		{
			CalculatePanelGridSize();

			// The style is built once per Load and shows these TableRecord fields under the given
			// headers, in the order they are added.
			DataGridTableStyle tableStyle = UserInterface.Grid.GridHelper.GetTableStyle(TableName);
			GridHelper.AddColumn(tableStyle, "#", "RecordId", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Time", "GRID_DateTime", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Category", "CategoryText", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Remote host", "RemoteHostText", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Message", "MessageText", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Alerter", "Author", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Exception", "Exception", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Transport Name", "Transport Name", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Security Session Name", "Security Session Name", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Description", "Description", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Connection", "ConnectionText", true, DataGridWorkSet); 
			this.dataGrid.TableStyles.Add(tableStyle);

			DataGridWorkSet.SupportCustomColorScheme = true;

			OnGridStylesInitialized();
		}

		public override void ShowFormNode(TreeNodeBase treeNodeBase, string treePath)
		{
			// The filter is applied first, so the grid is bound to a fresh view built from the
			// current panel values and log storage before the base shows the node.
			this.buttonApplyFilter_Click(this, EventArgs.Empty);
			base.ShowFormNode (treeNodeBase, treePath);
		}

		protected override void RowHasBeenChanged(int selectedRow)
		{
			PropertyValueContainer pvc;
			string content;
			UserInterface.DataFillers.GeneralRecordFiller.GenerateDataForGeneralRecord(DataGridWorkSet.DataView[selectedRow]["RecordId"], out pvc, out content);
			
			FormMain.MainWindow.PropertyGridSelectedObject = pvc;
			FormMain.MainWindow.DetailWindowContent = content;

			// Runs after the detail panes are filled, so the content commands follow the newly
			// selected record.
			this.CheckOnMessageContent(selectedRow);
		}

		protected void CheckOnMessageContent(int selectedRow)
		{
			// The storage indexer is keyed by record id. A non-null result enables both saving and
			// viewing the content; null disables both.
			bool enabled = FormMain.CurrentLogDataStorage[Convert.ToInt32(DataGridWorkSet.DataView[selectedRow]["RecordId"])] != null;
			FormMain.MainWindow.ActionManager[CommandList.ActivateContentWriter].Enabled = enabled;
			FormMain.MainWindow.ActionManager[CommandList.ViewContent].Enabled = enabled;
		}

		#region IActionConsumer Members

		public void OnCmdAction(object sender, ActionEventArgs e)
		{
			// Category actions are toggles. The checked state is flipped and the filter rebuilt so
			// that unchecked categories drop out of the grid. No current row is needed for this.
			if (e.Action.ActionName.StartsWith("Category."))
			{
				e.Action.Checked = !e.Action.Checked;
				this.buttonApplyFilter_Click(this, EventArgs.Empty);
				return;
			}

			// Other actions work on the grid's current row. They are ignored when there is none or
			// it lies outside the view, for example index -1 or an index equal to the view's
			// Count.
			int rowIndex = this.dataGrid.CurrentRowIndex;
			if (rowIndex < 0 || rowIndex >= DataGridWorkSet.DataView.Count)
				return;

			// can be null
			object value = DataGridWorkSet.DataView[rowIndex]["RecordId"];
				
			// prepare
			switch (e.Action.ActionName)
			{
				// Each command runs only if the storage has content for this record; otherwise
				// nothing happens.
				case CommandList.ActivateContentWriter:
					if (FormMain.CurrentLogDataStorage[Convert.ToInt32(value)] != null)
						UIHelper.SaveContentToDisk(Convert.ToInt32(DataGridWorkSet.DataView[rowIndex]["RecordId"]));
					break;

				case CommandList.ViewContent:
					if (FormMain.CurrentLogDataStorage[Convert.ToInt32(value)] != null)
						ContentExplorer.DisplayContent(Convert.ToInt32(DataGridWorkSet.DataView[rowIndex]["RecordId"]));
					break;
			}
		}

		#endregion

		#region filter

		/// <summary>
		/// Builds one row filter from every filled field, joined with AND. For example, message id
		/// 5 and host text 12 give "MessageOrReplyId = 5 AND LocalHostUniqueId = 12" when
		/// SafeConvertToInt32 yields 12, while host text abc gives "(RemoteUri = 'abc' OR RemoteUrl
		/// = 'abc')".
		/// </summary>
		private void buttonApplyFilter_Click(object sender, System.EventArgs e)
		{
			int messageId = (int) this.numericUpDownMessageId.Value;
			string hostUri = this.textBoxHostUri.Text;
			string sessionName = this.textBoxSecuritySessionName.Text;
			string threadNameOrId = this.textBoxThreadNameOrId.Text;
			int connectionId = (int) numericUpDownConnectionId.Value;

			StringBuilder rowFilter = new StringBuilder();
			if (messageId > 0)
				rowFilter.AppendFormat("MessageOrReplyId = {0}", messageId);
			// Text holding a single quote is skipped altogether, so it cannot end the quoted
			// literal inside the filter expression.
			if (hostUri.Length > 0 && hostUri.IndexOf('\'') < 0)
			{
				if (rowFilter.Length > 0)
					rowFilter.Append(" AND ");
				if (GenuineUtility.SafeConvertToInt32(hostUri, -1) > 0)
					rowFilter.AppendFormat("LocalHostUniqueId = {0}", GenuineUtility.SafeConvertToInt32(hostUri, -1));
				else
					rowFilter.AppendFormat("(RemoteUri = '{0}' OR RemoteUrl = '{0}')", hostUri);
			}
			if (sessionName.Length > 0 && sessionName.IndexOf('\'') < 0)
			{
				if (rowFilter.Length > 0)
					rowFilter.Append(" AND ");
				rowFilter.AppendFormat("SecuritySessionName = '{0}'", sessionName);
			}
			// Text that SafeConvertToInt32 turns into a positive number is matched against
			// ThreadId; anything else is matched against ThreadName.
			if (threadNameOrId.Length > 0 && threadNameOrId.IndexOf('\'') < 0)
			{
				if (rowFilter.Length > 0)
					rowFilter.Append(" AND ");
				if (GenuineUtility.SafeConvertToInt32(threadNameOrId, -1) > 0)
					rowFilter.AppendFormat("ThreadId = '{0}'", GenuineUtility.SafeConvertToInt32(threadNameOrId, -1));
				else
					rowFilter.AppendFormat("ThreadName = '{0}'", threadNameOrId);
			}
			if (connectionId > 0)
			{
				if (rowFilter.Length > 0)
					rowFilter.Append(" AND ");
				rowFilter.AppendFormat("ConnectionId = '{0}'", connectionId);
			}
			if (checkBoxOnlyExceptions.Checked)
			{
				if (rowFilter.Length > 0)
					rowFilter.Append(" AND ");
				rowFilter.AppendFormat("Exception <> ''");
			}

			// Each unchecked category command excludes its category. The text after the first dot
			// is parsed as a LogCategory member name and its numeric value is compared, so menu
			// text "A.B" yields "B", and text with no dot is parsed whole. A name that is not a
			// LogCategory member makes Enum.Parse throw.
			foreach (MenuCommand mc in FormMain.MainWindow.MenuCommandCategories.MenuCommands)
				if (!mc.Checked)
				{
					if (rowFilter.Length > 0)
						rowFilter.Append(" AND ");
					string s = mc.Text.Substring(mc.Text.IndexOf('.') + 1);
					int category = (int) Enum.Parse(typeof(LogCategory), s);
					rowFilter.AppendFormat("Category <> {0}", category);
				}

			// The new view replaces DataGridWorkSet's view. The grid is rebound to it before
			// ShowCurrentRow, so the current row is shown against the filtered rows.
			DataGridWorkSet.DataView = new DataView(
				FormMain.CurrentLogDataStorage.LogInformation.TableRecord,
				rowFilter.ToString(),
				null,
				DataViewRowState.OriginalRows);
			this.dataGrid.SetDataBinding(DataGridWorkSet.DataView, null);
			ShowCurrentRow();
		}

		#endregion

		private void dataGrid_DoubleClick(object sender, System.EventArgs e)
		{
			// determine what cell was doubleclicked
			DataGrid.HitTestInfo hti = this.dataGrid.HitTest (this.dataGrid.PointToClient (Cursor.Position));
			// Only a hit on a data cell opens the content view; clicks on headers or empty space
			// are ignored. OnCmdAction still checks the current row before acting.
			if (hti.Type == DataGrid.HitTestType.Cell)
				this.OnCmdAction(this, new ActionEventArgs(FormMain.MainWindow.ActionManager[CommandList.ViewContent]));
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged (e);
			// Ties the category menu's visibility to this form, so the category toggles are
			// offered only while the record list is shown.
			FormMain.MainWindow.MenuCommandCategories.Visible = this.Visible;
		}
	}
}

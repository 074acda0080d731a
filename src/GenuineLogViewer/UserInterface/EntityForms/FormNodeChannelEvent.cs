/*
 * Shows the loaded log's channel events in a read-only grid and describes the chosen event in the
 * main window's panes. ShowFormNode puts a DataView over TableChannelEvent and then lets the base
 * form bind the grid and describe its current row. On Load the grid is sized, the time, type, host
 * and exception columns are added, and saved widths are restored. The base form calls
 * RowHasBeenChanged on each row change, and it fills the property grid from the record and the
 * detail pane with its stack trace.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using GenuineLogViewer.UserInterface;
using GenuineLogViewer.UserInterface.Grid;
using GenuineLogViewer.UserInterface.TreeNodes;
using GenuineLogViewer.UserInterface.DataFillers;
using GenuineLogViewer.UserInterface.PropertyGridStuff;

namespace GenuineLogViewer.UserInterface.EntityForms
{
	/// <summary>
	/// Summary description for FormNodeChannelEvent.
	/// </summary>
	public class FormNodeChannelEvent : FormNodeWithFilteredGrid
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FormNodeChannelEvent()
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
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormNodeChannelEvent));
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
			// 
			// panelFilter
			// 
			this.panelFilter.Name = "panelFilter";
			this.panelFilter.Visible = false;
			// 
			// buttonApplyFilter
			// 
			this.buttonApplyFilter.Name = "buttonApplyFilter";
			// 
			// dataGrid
			// 
			this.dataGrid.Name = "dataGrid";
			// 
			// labelTitle
			// 
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Text = "List of raised channel events";
			// 
			// autoSizeStringControl
			// 
			this.autoSizeStringControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("autoSizeStringControl.BackgroundImage")));
			this.autoSizeStringControl.Name = "autoSizeStringControl";
			// 
			// FormNodeChannelEvent
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(736, 477);
			this.Name = "FormNodeChannelEvent";
			this.Load += new System.EventHandler(this.FormNodeChannelEvent_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();

		}
		#endregion
		
		public override string TableName
		{
			// GridHelper uses this name for the table style and, together with the form type, as
			// the key for saved column widths.
			get { return "TableChannelEvent"; }
		}
		
		private void FormNodeChannelEvent_Load(object sender, System.EventArgs e)
		{
			// The filter panel is hidden, so the grid is laid out under the prompt panel.
			CalculatePanelGridSize();
			
			DataGridTableStyle tableStyle = GridHelper.GetTableStyle(TableName);
			GridHelper.AddColumn(tableStyle, "#", "RecordId", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Time", "DateTime", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Type", "EventTypeText", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Host Information", "HostInformationText", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Exception", "ExceptionText", true, DataGridWorkSet);
			
			dataGrid.TableStyles.Add(tableStyle);
			
			// This call must follow TableStyles.Add so the restored widths land on the columns
			// just created.
			base.OnGridStylesInitialized();
		}
		
		protected override void RowHasBeenChanged(int selectedRow)
		{
			PropertyValueContainer generalRecordPropertyValueContainer;
			string stackTrace;
			// The row is looked up by RecordId, and the second output is shown as plain text in
			// the detail pane.
			GeneralRecordFiller.GenerateDataForGeneralRecord(DataGridWorkSet.DataView[selectedRow]["RecordId"], out generalRecordPropertyValueContainer, out stackTrace);
			
			FormMain.MainWindow.PropertyGridSelectedObject = generalRecordPropertyValueContainer;
			FormMain.MainWindow.DetailWindowContent = stackTrace;
		}
		
		public override void ShowFormNode(TreeNodeBase treeNodeBase, string treePath)
		{
			// Only loaded rows are shown: unchanged ones, deleted ones and the original versions
			// of modified ones. Added rows are excluded, and the view must be in place before the
			// base binds the grid.
			DataGridWorkSet.DataView = new DataView(FormMain.CurrentLogDataStorage.LogInformation.TableChannelEvent, null, null, DataViewRowState.Unchanged | DataViewRowState.Deleted | DataViewRowState.ModifiedOriginal);
			base.ShowFormNode (treeNodeBase, treePath);
		}
	}
}

/*
 * Shows the invocations in the log's TableInvocation that are marked IsPerformed, in a filtered
 * grid whose filter panel is hidden. Load builds the column layout once and adds it to the grid.
 * ShowFormNode swaps in a fresh view over the current log storage each time the node is shown.
 * Each row selection looks the invocation up by its request sequence number and fills the main
 * window's property grid and detail pane.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using Belikov.GenuineChannels.Logbook;

using GenuineLogViewer.UserInterface.PropertyGridStuff;
using GenuineLogViewer.UserInterface.StreamViewers;
using GenuineLogViewer.UserInterface;
using GenuineLogViewer.UserInterface.TreeNodes;
using GenuineLogViewer.UserInterface.Grid;
using GenuineLogViewer.UserInterface.DataFillers;

namespace GenuineLogViewer.UserInterface.EntityForms
{
	public class FormNodePerformedInvocations : GenuineLogViewer.UserInterface.EntityForms.FormNodeWithFilteredGrid
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FormNodePerformedInvocations()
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormNodePerformedInvocations));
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
			this.labelTitle.Text = "List of performed invocations";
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
			// FormNodePerformedInvocations
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(736, 477);
			this.Name = "FormNodePerformedInvocations";
			this.Load += new System.EventHandler(this.FormNodePerformedInvocations_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();

		}
		#endregion

		/// <summary>
		/// Passed to GridHelper.GetTableStyle in Load to build the table style this grid uses.
		/// </summary>
		public override string TableName
		{
			get
			{
				return "TableInvocation";
			}
		}

		private void FormNodePerformedInvocations_Load(object sender, System.EventArgs e)
		{
			CalculatePanelGridSize();

			// Every column maps a header to a TableInvocation field. The finished style is added
			// to the grid's TableStyles before OnGridStylesInitialized is called.
			DataGridTableStyle tableStyle = UserInterface.Grid.GridHelper.GetTableStyle(TableName);
			GridHelper.AddColumn(tableStyle, "Request Seq No", "RequestMessageSeqNo", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Number of Responses", "NumberOfResponses", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Request", "RequestMessageText", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Response", "ResponseMessageText", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Method Name", "MethodName", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Invocation Target", "InvocationTarget", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Request Size", "RequestSize", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Response Size", "ResponseSize", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Total Size", "TotalSize", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Execution Time Span", "TotalSpan", true, DataGridWorkSet);
			this.dataGrid.TableStyles.Add(tableStyle);

			OnGridStylesInitialized();
		}

		protected override void RowHasBeenChanged(int selectedRow)
		{
			PropertyValueContainer pvc;
			string content;

			// selectedRow indexes the current DataView, not the underlying table, so the sequence
			// number comes from the filtered rows the user actually sees.
			UserInterface.DataFillers.GeneralRecordFiller.GenerateDataForInvocation(DataGridWorkSet.DataView[selectedRow]["RequestMessageSeqNo"], out pvc, out content);

			FormMain.MainWindow.PropertyGridSelectedObject = pvc;
			FormMain.MainWindow.DetailWindowContent = content;
		}

		public override void ShowFormNode(TreeNodeBase treeNodeBase, string treePath)
		{
			// The view keeps only rows whose IsPerformed is true and, through OriginalRows, their
			// original versions. It is rebuilt from CurrentLogDataStorage on every show, so a log
			// loaded since the last show is picked up.
			DataGridWorkSet.DataView = new DataView(
				FormMain.CurrentLogDataStorage.LogInformation.TableInvocation,
				"IsPerformed = true",
				null,
				DataViewRowState.OriginalRows);
			base.ShowFormNode(treeNodeBase, treePath);
		}

	}
}

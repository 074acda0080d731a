/*
 * Lists the security sessions of the current log in a read-only grid and sends details of the
 * chosen session to the main window. ShowFormNode points the shared DataGridWorkSet at a new view
 * of TableSecuritySession before the base form shows the node. Loading the form builds a
 * four-column table style keyed on TableName. Changing the selection passes the row's
 * SecuritySessionId to GeneralRecordFiller and shows the results in the property grid and detail
 * pane.
 */
namespace GenuineLogViewer.UserInterface.EntityForms
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using GenuineLogViewer.LogDataStorage;
	using GenuineLogViewer.UserInterface.Grid;
	using GenuineLogViewer.UserInterface.DataFillers;
	using GenuineLogViewer.UserInterface.PropertyGridStuff;
	using GenuineLogViewer.UserInterface.TreeNodes;
	
	public class FormNodeSecuritySession : FormNodeWithFilteredGrid
	{
		private System.ComponentModel.IContainer components = null;
	
		public FormNodeSecuritySession()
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormNodeSecuritySession));
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
			// 
			// panelFilter
			// 
			((System.Windows.Forms.Control)(this.panelFilter)).Name = "panelFilter";
			((System.Windows.Forms.Control)(this.panelFilter)).Visible = false;
			// 
			// buttonApplyFilter
			// 
			((System.Windows.Forms.Control)(this.buttonApplyFilter)).Name = "buttonApplyFilter";
			// 
			// dataGrid
			// 
			((System.Windows.Forms.Control)(this.dataGrid)).Name = "dataGrid";
			// 
			// labelTitle
			// 
			((System.Windows.Forms.Control)(this.labelTitle)).Name = "labelTitle";
			((System.Windows.Forms.Control)(this.labelTitle)).Text = "List of Security Sessions";
			// 
			// panelPrompt
			// 
			((System.Windows.Forms.Control)(this.panelPrompt)).Name = "panelPrompt";
			// 
			// autoSizeStringControl
			// 
			((System.Windows.Forms.Control)(this.autoSizeStringControl)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("autoSizeStringControl.BackgroundImage")));
			((System.Windows.Forms.Control)(this.autoSizeStringControl)).Name = "autoSizeStringControl";
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(736, 477);
			this.Name = "FormNodeSecuritySession";
			this.Load += new System.EventHandler(this.FormNodeSecuritySession_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();

		}
		#endregion

		/// <summary>
		/// This value is used as the table style's mapping name, and the grid applies the style
		/// only when it equals the bound table's name.
		/// </summary>
		public override string TableName
		{
			get
			{
				return "TableSecuritySession";
			}
		}


		private void FormNodeSecuritySession_Load(object sender, System.EventArgs e)
		{
			CalculatePanelGridSize();

			// We set the top table style
			DataGridTableStyle tableStyle = GridHelper.GetTableStyle(TableName);

			// All four columns are read-only text columns 100 pixels wide. The "#" column shows
			// SecuritySessionId, which is also the key passed to GeneralRecordFiller when the row
			// changes.
			GridHelper.AddColumn(tableStyle, "#", "SecuritySessionId", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Name", "SecuritySessionName", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Features", "Type", true, DataGridWorkSet);
			GridHelper.AddColumn(tableStyle, "Remote Host", "RemoteHostDescription", true, DataGridWorkSet);

			dataGrid.TableStyles.Add(tableStyle);

			OnGridStylesInitialized();
		}

		/// <summary>
		/// The index refers to a row of the current DataView in its sorted and filtered order. The
		/// record filler fills both out values from that session id.
		/// </summary>
		protected override void RowHasBeenChanged(int selectedRow)
		{
			PropertyValueContainer propertyValueContainer;
			string detailString;

			GeneralRecordFiller.GenerateDataForSecuritySession
				(
					DataGridWorkSet.DataView[selectedRow]["SecuritySessionId"],
					out propertyValueContainer,
					out detailString
				);

			FormMain.MainWindow.PropertyGridSelectedObject = propertyValueContainer;
			FormMain.MainWindow.DetailWindowContent = detailString;
		}

	
		/// <summary>
		/// A new view is built on every call and shows only the original versions of rows. New rows
		/// added since the last AcceptChanges are not listed, while deleted and modified rows still
		/// appear as they were.
		/// </summary>
		public override void ShowFormNode(TreeNodeBase treeNodeBase, string treePath)
		{
			// We set the data grid's content
			DataGridWorkSet.DataView = new DataView(FormMain.CurrentLogDataStorage.LogInformation.TableSecuritySession, null, null, DataViewRowState.OriginalRows);
			
			base.ShowFormNode(treeNodeBase, treePath);
		}
	}
}

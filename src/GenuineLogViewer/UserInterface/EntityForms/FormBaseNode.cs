using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using GenuineLogViewer.UserInterface.TreeNodes;

namespace GenuineLogViewer.UserInterface.EntityForms
{
	/// <summary>
	/// A view shown in the centre of the main window for a node of the category tree. Its top
	/// panel holds the view's title and, as header, the path of the node shown.
	/// </summary>
	public class FormBaseNode : System.Windows.Forms.Form
	{
		protected System.Windows.Forms.Label labelTitle;
		protected System.Windows.Forms.Panel panelPrompt;
		protected GenuineLogViewer.UserInterface.AutoSizeStringControl autoSizeStringControl;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FormBaseNode()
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
			this.panelPrompt = new System.Windows.Forms.Panel();
			this.labelTitle = new System.Windows.Forms.Label();
			this.autoSizeStringControl = new GenuineLogViewer.UserInterface.AutoSizeStringControl();
			this.panelPrompt.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelPrompt
			// 
			this.panelPrompt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panelPrompt.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panelPrompt.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelPrompt.Controls.Add(this.autoSizeStringControl);
			this.panelPrompt.Controls.Add(this.labelTitle);
			this.panelPrompt.Location = new System.Drawing.Point(2, 2);
			this.panelPrompt.Name = "panelPrompt";
			this.panelPrompt.Size = new System.Drawing.Size(732, 54);
			this.panelPrompt.TabIndex = 0;
			// 
			// labelTitle
			// 
			this.labelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.labelTitle.Location = new System.Drawing.Point(8, 4);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(716, 20);
			this.labelTitle.TabIndex = 0;
			// 
			// autoSizeStringControl
			// 
			this.autoSizeStringControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.autoSizeStringControl.Location = new System.Drawing.Point(8, 26);
			this.autoSizeStringControl.Name = "autoSizeStringControl";
			this.autoSizeStringControl.Size = new System.Drawing.Size(716, 22);
			this.autoSizeStringControl.TabIndex = 1;
			// 
			// FormBaseNode
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(736, 477);
			this.Controls.Add(this.panelPrompt);
			this.Name = "FormBaseNode";
			this.panelPrompt.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Writes the node's path into the header and shows the view.
		/// </summary>
		public virtual void ShowFormNode(TreeNodeBase treeNodeBase, string treePath)
		{
			autoSizeStringControl.RenderedText = treePath;
			Show();
		}

		public virtual void HideFormNode()
		{
			Hide();
		}
	}
}

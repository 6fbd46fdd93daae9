/*
 * Shows a fixed-size dialog with the program's name, version, build number and site address, all
 * read from Config when the form is built. The constructor calls InitializeComponent first so that
 * the labels exist before their placeholder texts are replaced.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace NCrypt
{
	/// <summary>
	/// About box: name, version, build and web site of the program.
	/// </summary>
	public class About : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Label lblBuild;
		private System.Windows.Forms.Label lblSite;
		/// <summary>
		/// Set as both AcceptButton and CancelButton, with DialogResult OK, so Enter, Esc and a
		/// click all close the dialog with OK.
		/// </summary>
		private System.Windows.Forms.Button btnOk;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public About()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Replaces the designer's fixed caption. This must come after InitializeComponent,
			// which would otherwise set the caption back.
			this.Text = "About " + Config.APPNAME;
			this.lblName.Text = Config.APPNAME;
			this.lblVersion.Text = Config.APPVERSION;
			this.lblBuild.Text = "Build " + Config.BUILD;
			this.lblSite.Text = Config.SITE_URL;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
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
			this.lblName = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.lblBuild = new System.Windows.Forms.Label();
			this.lblSite = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblName
			// 
			this.lblName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblName.Location = new System.Drawing.Point(16, 16);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(256, 16);
			this.lblName.TabIndex = 0;
			this.lblName.Text = "Name";
			// 
			// lblVersion
			// 
			this.lblVersion.Location = new System.Drawing.Point(16, 40);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(256, 16);
			this.lblVersion.TabIndex = 1;
			this.lblVersion.Text = "Version";
			// 
			// lblBuild
			// 
			this.lblBuild.Location = new System.Drawing.Point(16, 60);
			this.lblBuild.Name = "lblBuild";
			this.lblBuild.Size = new System.Drawing.Size(256, 16);
			this.lblBuild.TabIndex = 2;
			this.lblBuild.Text = "Build";
			// 
			// lblSite
			// 
			this.lblSite.Location = new System.Drawing.Point(16, 80);
			this.lblSite.Name = "lblSite";
			this.lblSite.Size = new System.Drawing.Size(256, 16);
			this.lblSite.TabIndex = 3;
			this.lblSite.Text = "Site";
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOk.Location = new System.Drawing.Point(192, 108);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(80, 24);
			this.btnOk.TabIndex = 4;
			this.btnOk.Text = "OK";
			// 
			// About
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.btnOk;
			this.ClientSize = new System.Drawing.Size(288, 144);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.lblSite);
			this.Controls.Add(this.lblBuild);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.lblName);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "About";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "About";
			this.ResumeLayout(false);

		}
		#endregion
	}
}

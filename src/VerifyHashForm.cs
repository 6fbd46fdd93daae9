/*
 * Lets the user paste a hash and checks it against what Commands.SupplyHashCode returns at the
 * moment Verify is pressed. The result is only reported in a message box. The form stays open for
 * further checks until Close or Esc.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace NCrypt
{
	/// <summary>
	/// Compares a hash pasted by the user with the hash of the editor's text.
	/// </summary>
	public class VerifyHashForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblAlgo;
		private System.Windows.Forms.TextBox txtHash;
		private System.Windows.Forms.Button btnVerify;
		private System.Windows.Forms.Button btnClose;
		private Commands command;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public VerifyHashForm( MainForm parent, Commands command, string algorithmName )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.command = command;
			this.lblAlgo.Text = "Paste the " + algorithmName + " hash to verify:";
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
			this.lblAlgo = new System.Windows.Forms.Label();
			this.txtHash = new System.Windows.Forms.TextBox();
			this.btnVerify = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblAlgo
			// 
			this.lblAlgo.Location = new System.Drawing.Point(16, 16);
			this.lblAlgo.Name = "lblAlgo";
			this.lblAlgo.Size = new System.Drawing.Size(352, 16);
			this.lblAlgo.TabIndex = 0;
			this.lblAlgo.Text = "Paste the hash to verify:";
			// 
			// txtHash
			// 
			this.txtHash.Location = new System.Drawing.Point(16, 40);
			this.txtHash.Multiline = true;
			this.txtHash.Name = "txtHash";
			this.txtHash.Size = new System.Drawing.Size(352, 56);
			this.txtHash.TabIndex = 1;
			this.txtHash.Text = "";
			// 
			// btnVerify
			// 
			this.btnVerify.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnVerify.Location = new System.Drawing.Point(200, 108);
			this.btnVerify.Name = "btnVerify";
			this.btnVerify.Size = new System.Drawing.Size(80, 24);
			this.btnVerify.TabIndex = 2;
			this.btnVerify.Text = "Verify";
			this.btnVerify.Click += new System.EventHandler(this.btnVerify_Click);
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnClose.Location = new System.Drawing.Point(288, 108);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(80, 24);
			this.btnClose.TabIndex = 3;
			this.btnClose.Text = "Close";
			// 
			// VerifyHashForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(384, 144);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnVerify);
			this.Controls.Add(this.txtHash);
			this.Controls.Add(this.lblAlgo);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VerifyHashForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Verify Hash";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnVerify_Click(object sender, System.EventArgs e)
		{
			string given = this.txtHash.Text.Trim();
			// An empty or whitespace-only entry is refused before any hash is requested.
			if( given.Length == 0 )
			{
				MessageBox.Show( this, "Paste a hash to verify.", Config.APPNAME,
					MessageBoxButtons.OK, MessageBoxIcon.Information );
				return;
			}
			// Called on every click rather than once in the constructor, so each comparison uses
			// the value current at that moment.
			string current = command.SupplyHashCode().Trim();
			// Both sides are trimmed and compared ordinally without regard to case. For example,
			// "AB12" and "ab12 " match, so hex digits in either case pass.
			if( String.Compare( given, current, StringComparison.OrdinalIgnoreCase ) == 0 )
				MessageBox.Show( this, "The hashes match.", Config.APPNAME,
					MessageBoxButtons.OK, MessageBoxIcon.Information );
			else
				MessageBox.Show( this, "The hashes do not match.", Config.APPNAME,
					MessageBoxButtons.OK, MessageBoxIcon.Warning );
		}
	}
}

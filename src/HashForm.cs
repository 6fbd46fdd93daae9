using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace NCrypt
{
	/// <summary>
	/// Shows the hash of the editor's text, ready to be selected and copied.
	/// </summary>
	public class HashForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblAlgo;
		private System.Windows.Forms.TextBox txtHash;
		private System.Windows.Forms.Button btnOk;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public HashForm( string hash, string algorithmName )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.lblAlgo.Text = algorithmName + " hash:";
			this.txtHash.Text = hash;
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
			this.btnOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblAlgo
			// 
			this.lblAlgo.Location = new System.Drawing.Point(16, 16);
			this.lblAlgo.Name = "lblAlgo";
			this.lblAlgo.Size = new System.Drawing.Size(352, 16);
			this.lblAlgo.TabIndex = 0;
			this.lblAlgo.Text = "Hash:";
			// 
			// txtHash
			// 
			this.txtHash.Location = new System.Drawing.Point(16, 40);
			this.txtHash.Multiline = true;
			this.txtHash.Name = "txtHash";
			this.txtHash.ReadOnly = true;
			this.txtHash.Size = new System.Drawing.Size(352, 56);
			this.txtHash.TabIndex = 1;
			this.txtHash.Text = "";
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOk.Location = new System.Drawing.Point(288, 108);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(80, 24);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "OK";
			// 
			// HashForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.btnOk;
			this.ClientSize = new System.Drawing.Size(384, 144);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.txtHash);
			this.Controls.Add(this.lblAlgo);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HashForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Hash";
			this.ResumeLayout(false);

		}
		#endregion
	}
}

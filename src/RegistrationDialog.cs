/*
 * Shows a notice text supplied by the caller, with Register and Close buttons. Register opens
 * RegisterForm modally, then asks LiteLock again whether the user is registered. The answer is
 * kept for the caller to read through UserRegisteredNow once the dialog returns. Enter and Esc
 * both go to Close, which returns DialogResult.Cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using LiteLock;

namespace NCrypt
{
	/// <summary>
	/// Trial notice shown at the start: the message, Register and Close
	/// </summary>
	public class RegistrationDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblBody;
		private System.Windows.Forms.Button btnRegister;
		private System.Windows.Forms.Button btnClose;
		private LiteApplication application;
		/// <summary>
		/// Only btnRegister_Click changes this flag. It becomes true only when the registry check
		/// after a RegisterForm session succeeds.
		/// </summary>
		private bool userRegisteredNow;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public RegistrationDialog( LiteApplication application, string body )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.application = application;
			this.userRegisteredNow = false;
			this.lblBody.Text = body;
			this.Text = application.Name;
		}

		public bool UserRegisteredNow
		{
			get { return userRegisteredNow; }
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
			this.lblBody = new System.Windows.Forms.Label();
			this.btnRegister = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblBody
			// 
			this.lblBody.Location = new System.Drawing.Point(16, 16);
			this.lblBody.Name = "lblBody";
			this.lblBody.Size = new System.Drawing.Size(440, 88);
			this.lblBody.TabIndex = 0;
			// 
			// btnRegister
			// 
			this.btnRegister.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnRegister.Location = new System.Drawing.Point(280, 112);
			this.btnRegister.Name = "btnRegister";
			this.btnRegister.Size = new System.Drawing.Size(80, 24);
			this.btnRegister.TabIndex = 2;
			this.btnRegister.Text = "Register";
			this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnClose.Location = new System.Drawing.Point(376, 112);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(80, 24);
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "Close";
			// 
			// RegistrationDialog
			// 
			this.AcceptButton = this.btnClose;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(472, 152);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnRegister);
			this.Controls.Add(this.lblBody);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RegistrationDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);

		}
		#endregion

		private void btnRegister_Click(object sender, System.EventArgs e)
		{
			RegisterForm rf = new RegisterForm( application );
			rf.ShowDialog( this );
			rf.Dispose();
			// Reads the state from the registry because RegisterForm's dialog result is Cancel
			// whether or not registration succeeded. An unregistered result leaves this dialog
			// open.
			userRegisteredNow = new Lock( application.RegistryKey ).IsUserRegistered;
			if( userRegisteredNow )
				this.Close();
		}
	}
}

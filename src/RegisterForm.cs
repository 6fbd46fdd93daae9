/*
 * Collects a user name and a key and passes them to a LiteLock Lock built on the application's
 * registry key, then reports acceptance or rejection in a message box. The LiteApplication given
 * to the constructor supplies the caption and the two-line header, and is kept for the click
 * handler. Enter triggers Register, while Esc or Close dismisses the form with
 * DialogResult.Cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using LiteLock;

namespace NCrypt
{
	/// <summary>
	/// Takes a user name and a registration key and hands them to LiteLock
	/// </summary>
	public class RegisterForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblApplication;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtUser;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtKey;
		private System.Windows.Forms.Button btnRegister;
		private System.Windows.Forms.Button btnClose;
		/// <summary>
		/// Kept from the constructor so that btnRegister_Click can read its RegistryKey and Name.
		/// </summary>
		private LiteApplication application;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public RegisterForm( LiteApplication application )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.application = application;
			this.lblApplication.Text = application.Name + "\r\n" + application.Url;
			this.Text = "Register " + application.Name;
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
			this.lblApplication = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.txtUser = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtKey = new System.Windows.Forms.TextBox();
			this.btnRegister = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblApplication
			// 
			this.lblApplication.Location = new System.Drawing.Point(16, 16);
			this.lblApplication.Name = "lblApplication";
			this.lblApplication.Size = new System.Drawing.Size(352, 32);
			this.lblApplication.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 60);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = "User name";
			// 
			// txtUser
			// 
			this.txtUser.Location = new System.Drawing.Point(120, 56);
			this.txtUser.Name = "txtUser";
			this.txtUser.Size = new System.Drawing.Size(248, 21);
			this.txtUser.TabIndex = 2;
			this.txtUser.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 92);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 20);
			this.label2.TabIndex = 3;
			this.label2.Text = "Registration key";
			// 
			// txtKey
			// 
			this.txtKey.Location = new System.Drawing.Point(120, 88);
			this.txtKey.Name = "txtKey";
			this.txtKey.Size = new System.Drawing.Size(248, 21);
			this.txtKey.TabIndex = 4;
			this.txtKey.Text = "";
			// 
			// btnRegister
			// 
			this.btnRegister.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnRegister.Location = new System.Drawing.Point(192, 124);
			this.btnRegister.Name = "btnRegister";
			this.btnRegister.Size = new System.Drawing.Size(80, 24);
			this.btnRegister.TabIndex = 5;
			this.btnRegister.Text = "Register";
			this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnClose.Location = new System.Drawing.Point(288, 124);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(80, 24);
			this.btnClose.TabIndex = 6;
			this.btnClose.Text = "Close";
			// 
			// RegisterForm
			// 
			this.AcceptButton = this.btnRegister;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(384, 164);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnRegister);
			this.Controls.Add(this.txtKey);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtUser);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lblApplication);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RegisterForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);

		}
		#endregion

		private void btnRegister_Click(object sender, System.EventArgs e)
		{
			// A new Lock is created on every click from the application's registry key.
			Lock l = new Lock( application.RegistryKey );
			if( l.Register( txtUser.Text, txtKey.Text ) )
			{
				MessageBox.Show( this, "Thank you for registering.", application.Name,
					MessageBoxButtons.OK, MessageBoxIcon.Information );
				// The form closes only on success. After a rejected key it stays open with both
				// entries intact, so the user can correct them and try again.
				this.Close();
			}
			else
				MessageBox.Show( this, "The registration key is not valid.", application.Name,
					MessageBoxButtons.OK, MessageBoxIcon.Warning );
		}
	}
}

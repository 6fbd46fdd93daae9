/*
 * Fetches build.txt from the program's site, optionally through a proxy, and compares the number
 * in it with this program's build. The proxy address and port are loaded from the registry when
 * the form opens. They are saved back before each request, so they persist even when the check
 * fails. btnCheck_Click shows a wait cursor and runs CheckLatestBuild on the UI thread, then
 * writes either its message or the exception's message into the read-only result box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace NCrypt
{
	/// <summary>
	/// Asks the update server whether a build newer than this one exists.
	/// </summary>
	public class UpdatesForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblProxy;
		private System.Windows.Forms.TextBox txtProxyUrl;
		private System.Windows.Forms.Label lblPort;
		private System.Windows.Forms.TextBox txtProxyPort;
		private System.Windows.Forms.Button btnCheck;
		private System.Windows.Forms.TextBox txtResult;
		private System.Windows.Forms.Button btnClose;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public UpdatesForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			string proxyUrl = RegistryOpn.GetUserKey( Config.REG_PROXY_URL );
			string proxyPort = RegistryOpn.GetUserKey( Config.REG_PROXY_PORT );
			// GetUserKey returns null for a missing or empty value, so both cases show as an empty
			// box.
			this.txtProxyUrl.Text = ( proxyUrl == null ) ? "" : proxyUrl;
			this.txtProxyPort.Text = ( proxyPort == null ) ? "" : proxyPort;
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
			this.lblProxy = new System.Windows.Forms.Label();
			this.txtProxyUrl = new System.Windows.Forms.TextBox();
			this.lblPort = new System.Windows.Forms.Label();
			this.txtProxyPort = new System.Windows.Forms.TextBox();
			this.btnCheck = new System.Windows.Forms.Button();
			this.txtResult = new System.Windows.Forms.TextBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblProxy
			// 
			this.lblProxy.Location = new System.Drawing.Point(16, 16);
			this.lblProxy.Name = "lblProxy";
			this.lblProxy.Size = new System.Drawing.Size(256, 16);
			this.lblProxy.TabIndex = 0;
			this.lblProxy.Text = "Proxy address (leave empty for none):";
			// 
			// txtProxyUrl
			// 
			this.txtProxyUrl.Location = new System.Drawing.Point(16, 36);
			this.txtProxyUrl.Name = "txtProxyUrl";
			this.txtProxyUrl.Size = new System.Drawing.Size(256, 21);
			this.txtProxyUrl.TabIndex = 1;
			this.txtProxyUrl.Text = "";
			// 
			// lblPort
			// 
			this.lblPort.Location = new System.Drawing.Point(288, 16);
			this.lblPort.Name = "lblPort";
			this.lblPort.Size = new System.Drawing.Size(80, 16);
			this.lblPort.TabIndex = 2;
			this.lblPort.Text = "Port:";
			// 
			// txtProxyPort
			// 
			this.txtProxyPort.Location = new System.Drawing.Point(288, 36);
			this.txtProxyPort.Name = "txtProxyPort";
			this.txtProxyPort.Size = new System.Drawing.Size(80, 21);
			this.txtProxyPort.TabIndex = 3;
			this.txtProxyPort.Text = "";
			// 
			// btnCheck
			// 
			this.btnCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCheck.Location = new System.Drawing.Point(288, 72);
			this.btnCheck.Name = "btnCheck";
			this.btnCheck.Size = new System.Drawing.Size(80, 24);
			this.btnCheck.TabIndex = 4;
			this.btnCheck.Text = "Check";
			this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
			// 
			// txtResult
			// 
			this.txtResult.Location = new System.Drawing.Point(16, 72);
			this.txtResult.Multiline = true;
			this.txtResult.Name = "txtResult";
			this.txtResult.ReadOnly = true;
			this.txtResult.Size = new System.Drawing.Size(256, 56);
			this.txtResult.TabIndex = 5;
			this.txtResult.Text = "";
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnClose.Location = new System.Drawing.Point(288, 104);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(80, 24);
			this.btnClose.TabIndex = 6;
			this.btnClose.Text = "Close";
			// 
			// UpdatesForm
			// 
			this.AcceptButton = this.btnCheck;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(384, 144);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.txtResult);
			this.Controls.Add(this.btnCheck);
			this.Controls.Add(this.txtProxyPort);
			this.Controls.Add(this.lblPort);
			this.Controls.Add(this.txtProxyUrl);
			this.Controls.Add(this.lblProxy);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UpdatesForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Check for Updates";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnCheck_Click(object sender, System.EventArgs e)
		{
			string proxyUrl = this.txtProxyUrl.Text.Trim();
			string proxyPort = this.txtProxyPort.Text.Trim();
			RegistryOpn.SaveUserKey( Config.REG_PROXY_URL, proxyUrl );
			RegistryOpn.SaveUserKey( Config.REG_PROXY_PORT, proxyPort );

			Cursor oldCursor = this.Cursor;
			this.Cursor = Cursors.WaitCursor;
			try
			{
				this.txtResult.Text = CheckLatestBuild( proxyUrl, proxyPort );
			}
			catch( Exception ex )
			{
				// A bad port, a network error or a non-numeric answer all end up here as text
				// rather than as an exception.
				this.txtResult.Text = "Check failed: " + ex.Message;
			}
			finally
			{
				this.Cursor = oldCursor;
			}
		}

		private string CheckLatestBuild( string proxyUrl, string proxyPort )
		{
			HttpWebRequest request = (HttpWebRequest) WebRequest.Create( Config.SITE_URL + "/build.txt" );
			request.Timeout = 10000;
			request.ReadWriteTimeout = 10000;
			// An empty address leaves the request's proxy untouched. With an address given, the
			// port must parse as an integer, or int.Parse throws.
			if( proxyUrl.Length > 0 )
				request.Proxy = new WebProxy( proxyUrl, int.Parse( proxyPort ) );

			string answer;
			using( WebResponse response = request.GetResponse() )
			using( StreamReader reader = new StreamReader( response.GetResponseStream() ) )
			{
				answer = reader.ReadToEnd().Trim();
			}

			int latest;
			if( !int.TryParse( answer, out latest ) )
				throw new FormatException( "the server's answer is not a build number." );
			// Only a strictly greater number counts as new. For example, an answer of 120 against
			// BUILD "118" reports build 120, while an answer of 118 reports this build as the
			// latest.
			if( latest > int.Parse( Config.BUILD ) )
				return "A new version is available: build " + latest + ". Get it from " + Config.SITE_URL + ".";
			return "This build (" + Config.BUILD + ") is the latest.";
		}
	}
}

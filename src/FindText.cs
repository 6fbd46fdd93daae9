/*
 * Small tool-window dialog that collects a search term and match-case and whole-word options for
 * the caller to read after it closes. The Find button copies the typed term and both checkbox
 * states into fields exposed by read-only properties, then closes. An empty term leaves the
 * earlier values in place. Find Again runs the same handler after setting a flag the caller can
 * check.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace NCrypt
{
	public class FindText : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtFindWhat;
		private System.Windows.Forms.Button btnFind;
		private string findWhat;
		private System.Windows.Forms.CheckBox chkMatch;
		private System.Windows.Forms.CheckBox ChkWord;
		private bool matchCase;
		private System.Windows.Forms.Button btnFindAgain;
		private bool wholeWord;
		private bool findAgain;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FindText()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.findWhat = "";
			this.matchCase = false;
			this.wholeWord = false;
		}

		public string What
		{
			get { return findWhat; }
		}

		public bool MatchCase
		{
			get { return matchCase; }
		}

		public bool WholeWord
		{
			get { return wholeWord; }
		}

		public bool FindAgain
		{
			get { return findAgain; }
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
			this.txtFindWhat = new System.Windows.Forms.TextBox();
			this.btnFind = new System.Windows.Forms.Button();
			this.chkMatch = new System.Windows.Forms.CheckBox();
			this.ChkWord = new System.Windows.Forms.CheckBox();
			this.btnFindAgain = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txtFindWhat
			// 
			this.txtFindWhat.Location = new System.Drawing.Point(24, 24);
			this.txtFindWhat.Name = "txtFindWhat";
			this.txtFindWhat.Size = new System.Drawing.Size(336, 21);
			this.txtFindWhat.TabIndex = 0;
			this.txtFindWhat.Text = "";
			// 
			// btnFind
			// 
			this.btnFind.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnFind.Location = new System.Drawing.Point(280, 56);
			this.btnFind.Name = "btnFind";
			this.btnFind.Size = new System.Drawing.Size(80, 24);
			this.btnFind.TabIndex = 1;
			this.btnFind.Text = "Find";
			this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
			// 
			// chkMatch
			// 
			this.chkMatch.Location = new System.Drawing.Point(24, 56);
			this.chkMatch.Name = "chkMatch";
			this.chkMatch.TabIndex = 2;
			this.chkMatch.Text = "Match Case";
			// 
			// ChkWord
			// 
			this.ChkWord.Location = new System.Drawing.Point(24, 88);
			this.ChkWord.Name = "ChkWord";
			this.ChkWord.TabIndex = 3;
			this.ChkWord.Text = "Whole Word";
			// 
			// btnFindAgain
			// 
			this.btnFindAgain.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnFindAgain.Location = new System.Drawing.Point(280, 88);
			this.btnFindAgain.Name = "btnFindAgain";
			this.btnFindAgain.Size = new System.Drawing.Size(80, 24);
			this.btnFindAgain.TabIndex = 4;
			this.btnFindAgain.Text = "Find Again";
			this.btnFindAgain.Click += new System.EventHandler(this.btnFindAgain_Click);
			// 
			// FindText
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(384, 136);
			this.Controls.Add(this.btnFindAgain);
			this.Controls.Add(this.ChkWord);
			this.Controls.Add(this.chkMatch);
			this.Controls.Add(this.btnFind);
			this.Controls.Add(this.txtFindWhat);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FindText";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Find";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Closes the form even when nothing was typed; What then keeps its previous value.
		/// </summary>
		private void btnFind_Click(object sender, System.EventArgs e)
		{
			if( this.txtFindWhat.Text.Length > 0 )
			{
				this.findWhat = this.txtFindWhat.Text;
				this.matchCase = this.chkMatch.Checked;
				this.wholeWord = this.ChkWord.Checked;
			}
			this.Close();
		}

		private void btnFindAgain_Click(object sender, System.EventArgs e)
		{
			// The flag is set before the shared handler runs and is never cleared within this
			// form.
			this.findAgain = true;
			btnFind_Click( sender, e );
		}
	}
}

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace NCrypt
{
	public class FindText : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Button button1;
		private string findWhat;
		private System.Windows.Forms.CheckBox chkMatch;
		private System.Windows.Forms.CheckBox ChkWord;
		private bool matchCase;
		private System.Windows.Forms.Button button2;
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
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.chkMatch = new System.Windows.Forms.CheckBox();
			this.ChkWord = new System.Windows.Forms.CheckBox();
			this.button2 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(24, 24);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(336, 21);
			this.textBox1.TabIndex = 0;
			this.textBox1.Text = "";
			// 
			// button1
			// 
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button1.Location = new System.Drawing.Point(280, 56);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(80, 24);
			this.button1.TabIndex = 1;
			this.button1.Text = "Find";
			this.button1.Click += new System.EventHandler(this.button1_Click);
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
			// button2
			// 
			this.button2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button2.Location = new System.Drawing.Point(280, 88);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(80, 24);
			this.button2.TabIndex = 4;
			this.button2.Text = "Find Again";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// FindText
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(384, 136);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.ChkWord);
			this.Controls.Add(this.chkMatch);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.textBox1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FindText";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Find";
			this.ResumeLayout(false);

		}
		#endregion

		private void button1_Click(object sender, System.EventArgs e)
		{
			if( this.textBox1.Text.Length > 0 )
			{
				this.findWhat = this.textBox1.Text;
				this.matchCase = this.chkMatch.Checked;
				this.wholeWord = this.ChkWord.Checked;
			}
			this.Close();
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			this.findAgain = true;
			button1_Click( sender, e );
		}
	}
}

/*
 * Shows a modal settings dialog for the editor font and colors, the TripleDES and Rijndael key and
 * block sizes, and the separator character used between hex bytes. The constructor builds the
 * controls, then fills them from the registry through RegistryOpn and from the shared AlgoOptions.
 * Combo box handlers write each choice straight into algoOptions or dividingHex, while the font
 * and color buttons only update the pending fields. Apply writes everything to the registry and
 * disposes the form. Cancel reloads the stored values and disposes it. The public properties hand
 * the values to the caller, falling back to Config defaults where a field is null or empty.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace NCrypt
{
	public class Options : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPageRijndael;
		private System.Windows.Forms.TabPage tabPageEditor;
		private System.Windows.Forms.FontDialog fontDialog;
		private System.Windows.Forms.TabPage tabPageOther;
		private System.Windows.Forms.Button btnChooseFont;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtFontSize;
		private System.Windows.Forms.TextBox txtFontName;

		private System.Windows.Forms.Button btnApply;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnRestore;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtFgColor;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtBgColor;
		private System.Windows.Forms.ColorDialog colorDialog;
		private System.Windows.Forms.Button btnFgColor;
		private System.Windows.Forms.Button btnBgColor;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TabPage tabPage3DES;
		private System.Windows.Forms.ComboBox cbo3DESBits;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ComboBox cboRijndaelBits;
		private System.Windows.Forms.ComboBox cboRijndaelBlock;
		private System.Windows.Forms.Label label8;
		/// <summary>
		/// Shared with the caller and changed in place by the combo box handlers, so a selection is
		/// visible in this object before Apply; SaveOptions asks it to persist its values.
		/// </summary>
		private AlgoOptions algoOptions;
		private System.Windows.Forms.ComboBox cboDividingHex;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Null until a font is loaded or picked; NewFont substitutes Config.DEFAULT_EDITOR_FONT
		/// while it is null.
		/// </summary>
		private Font newFont = null;
		private Color newBgColor = Config.EDITOR_BG_COLOR;
		private Color newFgColor = Config.EDITOR_FG_COLOR;
		/// <summary>
		/// Holds the default char until RestoreDividingHex runs from the constructor, which always
		/// gives it a value.
		/// </summary>
		private char dividingHex;

		/// <summary>
		/// Creates a new Options dialog with the provided
		/// configuration options in AlgoOptions parameter.
		/// </summary>
		/// <param name="ao">Configurations for the 2 encryption algos</param>
		public Options (AlgoOptions ao)
		{
			// Must run first, because LoadOptionsFromRegistry sets the text boxes, colors and
			// selected indexes of controls created here.
			InitializeComponent();
			algoOptions = ao;
			// load any other options from registry
			LoadOptionsFromRegistry();
			// Needed when a font came from the registry, since LoadOptionsFromRegistry only
			// refreshes the text boxes on the default-font path.
			RefreshFontDescription (newFont);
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
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPageEditor = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.btnFgColor = new System.Windows.Forms.Button();
			this.btnBgColor = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.txtFgColor = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.txtBgColor = new System.Windows.Forms.TextBox();
			this.btnRestore = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtFontSize = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtFontName = new System.Windows.Forms.TextBox();
			this.btnChooseFont = new System.Windows.Forms.Button();
			this.tabPage3DES = new System.Windows.Forms.TabPage();
			this.cbo3DESBits = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.tabPageRijndael = new System.Windows.Forms.TabPage();
			this.cboRijndaelBlock = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.cboRijndaelBits = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.tabPageOther = new System.Windows.Forms.TabPage();
			this.label5 = new System.Windows.Forms.Label();
			this.cboDividingHex = new System.Windows.Forms.ComboBox();
			this.fontDialog = new System.Windows.Forms.FontDialog();
			this.btnApply = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.colorDialog = new System.Windows.Forms.ColorDialog();
			this.tabControl1.SuspendLayout();
			this.tabPageEditor.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabPage3DES.SuspendLayout();
			this.tabPageRijndael.SuspendLayout();
			this.tabPageOther.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPageEditor);
			this.tabControl1.Controls.Add(this.tabPage3DES);
			this.tabControl1.Controls.Add(this.tabPageRijndael);
			this.tabControl1.Controls.Add(this.tabPageOther);
			this.tabControl1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tabControl1.Location = new System.Drawing.Point(8, 8);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(456, 256);
			this.tabControl1.TabIndex = 0;
			// 
			// tabPageEditor
			// 
			this.tabPageEditor.Controls.Add(this.groupBox2);
			this.tabPageEditor.Controls.Add(this.btnRestore);
			this.tabPageEditor.Controls.Add(this.groupBox1);
			this.tabPageEditor.Location = new System.Drawing.Point(4, 22);
			this.tabPageEditor.Name = "tabPageEditor";
			this.tabPageEditor.Size = new System.Drawing.Size(448, 230);
			this.tabPageEditor.TabIndex = 2;
			this.tabPageEditor.Text = "Editor";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.btnFgColor);
			this.groupBox2.Controls.Add(this.btnBgColor);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.txtFgColor);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.txtBgColor);
			this.groupBox2.Location = new System.Drawing.Point(12, 104);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(420, 68);
			this.groupBox2.TabIndex = 7;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Editor Colors";
			// 
			// btnFgColor
			// 
			this.btnFgColor.Font = new System.Drawing.Font("Tahoma", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnFgColor.Location = new System.Drawing.Point(364, 28);
			this.btnFgColor.Name = "btnFgColor";
			this.btnFgColor.Size = new System.Drawing.Size(32, 24);
			this.btnFgColor.TabIndex = 13;
			this.btnFgColor.Text = "...";
			this.btnFgColor.Click += new System.EventHandler(this.btnFgColor_Click);
			// 
			// btnBgColor
			// 
			this.btnBgColor.Font = new System.Drawing.Font("Tahoma", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnBgColor.Location = new System.Drawing.Point(148, 28);
			this.btnBgColor.Name = "btnBgColor";
			this.btnBgColor.Size = new System.Drawing.Size(32, 24);
			this.btnBgColor.TabIndex = 12;
			this.btnBgColor.Text = "...";
			this.btnBgColor.Click += new System.EventHandler(this.btnBgColor_Click);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(232, 32);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 20);
			this.label3.TabIndex = 11;
			this.label3.Text = "Foreground";
			// 
			// txtFgColor
			// 
			this.txtFgColor.BackColor = System.Drawing.Color.Black;
			this.txtFgColor.Location = new System.Drawing.Point(316, 28);
			this.txtFgColor.Name = "txtFgColor";
			this.txtFgColor.ReadOnly = true;
			this.txtFgColor.Size = new System.Drawing.Size(40, 21);
			this.txtFgColor.TabIndex = 10;
			this.txtFgColor.TabStop = false;
			this.txtFgColor.Text = "";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(20, 32);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(68, 20);
			this.label4.TabIndex = 9;
			this.label4.Text = "Background";
			// 
			// txtBgColor
			// 
			this.txtBgColor.BackColor = System.Drawing.Color.White;
			this.txtBgColor.Location = new System.Drawing.Point(96, 28);
			this.txtBgColor.Name = "txtBgColor";
			this.txtBgColor.ReadOnly = true;
			this.txtBgColor.Size = new System.Drawing.Size(46, 21);
			this.txtBgColor.TabIndex = 8;
			this.txtBgColor.TabStop = false;
			this.txtBgColor.Text = "";
			// 
			// btnRestore
			// 
			this.btnRestore.Location = new System.Drawing.Point(296, 184);
			this.btnRestore.Name = "btnRestore";
			this.btnRestore.Size = new System.Drawing.Size(140, 28);
			this.btnRestore.TabIndex = 6;
			this.btnRestore.Text = "Restore Original Values";
			this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.txtFontSize);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.txtFontName);
			this.groupBox1.Controls.Add(this.btnChooseFont);
			this.groupBox1.Location = new System.Drawing.Point(12, 16);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(420, 72);
			this.groupBox1.TabIndex = 5;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Editor Font";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(276, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(28, 20);
			this.label2.TabIndex = 7;
			this.label2.Text = "Size";
			// 
			// txtFontSize
			// 
			this.txtFontSize.Location = new System.Drawing.Point(304, 28);
			this.txtFontSize.Name = "txtFontSize";
			this.txtFontSize.ReadOnly = true;
			this.txtFontSize.Size = new System.Drawing.Size(40, 21);
			this.txtFontSize.TabIndex = 6;
			this.txtFontSize.TabStop = false;
			this.txtFontSize.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(20, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(28, 20);
			this.label1.TabIndex = 5;
			this.label1.Text = "Font";
			// 
			// txtFontName
			// 
			this.txtFontName.Location = new System.Drawing.Point(52, 28);
			this.txtFontName.Name = "txtFontName";
			this.txtFontName.ReadOnly = true;
			this.txtFontName.Size = new System.Drawing.Size(192, 21);
			this.txtFontName.TabIndex = 4;
			this.txtFontName.TabStop = false;
			this.txtFontName.Text = "";
			// 
			// btnChooseFont
			// 
			this.btnChooseFont.Font = new System.Drawing.Font("Tahoma", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnChooseFont.Location = new System.Drawing.Point(372, 28);
			this.btnChooseFont.Name = "btnChooseFont";
			this.btnChooseFont.Size = new System.Drawing.Size(32, 24);
			this.btnChooseFont.TabIndex = 4;
			this.btnChooseFont.Text = "...";
			this.btnChooseFont.Click += new System.EventHandler(this.btnChooseFont_Click);
			// 
			// tabPage3DES
			// 
			this.tabPage3DES.Controls.Add(this.cbo3DESBits);
			this.tabPage3DES.Controls.Add(this.label7);
			this.tabPage3DES.Location = new System.Drawing.Point(4, 22);
			this.tabPage3DES.Name = "tabPage3DES";
			this.tabPage3DES.Size = new System.Drawing.Size(448, 230);
			this.tabPage3DES.TabIndex = 0;
			this.tabPage3DES.Text = "TripleDES";
			// 
			// cbo3DESBits
			// 
			this.cbo3DESBits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbo3DESBits.Items.AddRange(new object[] {
															 "128",
															 "192"});
			this.cbo3DESBits.Location = new System.Drawing.Point(116, 24);
			this.cbo3DESBits.Name = "cbo3DESBits";
			this.cbo3DESBits.Size = new System.Drawing.Size(96, 21);
			this.cbo3DESBits.TabIndex = 3;
			this.cbo3DESBits.SelectedIndexChanged += new System.EventHandler(this.cbo3DESBits_SelectedIndexChanged);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(16, 28);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(96, 20);
			this.label7.TabIndex = 2;
			this.label7.Text = "Key Length (bits)";
			// 
			// tabPageRijndael
			// 
			this.tabPageRijndael.Controls.Add(this.cboRijndaelBlock);
			this.tabPageRijndael.Controls.Add(this.label8);
			this.tabPageRijndael.Controls.Add(this.cboRijndaelBits);
			this.tabPageRijndael.Controls.Add(this.label6);
			this.tabPageRijndael.Location = new System.Drawing.Point(4, 22);
			this.tabPageRijndael.Name = "tabPageRijndael";
			this.tabPageRijndael.Size = new System.Drawing.Size(448, 230);
			this.tabPageRijndael.TabIndex = 1;
			this.tabPageRijndael.Text = "Rijndael";
			// 
			// cboRijndaelBlock
			// 
			this.cboRijndaelBlock.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboRijndaelBlock.Items.AddRange(new object[] {
																  "128",
																  "192",
																  "256"});
			this.cboRijndaelBlock.Location = new System.Drawing.Point(132, 60);
			this.cboRijndaelBlock.Name = "cboRijndaelBlock";
			this.cboRijndaelBlock.Size = new System.Drawing.Size(96, 21);
			this.cboRijndaelBlock.TabIndex = 3;
			this.cboRijndaelBlock.SelectedIndexChanged += new System.EventHandler(this.cboRijndaelBlock_SelectedIndexChanged);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(16, 64);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(120, 20);
			this.label8.TabIndex = 2;
			this.label8.Text = "Block Length (bits)";
			// 
			// cboRijndaelBits
			// 
			this.cboRijndaelBits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboRijndaelBits.Items.AddRange(new object[] {
																 "128",
																 "192",
																 "256"});
			this.cboRijndaelBits.Location = new System.Drawing.Point(132, 24);
			this.cboRijndaelBits.Name = "cboRijndaelBits";
			this.cboRijndaelBits.Size = new System.Drawing.Size(96, 21);
			this.cboRijndaelBits.TabIndex = 1;
			this.cboRijndaelBits.SelectedIndexChanged += new System.EventHandler(this.cboRijndaelBits_SelectedIndexChanged);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 28);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(96, 20);
			this.label6.TabIndex = 0;
			this.label6.Text = "Key Length (bits)";
			// 
			// tabPageOther
			// 
			this.tabPageOther.Controls.Add(this.label5);
			this.tabPageOther.Controls.Add(this.cboDividingHex);
			this.tabPageOther.Location = new System.Drawing.Point(4, 22);
			this.tabPageOther.Name = "tabPageOther";
			this.tabPageOther.Size = new System.Drawing.Size(448, 230);
			this.tabPageOther.TabIndex = 3;
			this.tabPageOther.Text = "Other";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 28);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(128, 23);
			this.label5.TabIndex = 1;
			this.label5.Text = "HEX separator character";
			// 
			// cboDividingHex
			// 
			this.cboDividingHex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboDividingHex.Items.AddRange(new object[] {
																"[Space]",
																"@",
																"#",
																"$",
																"%",
																"*",
																"~",
																"+",
																"|"});
			this.cboDividingHex.Location = new System.Drawing.Point(148, 24);
			this.cboDividingHex.Name = "cboDividingHex";
			this.cboDividingHex.Size = new System.Drawing.Size(72, 21);
			this.cboDividingHex.TabIndex = 0;
			this.cboDividingHex.SelectedIndexChanged += new System.EventHandler(this.cboDividingHex_SelectedIndexChanged);
			// 
			// btnApply
			// 
			this.btnApply.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnApply.Location = new System.Drawing.Point(376, 272);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(88, 32);
			this.btnApply.TabIndex = 1;
			this.btnApply.Text = "Apply";
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(280, 272);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(88, 32);
			this.btnCancel.TabIndex = 9;
			this.btnCancel.TabStop = false;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// colorDialog
			// 
			this.colorDialog.SolidColorOnly = true;
			// 
			// Options
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(472, 318);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnApply);
			this.Controls.Add(this.tabControl1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Options";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Options";
			this.tabControl1.ResumeLayout(false);
			this.tabPageEditor.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.tabPage3DES.ResumeLayout(false);
			this.tabPageRijndael.ResumeLayout(false);
			this.tabPageOther.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnChooseFont_Click(object sender, System.EventArgs e)
		{
			// I just get monospace fonts in fontdialog
			// because monospace is easier to read
			try
			{
				this.fontDialog.FixedPitchOnly = true;
				this.fontDialog.FontMustExist = true;
				// If the dialog is cancelled or throws, newFont keeps its previous value; an
				// exception is only written to the trace.
				if (this.fontDialog.ShowDialog (this) == DialogResult.OK)
				{
					this.newFont = fontDialog.Font;
					RefreshFontDescription (this.newFont);					
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine ("Intercepted exception: " + ex.Message);
			}
		}

		private void btnApply_Click(object sender, System.EventArgs e)
		{
			// Saving happens before Dispose; the button's DialogResult of OK is what the caller's
			// ShowDialog receives.
			SaveOptions();
			this.Dispose();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Clearing the pending font first lets LoadOptionsFromRegistry choose between the
			// stored font and the default.
			this.newFont = null;
			LoadOptionsFromRegistry();
			this.Dispose();
		}

		private void btnRestore_Click(object sender, System.EventArgs e)
		{
			RestoreOriginalSettings();
		}

		private void btnBgColor_Click(object sender, System.EventArgs e)
		{
			if (this.colorDialog.ShowDialog (this) == DialogResult.OK)
			{
				this.newBgColor = this.colorDialog.Color;
				this.txtBgColor.BackColor = this.newBgColor;
			}
		}

		private void btnFgColor_Click(object sender, System.EventArgs e)
		{
			if (this.colorDialog.ShowDialog (this) == DialogResult.OK)
			{
				this.newFgColor = this.colorDialog.Color;
				this.txtFgColor.BackColor = this.newFgColor;
			}
		}

		public Font NewFont
		{
			get 
			{
				// A null field yields the default font, so callers never receive null.
				if (this.newFont == null)
					return Config.DEFAULT_EDITOR_FONT;

				return this.newFont;
			}
		}

		public char DividingChar
		{
			get 
			{
				return this.dividingHex;
			}
			set 
			{
				this.dividingHex = value;
			}
		}

		public Color NewBgColor
		{
			get 
			{
				// An empty color yields the Config default, matching the fallback used when
				// loading.
				if (this.newBgColor.IsEmpty)
					return Config.EDITOR_BG_COLOR;

				return this.newBgColor;
			}
		}

		public Color NewFgColor
		{
			get 
			{
				if (this.newFgColor.IsEmpty)
					return Config.EDITOR_FG_COLOR;

				return this.newFgColor;
			}
		}

		#region Methods

		private void RestoreOriginalSettings()
		{
			RestoreDefaultFont();
			this.newFgColor = Config.EDITOR_FG_COLOR;
			this.newBgColor = Config.EDITOR_BG_COLOR;
			this.txtBgColor.BackColor = this.newBgColor;
			this.txtFgColor.BackColor = this.newFgColor;		
		}

		private void RefreshFontDescription (Font f)
		{
			if (f == null)
			{
				this.txtFontName.Text = "";
				this.txtFontSize.Text = "";
				return;
			}
			
			// The name and size boxes use the chosen family at a fixed 8.25 points, so a 14 pt
			// pick shows its family name in that face and "14" in the size box without enlarging
			// the boxes.
			Font f2 = new System.Drawing.Font (f.FontFamily, 8.25f);
			this.txtFontName.Text = f.FontFamily.Name;
			this.txtFontName.Font = f2;
			this.txtFontSize.Text = string.Format ("{0}", f.Size);
			this.txtFontSize.Font = f2;
		}

		private void LoadOptionsFromRegistry()
		{
			// A null result from the registry means no stored font, and the default is used
			// instead.
			this.newFont = RegistryOpn.DeserializeFont (Config.REG_FONT);
			if (newFont == null)
				RestoreDefaultFont();
			else if (this.newFont.Equals (""))
				RestoreDefaultFont();

			Color bg = RegistryOpn.DeserializeColor (Config.REG_BGCOLOR);
			Color fg = RegistryOpn.DeserializeColor (Config.REG_FGCOLOR);
			// An empty Color from the registry selects the Config default for that color, and the
			// sample boxes then show the result.
			if (bg.IsEmpty)
				this.newBgColor = Config.EDITOR_BG_COLOR;
			else
				this.newBgColor = bg;
			if (fg.IsEmpty)
				this.newFgColor = Config.EDITOR_FG_COLOR;
			else
				this.newFgColor = fg;
			this.txtBgColor.BackColor = this.newBgColor;
			this.txtFgColor.BackColor = this.newFgColor;

			// Algo
			RestoreAlgorithmsOptions();

			// Hex dividing
			RestoreDividingHex();
		}

		private void RestoreDividingHex()
		{
			string d = RegistryOpn.GetUserKey (Config.REG_DIVIDE_HEX);
			if (d != null)
			{
				// Only the first character of the stored string is used. A character with no
				// matching case keeps that value but leaves the combo selection unchanged.
				this.dividingHex = d[0];
				// Case order must match the item order of cboDividingHex in InitializeComponent.
				// Selecting an index also runs cboDividingHex_SelectedIndexChanged, which sets
				// dividingHex again from the item.
				switch (this.dividingHex)
				{
					case ' ':
						this.cboDividingHex.SelectedIndex = 0;
						break;
					case '@':
						this.cboDividingHex.SelectedIndex = 1;
						break;
					case '#':
						this.cboDividingHex.SelectedIndex = 2;
						break;
					case '$':
						this.cboDividingHex.SelectedIndex = 3;
						break;
					case '%':
						this.cboDividingHex.SelectedIndex = 4;
						break;
					case '*':
						this.cboDividingHex.SelectedIndex = 5;
						break;
					case '~':
						this.cboDividingHex.SelectedIndex = 6;
						break;
					case '+':
						this.cboDividingHex.SelectedIndex = 7;
						break;
					case '|':
						this.cboDividingHex.SelectedIndex = 8;
						break;
				}
			}
			else
			{
				// With nothing stored, space is the separator and "[Space]" is selected.
				this.dividingHex = ' ';
				this.cboDividingHex.SelectedIndex = 0;
			}
		}

		private void RestoreAlgorithmsOptions ()
		{
			AlgoOptions ao = this.algoOptions;
			string tri = ao.TripleDesBits;
			string ri = ao.RijndaelBits;
			string riv = ao.RijndaelIV;
			// Any value other than the listed sizes selects index 0. That fires the change
			// handler, which writes "128" back into algoOptions, so an unknown stored size becomes
			// "128".
			if (tri.Equals ("128"))
				this.cbo3DESBits.SelectedIndex = 0;
			else if (tri.Equals ("192"))
				this.cbo3DESBits.SelectedIndex = 1;
			else
				this.cbo3DESBits.SelectedIndex = 0;

			if (ri.Equals ("128"))
				this.cboRijndaelBits.SelectedIndex = 0;
			else if (ri.Equals ("192"))
				this.cboRijndaelBits.SelectedIndex = 1;
			else if (ri.Equals ("256"))
				this.cboRijndaelBits.SelectedIndex = 2;
			else
				this.cboRijndaelBits.SelectedIndex = 0;

			if (riv.Equals ("128"))
				this.cboRijndaelBlock.SelectedIndex = 0;
			else if (riv.Equals ("192"))
				this.cboRijndaelBlock.SelectedIndex = 1;
			else if (riv.Equals ("256"))
				this.cboRijndaelBlock.SelectedIndex = 2;
			else
				this.cboRijndaelBlock.SelectedIndex = 0;
		}

		/// <summary>
		/// Writes the font only when one is set and each color only when it is not empty. It then
		/// has algoOptions persist its sizes and stores the separator as a one-character string.
		/// </summary>
		private void SaveOptions()
		{
			if (this.newFont != null)
				RegistryOpn.SerializeFont (this.newFont, Config.REG_FONT);
			if (this.newBgColor != Color.Empty)
				RegistryOpn.SerializeColor (Config.REG_BGCOLOR, this.newBgColor);
			if (this.newFgColor != Color.Empty)
				RegistryOpn.SerializeColor (Config.REG_FGCOLOR, this.newFgColor);

			// Algos
			this.algoOptions.SaveNewValues();

			// Dividing Hex
			RegistryOpn.SaveUserKey (Config.REG_DIVIDE_HEX, new string (dividingHex, 1));
		}

		private void RestoreDefaultFont()
		{
			// Also refreshes the name and size boxes so they show the default font.
			this.newFont = Config.DEFAULT_EDITOR_FONT;
			RefreshFontDescription (this.newFont);
		}

		private void cbo3DESBits_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The item text, such as "192", is stored as is; the combo boxes offer only "128" and
			// "192" for TripleDES and "128", "192" and "256" for Rijndael.
			this.algoOptions.TripleDesBits = this.cbo3DESBits.SelectedItem.ToString();
		}

		private void cboRijndaelBits_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.algoOptions.RijndaelBits = this.cboRijndaelBits.SelectedItem.ToString();
		}

		private void cboRijndaelBlock_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The block length choice is stored in the RijndaelIV property.
			this.algoOptions.RijndaelIV = this.cboRijndaelBlock.SelectedItem.ToString();
		}

		private void cboDividingHex_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// "[Space]" is the only item whose first character is not the separator, so it maps to
			// ' '; every other item is a single character and is used as is.
			string s = this.cboDividingHex.SelectedItem.ToString();
			if (s.Equals ("[Space]"))
				this.dividingHex = ' ';
			else
				this.dividingHex = s[0];
		}
		#endregion

	}
}

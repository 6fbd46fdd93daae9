/*
 * Hosts the main editor window: a rich text box for the document, a passphrase box, a shift
 * spinner, and the menus, toolbar and status bar that drive encryption, decryption and hashing.
 * Most handlers forward to one Commands object built with this form, and many controls are
 * internal so other classes in the assembly can reach them. The form itself keeps only the search
 * state, the status bar layout and which menu items are enabled. The constructor needs a strict
 * order: designer controls first, then Commands, then saved options, because SetSavedOptions calls
 * into Commands. On Load a registration check runs and may post a Close, and the action items
 * start disabled until the editor holds text.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using CSCryptoLib;

namespace NCrypt
{
	/// <summary>
	/// NCrypt's main form
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		#region WinForms stuff
		private System.Windows.Forms.MenuItem menuItem15;
		private System.Windows.Forms.ToolBar toolBar;
		private System.Windows.Forms.ToolBarButton btnCrypt;
		private System.Windows.Forms.ToolBarButton btnDecrypt;
		internal System.Windows.Forms.StatusBarPanel statusBarAction;
		internal System.Windows.Forms.StatusBarPanel statusBarHex;
		internal System.Windows.Forms.StatusBarPanel statusBarFile;
		internal System.Windows.Forms.StatusBarPanel statusBarMethod;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuFileNew;
		private System.Windows.Forms.MenuItem menuFileOpen;
		internal System.Windows.Forms.MenuItem menuFileSave;
		private System.Windows.Forms.MenuItem menuFileSaveAs;
		private System.Windows.Forms.MenuItem menuExit;
		private System.Windows.Forms.MenuItem menuEditCopy;
		private System.Windows.Forms.MenuItem menuEditPaste;
		private System.Windows.Forms.MenuItem menuEditDelete;
		private System.Windows.Forms.MenuItem menuEditSelectAll;
		private System.Windows.Forms.MenuItem menuEditSelectCopy;
		private System.Windows.Forms.MenuItem menuActionHex;
		private System.Windows.Forms.MenuItem menuTopFile;
		private System.Windows.Forms.MenuItem menuTopEdit;
		private System.Windows.Forms.MenuItem menuTopAction;
		private System.Windows.Forms.MenuItem menuTopHelp;
		private System.Windows.Forms.MenuItem menuEditCut;
		private System.Windows.Forms.MenuItem menuHelpAbout;
		private System.Windows.Forms.ToolTip toolTipPassphrase;
		private System.ComponentModel.IContainer components;
		internal System.Windows.Forms.OpenFileDialog openFileDialog;
		internal System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.Windows.Forms.ImageList imageList;
		internal System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.StatusBarPanel statusBarCount;
		internal System.Windows.Forms.MenuItem menuAlgoCaesar;
		internal System.Windows.Forms.MenuItem menuAlgoVigenere;
		internal System.Windows.Forms.MenuItem menuAlgoPlayfair;
		internal System.Windows.Forms.MenuItem menuAlgoTripleDES;
		internal System.Windows.Forms.TextBox txtChiave;
		private System.Windows.Forms.MenuItem menuActionCrypt;
		private System.Windows.Forms.MenuItem menuActionDecrypt;
		private System.Windows.Forms.MenuItem menuActionSep;
		private System.Windows.Forms.MenuItem menuActionHash;
		private System.Windows.Forms.MenuItem menuActionSep2;
		private System.Windows.Forms.MenuItem menuActionAlgo;
		internal System.Windows.Forms.MenuItem menuAlgoDES;
		private System.Windows.Forms.HelpProvider helpProvider;
		private System.Windows.Forms.MenuItem menuHelpHelp;
		private System.Windows.Forms.MenuItem menuItem2;
		internal System.Windows.Forms.MenuItem menuEditUndo;
		internal System.Windows.Forms.RichTextBox txtEditor;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuEditWordWrap;
		internal System.Windows.Forms.MenuItem menuAlgoEncryption;
		private System.Windows.Forms.MenuItem menuAlgoHashing;
		private System.Windows.Forms.ToolBarButton btnHash;
		internal System.Windows.Forms.MenuItem menuAlgoPolyalphabetic;
		internal System.Windows.Forms.MenuItem menuHashSHA1;
		internal System.Windows.Forms.MenuItem menuHashSHA256;
		internal System.Windows.Forms.MenuItem menuHashSHA384;
		internal System.Windows.Forms.MenuItem menuHashSHA512;
		internal System.Windows.Forms.MenuItem menuHashMD5;
		private System.Windows.Forms.ContextMenu popupEditMenu;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem menuPopupCut;
		private System.Windows.Forms.MenuItem menuPopupCopy;
		private System.Windows.Forms.MenuItem menuPopupPaste;
		private System.Windows.Forms.MenuItem menuPopupSelectAll;
		private System.Windows.Forms.MenuItem menuPopupSelectCopy;
		private System.Windows.Forms.MenuItem menuPopupDelete;
		internal System.Windows.Forms.MenuItem menuAlgoRijndael;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuHelpRegister;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuActionOptions;
		private System.Windows.Forms.MenuItem menuActionVerifyHash;
		private System.Windows.Forms.ToolBarButton btnVerifyHash;
		private System.Windows.Forms.MenuItem menuActionCompareHash;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuEditFind;
		private System.Windows.Forms.MenuItem menuEditFindAgain;
		#endregion
		#region WinForms controls' declaration
		/// <summary>
		/// Its upper bound is not set by the designer; the constructor sets it from Alfa.BetoLen
		/// once the controls exist.
		/// </summary>
		internal System.Windows.Forms.NumericUpDown txtShift;
		#endregion

		/// <summary>
		/// Created in the constructor after the saved options are applied; AlgorithmsOptions
		/// returns this same instance.
		/// </summary>
		public AlgoOptions algorithmOptions;
		private Commands command;
		/// <summary>
		/// Empty means no search has run yet, which keeps Find Again inert and disabled in the Edit
		/// menu popup.
		/// </summary>
		private string findWhat;
		/// <summary>
		/// Built by menuEditFind_Click from the dialog's check boxes and reused unchanged by every
		/// Find Again.
		/// </summary>
		private System.Windows.Forms.RichTextBoxFinds findFlags;
		private System.Windows.Forms.Button btnGenerate;
		private System.Windows.Forms.MenuItem menuHelpUpdates;

		/// <summary>
		/// Defines current main form
		/// </summary>
		public MainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Text = Config.APPNAME;
			// Commands receives this form, so it must be created after InitializeComponent and
			// before SetSavedOptions, which calls SetEncryptionChecks and SetHashChecks on it.
			command = new Commands(this);

			// The list is emptied before LoadIcons adds the four toolbar images, so image
			// positions 0 to 3 match the ImageIndex values given to the toolbar buttons.
			imageList.Images.Clear();
			LoadIcons();

			this.Text = Config.APPNAME;

			// algoritms
			SetSavedOptions();

			algorithmOptions = new AlgoOptions();
			// Sizes the file panel once at start-up; afterwards statusBar_Resize repeats it on
			// every resize.
			StatusbarResize();

			// Both are set so the Edit popup and Find Again can read findWhat.Length without a
			// null check.
			findWhat = "";
			findFlags = 0;

			// Caps the shift spinner at the length of the Alfa alphabet.
			txtShift.Maximum = Alfa.BetoLen;
		}
		/// <summary>
		/// Set txtEditor's fonts and colors and AlgoCheck 
		/// </summary>
		public void SetSavedOptions()
		{
			// The font is always taken from the registry, while the colours are applied only when
			// a saved value exists.
			txtEditor.Font = RegistryOpn.DeserializeFont(Config.REG_FONT);
			Color bgCol = RegistryOpn.DeserializeColor(Config.REG_BGCOLOR);
			Color fgCol = RegistryOpn.DeserializeColor(Config.REG_FGCOLOR);
			// Color.Empty stands for "nothing saved", so the designer's colours are kept in that
			// case.
			if(bgCol != Color.Empty) {
				txtEditor.BackColor = bgCol;
			}
			if(fgCol != Color.Empty) {
				txtEditor.ForeColor = fgCol;
			}
			// The saved encryption and hash choices restore the radio checks in the Algorithms
			// submenus.
			command.SetEncryptionChecks(RegistryOpn.GetSavedEncAlgo());
			command.SetHashChecks(RegistryOpn.GetSavedHashAlgo());
		}

		public AlgoOptions AlgorithmsOptions 
		{
			get { return algorithmOptions; }
		}
	
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed disposal releases the designer container. It owns the image list and
			// tool tip because they were created with this.components.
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
			this.components = new System.ComponentModel.Container();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.statusBarAction = new System.Windows.Forms.StatusBarPanel();
			this.statusBarHex = new System.Windows.Forms.StatusBarPanel();
			this.statusBarFile = new System.Windows.Forms.StatusBarPanel();
			this.statusBarMethod = new System.Windows.Forms.StatusBarPanel();
			this.statusBarCount = new System.Windows.Forms.StatusBarPanel();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuTopFile = new System.Windows.Forms.MenuItem();
			this.menuFileNew = new System.Windows.Forms.MenuItem();
			this.menuFileOpen = new System.Windows.Forms.MenuItem();
			this.menuFileSave = new System.Windows.Forms.MenuItem();
			this.menuFileSaveAs = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuExit = new System.Windows.Forms.MenuItem();
			this.menuTopEdit = new System.Windows.Forms.MenuItem();
			this.menuEditUndo = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuEditCut = new System.Windows.Forms.MenuItem();
			this.menuEditCopy = new System.Windows.Forms.MenuItem();
			this.menuEditPaste = new System.Windows.Forms.MenuItem();
			this.menuEditDelete = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuEditFind = new System.Windows.Forms.MenuItem();
			this.menuEditFindAgain = new System.Windows.Forms.MenuItem();
			this.menuItem15 = new System.Windows.Forms.MenuItem();
			this.menuEditSelectAll = new System.Windows.Forms.MenuItem();
			this.menuEditSelectCopy = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuEditWordWrap = new System.Windows.Forms.MenuItem();
			this.menuTopAction = new System.Windows.Forms.MenuItem();
			this.menuActionCrypt = new System.Windows.Forms.MenuItem();
			this.menuActionDecrypt = new System.Windows.Forms.MenuItem();
			this.menuActionSep = new System.Windows.Forms.MenuItem();
			this.menuActionHash = new System.Windows.Forms.MenuItem();
			this.menuActionCompareHash = new System.Windows.Forms.MenuItem();
			this.menuActionVerifyHash = new System.Windows.Forms.MenuItem();
			this.menuActionSep2 = new System.Windows.Forms.MenuItem();
			this.menuActionAlgo = new System.Windows.Forms.MenuItem();
			this.menuAlgoEncryption = new System.Windows.Forms.MenuItem();
			this.menuAlgoCaesar = new System.Windows.Forms.MenuItem();
			this.menuAlgoVigenere = new System.Windows.Forms.MenuItem();
			this.menuAlgoPlayfair = new System.Windows.Forms.MenuItem();
			this.menuAlgoPolyalphabetic = new System.Windows.Forms.MenuItem();
			this.menuAlgoDES = new System.Windows.Forms.MenuItem();
			this.menuAlgoTripleDES = new System.Windows.Forms.MenuItem();
			this.menuAlgoRijndael = new System.Windows.Forms.MenuItem();
			this.menuAlgoHashing = new System.Windows.Forms.MenuItem();
			this.menuHashSHA1 = new System.Windows.Forms.MenuItem();
			this.menuHashSHA256 = new System.Windows.Forms.MenuItem();
			this.menuHashSHA384 = new System.Windows.Forms.MenuItem();
			this.menuHashSHA512 = new System.Windows.Forms.MenuItem();
			this.menuHashMD5 = new System.Windows.Forms.MenuItem();
			this.menuActionHex = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuActionOptions = new System.Windows.Forms.MenuItem();
			this.menuTopHelp = new System.Windows.Forms.MenuItem();
			this.menuHelpHelp = new System.Windows.Forms.MenuItem();
			this.menuHelpRegister = new System.Windows.Forms.MenuItem();
			this.menuHelpUpdates = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuHelpAbout = new System.Windows.Forms.MenuItem();
			this.toolBar = new System.Windows.Forms.ToolBar();
			this.btnCrypt = new System.Windows.Forms.ToolBarButton();
			this.btnDecrypt = new System.Windows.Forms.ToolBarButton();
			this.btnHash = new System.Windows.Forms.ToolBarButton();
			this.btnVerifyHash = new System.Windows.Forms.ToolBarButton();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.toolTipPassphrase = new System.Windows.Forms.ToolTip(this.components);
			this.txtChiave = new System.Windows.Forms.TextBox();
			this.btnGenerate = new System.Windows.Forms.Button();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.txtEditor = new System.Windows.Forms.RichTextBox();
			this.popupEditMenu = new System.Windows.Forms.ContextMenu();
			this.menuPopupCut = new System.Windows.Forms.MenuItem();
			this.menuPopupCopy = new System.Windows.Forms.MenuItem();
			this.menuPopupPaste = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuPopupSelectAll = new System.Windows.Forms.MenuItem();
			this.menuPopupSelectCopy = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.menuPopupDelete = new System.Windows.Forms.MenuItem();
			this.txtShift = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.statusBarAction)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarHex)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarFile)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarMethod)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtShift)).BeginInit();
			this.SuspendLayout();
			// 
			// statusBar
			// 
			this.statusBar.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.statusBar.Location = new System.Drawing.Point(0, 429);
			this.statusBar.Name = "statusBar";
			this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						 this.statusBarAction,
																						 this.statusBarHex,
																						 this.statusBarFile,
																						 this.statusBarMethod,
																						 this.statusBarCount});
			this.statusBar.ShowPanels = true;
			this.statusBar.Size = new System.Drawing.Size(672, 22);
			this.statusBar.TabIndex = 0;
			this.statusBar.Text = "statusBar";
			this.statusBar.Resize += new System.EventHandler(this.statusBar_Resize);
			// 
			// statusBarAction
			// 
			this.statusBarAction.Text = "Ready.";
			// 
			// statusBarHex
			// 
			this.statusBarHex.MinWidth = 45;
			this.statusBarHex.Width = 45;
			// 
			// statusBarFile
			// 
			this.statusBarFile.MinWidth = 220;
			this.statusBarFile.Width = 250;
			// 
			// statusBarMethod
			// 
			this.statusBarMethod.MinWidth = 80;
			this.statusBarMethod.Text = "DES";
			// 
			// statusBarCount
			// 
			this.statusBarCount.MinWidth = 50;
			this.statusBarCount.Width = 80;
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuTopFile,
																					 this.menuTopEdit,
																					 this.menuTopAction,
																					 this.menuTopHelp});
			// 
			// menuTopFile
			// 
			this.menuTopFile.Index = 0;
			this.menuTopFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.menuFileNew,
																						this.menuFileOpen,
																						this.menuFileSave,
																						this.menuFileSaveAs,
																						this.menuItem4,
																						this.menuExit});
			this.menuTopFile.Text = "&File";
			// 
			// menuFileNew
			// 
			this.menuFileNew.Index = 0;
			this.menuFileNew.Text = "New";
			this.menuFileNew.Click += new System.EventHandler(this.menuFileNew_Click);
			// 
			// menuFileOpen
			// 
			this.menuFileOpen.Index = 1;
			this.menuFileOpen.Text = "Open...";
			this.menuFileOpen.Click += new System.EventHandler(this.menuFileOpen_Click);
			// 
			// menuFileSave
			// 
			this.menuFileSave.Enabled = false;
			this.menuFileSave.Index = 2;
			this.menuFileSave.Text = "Save";
			this.menuFileSave.Click += new System.EventHandler(this.menuFileSave_Click);
			// 
			// menuFileSaveAs
			// 
			this.menuFileSaveAs.Index = 3;
			this.menuFileSaveAs.Text = "Save as...";
			this.menuFileSaveAs.Click += new System.EventHandler(this.menuFileSaveAs_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 4;
			this.menuItem4.Text = "-";
			// 
			// menuExit
			// 
			this.menuExit.Index = 5;
			this.menuExit.Text = "E&xit";
			this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
			// 
			// menuTopEdit
			// 
			this.menuTopEdit.Index = 1;
			this.menuTopEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.menuEditUndo,
																						this.menuItem2,
																						this.menuEditCut,
																						this.menuEditCopy,
																						this.menuEditPaste,
																						this.menuEditDelete,
																						this.menuItem7,
																						this.menuEditFind,
																						this.menuEditFindAgain,
																						this.menuItem15,
																						this.menuEditSelectAll,
																						this.menuEditSelectCopy,
																						this.menuItem1,
																						this.menuEditWordWrap});
			this.menuTopEdit.Text = "&Edit";
			this.menuTopEdit.Popup += new System.EventHandler(this.menuTopEdit_Popup);
			// 
			// menuEditUndo
			// 
			this.menuEditUndo.Enabled = false;
			this.menuEditUndo.Index = 0;
			this.menuEditUndo.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
			this.menuEditUndo.Text = "Undo";
			this.menuEditUndo.Click += new System.EventHandler(this.menuEditUndo_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.Text = "-";
			// 
			// menuEditCut
			// 
			this.menuEditCut.Index = 2;
			this.menuEditCut.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			this.menuEditCut.Text = "Cut";
			this.menuEditCut.Click += new System.EventHandler(this.menuEditCut_Click);
			// 
			// menuEditCopy
			// 
			this.menuEditCopy.Index = 3;
			this.menuEditCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.menuEditCopy.Text = "Copy";
			this.menuEditCopy.Click += new System.EventHandler(this.menuEditCopy_Click);
			// 
			// menuEditPaste
			// 
			this.menuEditPaste.Index = 4;
			this.menuEditPaste.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			this.menuEditPaste.Text = "Paste";
			this.menuEditPaste.Click += new System.EventHandler(this.menuEditPaste_Click);
			// 
			// menuEditDelete
			// 
			this.menuEditDelete.Index = 5;
			this.menuEditDelete.Shortcut = System.Windows.Forms.Shortcut.Del;
			this.menuEditDelete.Text = "Delete";
			this.menuEditDelete.Click += new System.EventHandler(this.menuEditDelete_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 6;
			this.menuItem7.Text = "-";
			// 
			// menuEditFind
			// 
			this.menuEditFind.Index = 7;
			this.menuEditFind.Text = "Find...";
			this.menuEditFind.Click += new System.EventHandler(this.menuEditFind_Click);
			// 
			// menuEditFindAgain
			// 
			this.menuEditFindAgain.Index = 8;
			this.menuEditFindAgain.Shortcut = System.Windows.Forms.Shortcut.F3;
			this.menuEditFindAgain.Text = "Find Again";
			this.menuEditFindAgain.Click += new System.EventHandler(this.menuEditFindAgain_Click);
			// 
			// menuItem15
			// 
			this.menuItem15.Index = 9;
			this.menuItem15.Text = "-";
			// 
			// menuEditSelectAll
			// 
			this.menuEditSelectAll.Index = 10;
			this.menuEditSelectAll.Text = "Select All";
			this.menuEditSelectAll.Click += new System.EventHandler(this.menuEditSelectAll_Click);
			// 
			// menuEditSelectCopy
			// 
			this.menuEditSelectCopy.Index = 11;
			this.menuEditSelectCopy.Text = "Select All And Copy";
			this.menuEditSelectCopy.Click += new System.EventHandler(this.menuEditSelectCopy_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 12;
			this.menuItem1.Text = "-";
			// 
			// menuEditWordWrap
			// 
			this.menuEditWordWrap.Checked = true;
			this.menuEditWordWrap.Index = 13;
			this.menuEditWordWrap.Text = "Word Wrap";
			this.menuEditWordWrap.Click += new System.EventHandler(this.menuEditWordWrap_Click);
			// 
			// menuTopAction
			// 
			this.menuTopAction.Index = 2;
			this.menuTopAction.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.menuActionCrypt,
																						  this.menuActionDecrypt,
																						  this.menuActionSep,
																						  this.menuActionHash,
																						  this.menuActionCompareHash,
																						  this.menuActionVerifyHash,
																						  this.menuActionSep2,
																						  this.menuActionAlgo,
																						  this.menuActionHex,
																						  this.menuItem5,
																						  this.menuActionOptions});
			this.menuTopAction.Text = "&Action";
			this.menuTopAction.Popup += new System.EventHandler(this.menuTopAction_Popup);
			// 
			// menuActionCrypt
			// 
			this.menuActionCrypt.Index = 0;
			this.menuActionCrypt.Text = "&Crypt";
			this.menuActionCrypt.Click += new System.EventHandler(this.menuActionCrypt_Click);
			// 
			// menuActionDecrypt
			// 
			this.menuActionDecrypt.Index = 1;
			this.menuActionDecrypt.Text = "&Decrypt";
			this.menuActionDecrypt.Click += new System.EventHandler(this.menuActionDecrypt_Click);
			// 
			// menuActionSep
			// 
			this.menuActionSep.Index = 2;
			this.menuActionSep.Text = "-";
			// 
			// menuActionHash
			// 
			this.menuActionHash.Index = 3;
			this.menuActionHash.Text = "Hash";
			this.menuActionHash.Click += new System.EventHandler(this.menuActionHash_Click);
			// 
			// menuActionCompareHash
			// 
			this.menuActionCompareHash.Index = 4;
			this.menuActionCompareHash.Text = "Compare Hash With...";
			this.menuActionCompareHash.Click += new System.EventHandler(this.menuActionCompareHash_Click);
			// 
			// menuActionVerifyHash
			// 
			this.menuActionVerifyHash.Index = 5;
			this.menuActionVerifyHash.Text = "Verify Hash";
			this.menuActionVerifyHash.Click += new System.EventHandler(this.menuActionVerifyHash_Click);
			// 
			// menuActionSep2
			// 
			this.menuActionSep2.Index = 6;
			this.menuActionSep2.Text = "-";
			// 
			// menuActionAlgo
			// 
			this.menuActionAlgo.Index = 7;
			this.menuActionAlgo.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.menuAlgoEncryption,
																							this.menuAlgoHashing});
			this.menuActionAlgo.Text = "Algorithms";
			// 
			// menuAlgoEncryption
			// 
			this.menuAlgoEncryption.Index = 0;
			this.menuAlgoEncryption.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							   this.menuAlgoCaesar,
																							   this.menuAlgoVigenere,
																							   this.menuAlgoPlayfair,
																							   this.menuAlgoPolyalphabetic,
																							   this.menuAlgoDES,
																							   this.menuAlgoTripleDES,
																							   this.menuAlgoRijndael});
			this.menuAlgoEncryption.RadioCheck = true;
			this.menuAlgoEncryption.Text = "Encryption";
			this.menuAlgoEncryption.Click += new System.EventHandler(this.menuAlgoPolyalphabetic_Click);
			// 
			// menuAlgoCaesar
			// 
			this.menuAlgoCaesar.Index = 0;
			this.menuAlgoCaesar.RadioCheck = true;
			this.menuAlgoCaesar.Text = "Caesar";
			this.menuAlgoCaesar.Click += new System.EventHandler(this.menuAlgoCaesar_Click);
			// 
			// menuAlgoVigenere
			// 
			this.menuAlgoVigenere.Index = 1;
			this.menuAlgoVigenere.RadioCheck = true;
			this.menuAlgoVigenere.Text = "Vigenere";
			this.menuAlgoVigenere.Click += new System.EventHandler(this.menuAlgoVigenere_Click);
			// 
			// menuAlgoPlayfair
			// 
			this.menuAlgoPlayfair.Index = 2;
			this.menuAlgoPlayfair.RadioCheck = true;
			this.menuAlgoPlayfair.Text = "Playfair";
			this.menuAlgoPlayfair.Click += new System.EventHandler(this.menuAlgoPlayfair_Click);
			// 
			// menuAlgoPolyalphabetic
			// 
			this.menuAlgoPolyalphabetic.Index = 3;
			this.menuAlgoPolyalphabetic.Text = "Polyalphabetic";
			this.menuAlgoPolyalphabetic.Click += new System.EventHandler(this.menuAlgoPolyalphabetic_Click);
			// 
			// menuAlgoDES
			// 
			this.menuAlgoDES.Checked = true;
			this.menuAlgoDES.Index = 4;
			this.menuAlgoDES.RadioCheck = true;
			this.menuAlgoDES.Text = "DES";
			this.menuAlgoDES.Click += new System.EventHandler(this.menuAlgoDES_Click);
			// 
			// menuAlgoTripleDES
			// 
			this.menuAlgoTripleDES.Index = 5;
			this.menuAlgoTripleDES.Text = "Triple DES";
			this.menuAlgoTripleDES.Click += new System.EventHandler(this.menuTripleDES_Click);
			// 
			// menuAlgoRijndael
			// 
			this.menuAlgoRijndael.Index = 6;
			this.menuAlgoRijndael.Text = "Rijndael";
			this.menuAlgoRijndael.Click += new System.EventHandler(this.menuAlgoRijndael_Click);
			// 
			// menuAlgoHashing
			// 
			this.menuAlgoHashing.Index = 1;
			this.menuAlgoHashing.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.menuHashSHA1,
																							this.menuHashSHA256,
																							this.menuHashSHA384,
																							this.menuHashSHA512,
																							this.menuHashMD5});
			this.menuAlgoHashing.Text = "Hashing";
			// 
			// menuHashSHA1
			// 
			this.menuHashSHA1.Index = 0;
			this.menuHashSHA1.RadioCheck = true;
			this.menuHashSHA1.Text = "SHA1";
			this.menuHashSHA1.Click += new System.EventHandler(this.menuHashSHA1_Click);
			// 
			// menuHashSHA256
			// 
			this.menuHashSHA256.Checked = true;
			this.menuHashSHA256.Index = 1;
			this.menuHashSHA256.RadioCheck = true;
			this.menuHashSHA256.Text = "SHA256";
			this.menuHashSHA256.Click += new System.EventHandler(this.menuHashSHA256_Click);
			// 
			// menuHashSHA384
			// 
			this.menuHashSHA384.Index = 2;
			this.menuHashSHA384.RadioCheck = true;
			this.menuHashSHA384.Text = "SHA384";
			this.menuHashSHA384.Click += new System.EventHandler(this.menuHashSHA384_Click);
			// 
			// menuHashSHA512
			// 
			this.menuHashSHA512.Index = 3;
			this.menuHashSHA512.RadioCheck = true;
			this.menuHashSHA512.Text = "SHA512";
			this.menuHashSHA512.Click += new System.EventHandler(this.menuHashSHA512_Click);
			// 
			// menuHashMD5
			// 
			this.menuHashMD5.Index = 4;
			this.menuHashMD5.RadioCheck = true;
			this.menuHashMD5.Text = "MD5";
			this.menuHashMD5.Click += new System.EventHandler(this.menuHashMD5_Click);
			// 
			// menuActionHex
			// 
			this.menuActionHex.Checked = true;
			this.menuActionHex.Index = 8;
			this.menuActionHex.Text = "Hex";
			this.menuActionHex.Click += new System.EventHandler(this.menuActionHex_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 9;
			this.menuItem5.Text = "-";
			// 
			// menuActionOptions
			// 
			this.menuActionOptions.Index = 10;
			this.menuActionOptions.Text = "Options...";
			this.menuActionOptions.Click += new System.EventHandler(this.menuActionOptions_Click);
			// 
			// menuTopHelp
			// 
			this.menuTopHelp.Index = 3;
			this.menuTopHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.menuHelpHelp,
																						this.menuHelpRegister,
																						this.menuHelpUpdates,
																						this.menuItem3,
																						this.menuHelpAbout});
			this.menuTopHelp.Text = "&Help";
			// 
			// menuHelpHelp
			// 
			this.menuHelpHelp.Index = 0;
			this.menuHelpHelp.Text = "Help";
			this.menuHelpHelp.Click += new System.EventHandler(this.menuHelpHelp_Click);
			// 
			// menuHelpRegister
			// 
			this.menuHelpRegister.Index = 1;
			this.menuHelpRegister.Text = "Register";
			this.menuHelpRegister.Click += new System.EventHandler(this.menuHelpRegister_Click);
			// 
			// menuHelpUpdates
			// 
			this.menuHelpUpdates.Index = 2;
			this.menuHelpUpdates.Text = "Check for updates";
			this.menuHelpUpdates.Click += new System.EventHandler(this.menuHelpUpdates_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 3;
			this.menuItem3.Text = "-";
			// 
			// menuHelpAbout
			// 
			this.menuHelpAbout.Index = 4;
			this.menuHelpAbout.Text = "About";
			this.menuHelpAbout.Click += new System.EventHandler(this.menuHelpAbout_Click);
			// 
			// toolBar
			// 
			this.toolBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.btnCrypt,
																					   this.btnDecrypt,
																					   this.btnHash,
																					   this.btnVerifyHash});
			this.toolBar.ButtonSize = new System.Drawing.Size(36, 36);
			this.toolBar.Dock = System.Windows.Forms.DockStyle.None;
			this.toolBar.DropDownArrows = true;
			this.toolBar.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.toolBar.ImageList = this.imageList;
			this.toolBar.Location = new System.Drawing.Point(0, 0);
			this.toolBar.Name = "toolBar";
			this.toolBar.ShowToolTips = true;
			this.toolBar.Size = new System.Drawing.Size(672, 44);
			this.toolBar.TabIndex = 2;
			this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
			// 
			// btnCrypt
			// 
			this.btnCrypt.ImageIndex = 0;
			this.btnCrypt.ToolTipText = "Crypt Text";
			// 
			// btnDecrypt
			// 
			this.btnDecrypt.ImageIndex = 1;
			this.btnDecrypt.ToolTipText = "Decrypt Text";
			// 
			// btnHash
			// 
			this.btnHash.ImageIndex = 2;
			this.btnHash.ToolTipText = "Hash Text";
			// 
			// btnVerifyHash
			// 
			this.btnVerifyHash.ImageIndex = 3;
			this.btnVerifyHash.ToolTipText = "Verify Hash";
			// 
			// imageList
			// 
			this.imageList.ImageSize = new System.Drawing.Size(32, 32);
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// txtChiave
			// 
			this.txtChiave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.txtChiave.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.helpProvider.SetHelpKeyword(this.txtChiave, "Set Passphrase");
			this.helpProvider.SetHelpNavigator(this.txtChiave, System.Windows.Forms.HelpNavigator.Topic);
			this.helpProvider.SetHelpString(this.txtChiave, "");
			this.txtChiave.Location = new System.Drawing.Point(364, 12);
			this.txtChiave.MaxLength = 255;
			this.txtChiave.Name = "txtChiave";
			this.helpProvider.SetShowHelp(this.txtChiave, true);
			this.txtChiave.Size = new System.Drawing.Size(240, 21);
			this.txtChiave.TabIndex = 5;
			this.txtChiave.TabStop = false;
			this.txtChiave.Text = "";
			this.toolTipPassphrase.SetToolTip(this.txtChiave, "Insert passphrase here");
			// 
			// btnGenerate
			// 
			this.btnGenerate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnGenerate.BackColor = System.Drawing.SystemColors.Control;
			this.btnGenerate.CausesValidation = false;
			this.btnGenerate.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnGenerate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnGenerate.Location = new System.Drawing.Point(336, 12);
			this.btnGenerate.Name = "btnGenerate";
			this.btnGenerate.Size = new System.Drawing.Size(24, 21);
			this.btnGenerate.TabIndex = 7;
			this.btnGenerate.TabStop = false;
			this.btnGenerate.Text = "...";
			this.toolTipPassphrase.SetToolTip(this.btnGenerate, "Generate random passphrase");
			this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.DefaultExt = "txt";
			this.saveFileDialog.Filter = "Text files|*.txt|All files|*.*";
			this.saveFileDialog.Title = "Save file";
			// 
			// helpProvider
			// 
			this.helpProvider.HelpNamespace = "help\\NCryptHelp.chm";
			// 
			// txtEditor
			// 
			this.txtEditor.AllowDrop = true;
			this.txtEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtEditor.ContextMenu = this.popupEditMenu;
			this.txtEditor.DetectUrls = false;
			this.txtEditor.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtEditor.Location = new System.Drawing.Point(0, 44);
			this.txtEditor.Name = "txtEditor";
			this.txtEditor.Size = new System.Drawing.Size(672, 384);
			this.txtEditor.TabIndex = 1;
			this.txtEditor.Text = "";
			this.txtEditor.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtEditor_DragDrop);
			this.txtEditor.TextChanged += new System.EventHandler(this.txtEditor_TextChanged);
			this.txtEditor.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtEditor_DragEnter);
			// 
			// popupEditMenu
			// 
			this.popupEditMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.menuPopupCut,
																						  this.menuPopupCopy,
																						  this.menuPopupPaste,
																						  this.menuItem6,
																						  this.menuPopupSelectAll,
																						  this.menuPopupSelectCopy,
																						  this.menuItem10,
																						  this.menuPopupDelete});
			// 
			// menuPopupCut
			// 
			this.menuPopupCut.Index = 0;
			this.menuPopupCut.Text = "Cut";
			this.menuPopupCut.Click += new System.EventHandler(this.menuPopupCut_Click);
			// 
			// menuPopupCopy
			// 
			this.menuPopupCopy.Index = 1;
			this.menuPopupCopy.Text = "Copy";
			this.menuPopupCopy.Click += new System.EventHandler(this.menuPopupCopy_Click);
			// 
			// menuPopupPaste
			// 
			this.menuPopupPaste.Index = 2;
			this.menuPopupPaste.Text = "Paste";
			this.menuPopupPaste.Click += new System.EventHandler(this.menuPopupPaste_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 3;
			this.menuItem6.Text = "-";
			// 
			// menuPopupSelectAll
			// 
			this.menuPopupSelectAll.Index = 4;
			this.menuPopupSelectAll.Text = "Select All";
			this.menuPopupSelectAll.Click += new System.EventHandler(this.menuPopupSelectAll_Click);
			// 
			// menuPopupSelectCopy
			// 
			this.menuPopupSelectCopy.Index = 5;
			this.menuPopupSelectCopy.Text = "Select All And Copy";
			this.menuPopupSelectCopy.Click += new System.EventHandler(this.menuPopupSelectCopy_Click);
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 6;
			this.menuItem10.Text = "-";
			// 
			// menuPopupDelete
			// 
			this.menuPopupDelete.Index = 7;
			this.menuPopupDelete.Text = "Delete";
			this.menuPopupDelete.Click += new System.EventHandler(this.menuPopupDelete_Click);
			// 
			// txtShift
			// 
			this.txtShift.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.txtShift.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtShift.Location = new System.Drawing.Point(608, 12);
			this.txtShift.Name = "txtShift";
			this.txtShift.Size = new System.Drawing.Size(52, 21);
			this.txtShift.TabIndex = 6;
			this.txtShift.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(672, 451);
			this.Controls.Add(this.btnGenerate);
			this.Controls.Add(this.txtShift);
			this.Controls.Add(this.txtEditor);
			this.Controls.Add(this.txtChiave);
			this.Controls.Add(this.toolBar);
			this.Controls.Add(this.statusBar);
			this.HelpButton = true;
			this.Menu = this.mainMenu;
			this.MinimumSize = new System.Drawing.Size(638, 478);
			this.Name = "MainForm";
			this.Load += new System.EventHandler(this.MainForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.statusBarAction)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarHex)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarFile)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarMethod)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtShift)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		// File menu events' handler
		#region Event handlers
		/// <summary>
		/// Open Text file and load its content
		/// </summary>
		private void menuFileOpen_Click(object sender, System.EventArgs e)
		{
			command.FileOpen();
		}

		/// <summary>
		/// Save modified Text file
		/// </summary>
		private void menuFileSave_Click(object sender, System.EventArgs e)
		{
			command.FileSave();
		}

		/// <summary>
		/// Save modified Text file with a new file name
		/// </summary>
		private void menuFileSaveAs_Click(object sender, System.EventArgs e)
		{
			command.FileSaveAs();
		}

		/// <summary>
		/// Create a new empty file
		/// </summary>
		private void menuFileNew_Click(object sender, System.EventArgs e)
		{
			command.FileNew();
		}

		/// <summary>
		/// Exit from NCrypt
		/// </summary>
		private void menuExit_Click(object sender, System.EventArgs e)
		{
			this.Dispose();
		}

		/// <summary>
		/// Edit menu
		/// </summary>
		private void menuEditUndo_Click(object sender, System.EventArgs e)
		{
			command.Undo();
		}

		private void menuEditWordWrap_Click(object sender, System.EventArgs e)
		{
			// The check mark is the only state kept for word wrap, and the editor copies it on
			// each toggle.
			menuEditWordWrap.Checked = !menuEditWordWrap.Checked;
			txtEditor.WordWrap = menuEditWordWrap.Checked;
		}

		private void menuEditCut_Click(object sender, System.EventArgs e)
		{
			command.EditCut();
		}

		private void menuEditCopy_Click(object sender, System.EventArgs e)
		{
			command.EditCopy();
		}

		private void menuEditPaste_Click(object sender, System.EventArgs e)
		{
			command.EditPaste();
		}

		private void menuEditDelete_Click(object sender, System.EventArgs e)
		{
			// Replacing the selection with an empty string removes it. With no selection the text
			// is unchanged.
			txtEditor.SelectedText = "";
		}

		private void menuEditSelectCopy_Click(object sender, System.EventArgs e)
		{
			// SelectAll runs first, so SelectedText holds the whole document when it is copied.
			command.SelectAll();
			ClipboardUtils.Copy(txtEditor.SelectedText);
		}

		private void menuEditSelectAll_Click(object sender, System.EventArgs e)
		{
			command.SelectAll();
		}
		private void menuEditFind_Click(object sender, System.EventArgs e)
		{
			FindText f = new FindText();
			f.ShowDialog(this);
			// An empty search string leaves findWhat and findFlags as they were. The dialog's Find
			// Again request is still honoured below.
			if(f.What.Length > 0) {
				// Flags are rebuilt on each search, so an unchecked option from an earlier search
				// does not carry over.
				findFlags = 0;
				if(f.WholeWord) {
					if(f.MatchCase) {
						findFlags = RichTextBoxFinds.WholeWord | RichTextBoxFinds.MatchCase;
					} else {
						findFlags = RichTextBoxFinds.WholeWord;
					}
				}
				else if(f.MatchCase) {
					findFlags = RichTextBoxFinds.MatchCase;
				}
				findWhat = f.What;
				// The search starts at 0, unless the dialog's Find Again was pressed. A hit selects
				// the match, and Find Again continues from there.
				if(!f.FindAgain && Find(0) == -1) { // find from beginning
					MessageBox.Show(this, "Can't find " + findWhat, Config.APPNAME, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			// A Find Again from the dialog continues from the end of the current selection with
			// the stored findWhat. That may be the new text or, if nothing was typed, the previous
			// one.
			if(f.FindAgain) menuEditFindAgain_Click(sender, e);
		}

		private void menuEditFindAgain_Click(object sender, System.EventArgs e)
		{
			if(findWhat.Length > 0) {
				// Starting at the end of the selection skips the match that was just selected. For
				// example, a hit at 10 with length 4 makes the next search start at 14.
				int position = txtEditor.SelectionStart + txtEditor.SelectionLength; // find from the end of current selection
				if(Find(position) == -1) {
					MessageBox.Show(this, "No more occurences of " + findWhat, Config.APPNAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
					// Collapsing the selection leaves the caret at the old selection start. The
					// next Find Again then searches again from that point.
					txtEditor.SelectionLength = 0;
				}
			}
		}

		// Mono's RichTextBox.Find doesn't select the match it finds: select it here.
		private int Find(int start)
		{
			int found = txtEditor.Find(findWhat, start, findFlags);
			// The returned value is the match position, or -1 when nothing is found. Callers treat
			// -1 as "not found" and show a message.
			if(found >= 0) txtEditor.Select(found, findWhat.Length);
			return found;
		}

		/// <summary>
		/// Action menu
		/// </summary>
		private void menuActionCrypt_Click(object sender, System.EventArgs e)
		{
			// true selects encryption and false selects decryption. The toolbar handler uses the
			// same flag.
			command.Crypt(true);
		}

		private void menuActionDecrypt_Click(object sender, System.EventArgs e)
		{
			command.Crypt(false);
		}
		
		/// <summary>
		/// Algoritmhs menu
		/// </summary>
		private void menuAlgoCaesar_Click(object sender, System.EventArgs e)
		{
			// Commands receives the string passed here, not the menu text, for example "Des" for
			// the DES item and "TripleDes" for Triple DES.
			command.SetCurrentEncryptionAlgo("Caesar");
		}

		private void menuAlgoVigenere_Click(object sender, System.EventArgs e)
		{
			command.SetCurrentEncryptionAlgo("Vigenere");

		}

		private void menuAlgoPolyalphabetic_Click(object sender, System.EventArgs e)
		{
			command.SetCurrentEncryptionAlgo("Polyalphabetic");
		}

		private void menuAlgoPlayfair_Click(object sender, System.EventArgs e)
		{
			command.SetCurrentEncryptionAlgo("Playfair");
		}

		private void menuAlgoDES_Click(object sender, System.EventArgs e)
		{
			command.SetCurrentEncryptionAlgo("Des");
		}

		private void menuTripleDES_Click(object sender, System.EventArgs e)
		{
			command.SetCurrentEncryptionAlgo("TripleDes");
		}

		private void menuAlgoRijndael_Click(object sender, System.EventArgs e)
		{
			command.SetCurrentEncryptionAlgo("Rijndael");
		}
		
		private void menuHashSHA1_Click(object sender, System.EventArgs e)
		{
			// Each hash handler passes a five-character string with a single 1. Its position
			// follows the Hashing submenu order, SHA1 first and MD5 last.
			command.SetHashChecks("10000");
		}

		private void menuHashSHA256_Click(object sender, System.EventArgs e)
		{
			command.SetHashChecks("01000");
		}

		private void menuHashSHA384_Click(object sender, System.EventArgs e)
		{
			command.SetHashChecks("00100");
		}

		private void menuHashSHA512_Click(object sender, System.EventArgs e)
		{
			command.SetHashChecks("00010");
		}

		private void menuHashMD5_Click(object sender, System.EventArgs e)
		{
			command.SetHashChecks("00001");
		}
		
		private void menuActionHex_Click(object sender, System.EventArgs e)
		{
			// The toggled check is pushed into Commands.HexMode. The check and the status text are
			// then set from HexMode read back, so they follow whatever value Commands keeps.
			menuActionHex.Checked = !menuActionHex.Checked;
			command.HexMode = menuActionHex.Checked;
			if(command.HexMode) {
				// Panels[1] is statusBarHex, the second panel added to the status bar in
				// InitializeComponent.
				statusBar.Panels[1].Text = "Hex";
				menuActionHex.Checked = true;
			} else {
				statusBar.Panels[1].Text = "Text";
				menuActionHex.Checked = false;
			}
		}

		private void menuActionHash_Click(object sender, System.EventArgs e)
		{
			command.Hash();
		}

		private void menuActionOptions_Click(object sender, System.EventArgs e)
		{
			command.ShowOptions();
		}

		private void menuActionVerifyHash_Click(object sender, System.EventArgs e)
		{
			command.VerifyHash();
		}

		private void menuActionCompareHash_Click(object sender, System.EventArgs e)
		{
			// A null registry value falls back to the user's Personal folder. The dialog then
			// opens on text files, the first filter entry.
			string defaultDir = RegistryOpn.GetUserKey(Config.REG_DOCUMENTS_DIR);
			if(defaultDir == null) defaultDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			openFileDialog.InitialDirectory = defaultDir;
			openFileDialog.Filter = "txt files (*.txt)|*.txt|Ncrypt files (*.crypt)|*.crypt|All files (*.*)|*.*" ;
			openFileDialog.FilterIndex = 1;
			// RestoreDirectory puts the process working directory back after the dialog closes, so
			// browsing here does not change relative paths used elsewhere.
			openFileDialog.RestoreDirectory = true;

			if(openFileDialog.ShowDialog(this) == DialogResult.OK) {
				command.CompareHash(openFileDialog.FileName);
			}
		}

		/// <summary>
		/// Help menu
		/// </summary>
		private void menuHelpAbout_Click(object sender, System.EventArgs e)
		{
			Cursor oldCursor = this.Cursor;
			// The wait cursor covers building and showing the About box. The previous cursor comes
			// back once the modal dialog returns.
			this.Cursor = Cursors.WaitCursor;
			About about = new About();
			about.ShowDialog(this);
			this.Cursor = oldCursor;
		}

		private void menuHelpRegister_Click(object sender, System.EventArgs e)
		{
			RegisterForm rf = new RegisterForm(Config.APPLICATION);
			rf.ShowDialog(this);
			// A form shown with ShowDialog is not disposed when it closes, so it is released here.
			rf.Dispose();
		}

		private void menuHelpHelp_Click(object sender, System.EventArgs e)
		{
			// The path is built from the executable's folder. The F1 help provider instead uses
			// the relative HelpNamespace set in InitializeComponent.
			Help.ShowHelp (this, Path.Combine(Application.StartupPath, "help", "NCryptHelp.chm"));
		}
		
		/// <summary>
		/// Popup Text Edit menu 
		/// </summary>
		private void menuPopupCut_Click(object sender, System.EventArgs e)
		{
			command.EditCut();
		}

		private void menuPopupCopy_Click(object sender, System.EventArgs e)
		{
			command.EditCopy();
		}

		private void menuPopupPaste_Click(object sender, System.EventArgs e)
		{
			command.EditPaste();
		}

		private void menuPopupSelectAll_Click(object sender, System.EventArgs e)
		{
			command.SelectAll();
		}

		private void menuPopupSelectCopy_Click(object sender, System.EventArgs e)
		{
			command.SelectAll();
			ClipboardUtils.Copy(txtEditor.SelectedText);
		}

		private void menuPopupDelete_Click(object sender, System.EventArgs e)
		{
			txtEditor.SelectedText = "";
		}

		/// <summary>
		/// Application's toolbar click handlers
		/// </summary>
		private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Buttons are told apart by their ImageIndex, so changing a button's image index in
			// the designer also changes the command it runs.
			if(e.Button.ImageIndex == 0) {
				command.Crypt(true);
			} else if(e.Button.ImageIndex == 1) {
				command.Crypt(false);
			} else if(e.Button.ImageIndex == 2) {
				command.Hash();
			} else if(e.Button.ImageIndex == 3) {
				command.VerifyHash();
			}

		}

		/// <summary>
		/// Main form load handler
		/// </summary>
		private void MainForm_Load(object sender, System.EventArgs e)
		{
			// check register 
			SetConfiguration();
			// disable menus and buttons widout text
			menuActionCompareHash.Enabled = false;
			// These items start disabled. menuTopAction_Popup re-enables them each time the Action
			// menu opens while the editor has text.
			menuActionCrypt.Enabled = false;
			menuActionDecrypt.Enabled = false;
			menuActionHash.Enabled = false;
			menuActionVerifyHash.Enabled = false;
			// menuTopEdit_Popup enables Find Again once a search string exists.
			menuEditFindAgain.Enabled = false;
		}

		/// <summary>
		/// Editor's text changed handler
		/// </summary>
		private void txtEditor_TextChanged(object sender, System.EventArgs e)
		{
			// Any edit, including text set by code, marks the document modified.
			command.Modified = true;
			// Save becomes available only when a file name is already known. An untitled document
			// still needs Save As.
			if(command.CurrentFile.Length > 0) {
				menuFileSave.Enabled = true;
			}
			// The count panel shows the number of characters in the editor.
			statusBarCount.Text = String.Format("{0}", txtEditor.Text.Length);
		}

		/// <summary>
		/// Status bar resize event
		/// </summary>
		private void statusBar_Resize(object sender, System.EventArgs e)
		{
			StatusbarResize();
		}

		/// <summary>
		/// Popup Action menu handler
		/// </summary>
		private void menuTopAction_Popup(object sender, System.EventArgs e)
		{
			// The enabled state is recomputed on every popup, so these items always reflect the
			// editor's text at the moment the menu opens.
			if(txtEditor.Text.Length == 0) {
				menuActionCompareHash.Enabled = false;
				menuActionCrypt.Enabled = false;
				menuActionDecrypt.Enabled = false;
				menuActionHash.Enabled = false;
				menuActionVerifyHash.Enabled = false;
			} else {
				menuActionCompareHash.Enabled = true;
				menuActionCrypt.Enabled = true;
				menuActionDecrypt.Enabled = true;
				menuActionHash.Enabled = true;
				menuActionVerifyHash.Enabled = true;
			}
		}
		/// <summary>
		/// Popup Edit menu handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuTopEdit_Popup(object sender, System.EventArgs e)
		{
			// Paste is enabled only when ClipboardUtils reports pasteable content.
			if(ClipboardUtils.CanPaste()) {
				menuEditPaste.Enabled = true;
			} else {
				menuEditPaste.Enabled = false;
			}
			if(findWhat.Length > 0) {
				menuEditFindAgain.Enabled = true;
			} else {
				menuEditFindAgain.Enabled = false;
			}
		}

		/// <summary>
		/// Editor's dragdrop handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtEditor_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// See if the data is text
			if ( e.Data.GetDataPresent(DataFormats.Text) ) 
				// Yep. Allow it to be copied to us
				e.Effect = DragDropEffects.Copy ; 
			else
				// Nope. Inform the user
				e.Effect = DragDropEffects.None;		
		}

		private void txtEditor_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			int pos;
			string rightStr;

			// The dropped text goes in at the caret. For "abcd" with the caret at 2, dropping "XY"
			// gives "abXYcd". An empty drop changes nothing.
			string insertStr = e.Data.GetData(DataFormats.Text).ToString();
			if(insertStr.Length > 0) {
				pos = txtEditor.SelectionStart;
				rightStr = txtEditor.Text.Substring(pos);
				// The text is rebuilt through three whole-text assignments, so TextChanged can
				// fire more than once and the caret position is not kept.
				txtEditor.Text = txtEditor.Text.Substring(0, pos);
				txtEditor.Text += insertStr;
				txtEditor.Text += rightStr;
			}
		}

		private void txtEditor_DragLeave(object sender, System.Windows.Forms.DragEventArgs e)
		{
			string selectedText = txtEditor.SelectedText;
			if(selectedText.Length > 0) {
				// When a selection exists, a drag starts from it, allowing the drop target to copy
				// or move it.
				txtEditor.DoDragDrop(selectedText, DragDropEffects.Move | DragDropEffects.Copy); // string supports both copy and move operations
			}
		}
		#endregion

		/// <summary>
		/// Starts the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// STAThread on Main is required because the clipboard, drag-and-drop and common
			// dialogs used by this form need a single-threaded apartment.
			Application.Run(new MainForm());
		}

		/// <summary>
		/// Check if NCrypt is registered.
		/// </summary>
		private void SetConfiguration()
		{
			LiteLock.Lock l = new LiteLock.Lock(RegistryOpn.NCryptRegistryKey);
			// A registered user gets no dialog, and the Register item is disabled because there is
			// nothing left to enter.
			if(l.IsUserRegistered) {
				menuHelpRegister.Enabled = false;
				// There's nothing to do...
				return;
			}
			string body;
			RegistrationDialog dialog;
			// Modal stays true only for RegistrationNeeded and TrialExpired. In those states,
			// closing the dialog without registering closes the form and exits. The other states
			// only inform the user and then continue.
			bool modal = true;
			switch(l.RegState) {
				case LiteLock.RegistrationState.FirstTimeRun:
					modal = false;
					// On the first run the start date is recorded before the informational dialog
					// is shown.
					l.SaveFirstRunDate();
					body=string.Format(" This is the first day of a {0} days evaluation period.\r\n"+
						"  This program will run with all options as a trial.\r\n"+
						"  You may get the registration key from "+Config.SITE_URL+".\r\n"+
						" Thank you.", 30);			
					break;
				case LiteLock.RegistrationState.RegistrationNeeded:
					body = "Registration key is needed after evaluation period.\r\n"+
						"You may get a registration key from "+Config.SITE_URL+".\r\n";
					break;
				case LiteLock.RegistrationState.TrialExpired:
					body = "Evaluation period is expired.\r\n" +
						"You may get a registration key from " + Config.SITE_URL+".\r\n"+
						"Thank you.";
					break;
				case LiteLock.RegistrationState.TrialStillRunning:
					modal = false;
					short actDay = l.TrialRemaining;
					// remDay is 30 minus the value from TrialRemaining, so a value of 12 produces
					// a message naming day 12 with 18 days remaining.
					short remDay = (short)(30 - actDay);
					if(remDay == 0) {
						body=string.Format(" This program will run with all options as a trial for remaining {0} days.\r\n"+
							" You may get the registration key from "+Config.SITE_URL+".\r\n"+
							" Thank you.", remDay);
					} else {
						body=string.Format(" You are on day {0} of evaluation period.\r\n"+
							" This program will run with all options as a trial for remaining {1} days.\r\n"+
							" You may get the registration key from "+Config.SITE_URL+".\r\n"+
							" Thank you.", actDay, remDay);
					}

					break;
				default:
					// Any state not handled above throws out of the Load handler.
					throw new Exception("Unknown registration state");
			}
			dialog = new RegistrationDialog(Config.APPLICATION, body);
			dialog.ShowDialog();
			if (modal && !dialog.UserRegisteredNow) {
				// Close is posted instead of called because this runs inside the Load handler. The
				// form closes once Load has finished.
				BeginInvoke(new MethodInvoker(Close));
			}
		}
		/// <summary>
		/// Loads all the icons.
		/// </summary>
		private void LoadIcons()
		{
			string resDir = Application.StartupPath;
			string encIcon= Path.Combine(resDir, "res", "crypt.ico");
			string decIcon = Path.Combine(resDir, "res", "decrypt.ico");	
			string hashIcon = Path.Combine(resDir, "res", "hash.ico");	
			string verifyIcon = Path.Combine(resDir, "res", "verify.ico");	
			string appIcon = Path.Combine(resDir, "res", "ncrypt.ico");	

			// If any toolbar icon fails to load, the failure is traced and the process exits with
			// code 1. The form would otherwise show buttons with no images.
			try {
				imageList.Images.Add(Image.FromFile(encIcon)); 
				imageList.Images.Add(Image.FromFile(decIcon));
				imageList.Images.Add(Image.FromFile(hashIcon));
				imageList.Images.Add(Image.FromFile(verifyIcon));
			}
			catch(Exception e) {
				Trace.WriteLine("Error in loading icons: " + e.Message);
				Environment.Exit(1);
			}
			
			// The window icon is loaded outside the try block, so a missing application icon
			// throws out of the constructor instead of exiting.
			this.Icon = new Icon(appIcon);
		}
		/// <summary>
		/// Resize the statusbar.
		/// </summary>
		private void StatusbarResize()
		{
			// The bar is kept 8 pixels narrower than the form. The file panel takes whatever width
			// the other four panels leave.
			statusBar.Width = this.Size.Width - 8;
			int p1 = statusBarAction.Width;
			int p2 = statusBarCount.Width;
			int p4 = statusBarHex.Width;
			int p5 = statusBarMethod.Width;
			int wdt = statusBar.Width-(p1+p2+p4+p5);	// get the remaining space
			// For example, if the bar is 672 wide and the other panels total 325, the file panel
			// gets 347. If they total 500, the remaining 172 is below the 220 minimum, so the
			// panel stays at 220.
			if(wdt >= statusBarFile.MinWidth) {
				statusBarFile.Width = wdt;				// if available fill			
			} else {
				statusBarFile.Width = statusBarFile.MinWidth;	// otherwise stop filling	
			}
		}

		private void menuHelpUpdates_Click(object sender, System.EventArgs e)
		{
			command.CheckUpdates();
		}

		private void btnGenerate_Click(object sender, System.EventArgs e)
		{
			int pwdLen = txtChiave.Text.Length;
			// The generated passphrase matches the current passphrase length but is never shorter
			// than 8. An empty box gives 8 characters, and a 12-character one gives 12.
			if(pwdLen < 8) pwdLen = 8;
			txtChiave.Text = command.GenerateRandomPassword(pwdLen );
		}
	}
}

/*
 * Carries out the editor's menu commands against the controls of the owning MainForm: opening and
 * saving files, clipboard edits, single-level undo, coding and decoding the editor text, hashing
 * and hash comparison, and status bar updates. Most commands first call UndoableCommand, which
 * either snapshots the editor text before a change or disables Undo for commands that do not edit.
 * The chosen algorithms are kept as a bit string whose set bit picks currentMethod or
 * currentHashAlgo. SetEncryptionChecks and SetHashChecks keep the menu check marks in step with
 * that string and save it through RegistryOpn. Refresh rebuilds every status bar panel from the
 * editor text, the current file and the current method.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using Microsoft.Win32;

using AxsUtils;
using CSCryptoLib;

namespace NCrypt
{
	/// <summary>
	/// AppLogic functions
	/// </summary>
	public class Commands
	{
		// reference to the MainForm
		private MainForm parent;

		/// <summary>
		/// When true, Transform produces hex output with dividingHex between the values; when false
		/// it produces text output. Starts as true.
		/// </summary>
		private bool hexMode;
		/// <summary>
		/// Algorithm used by Crypt and shown in status panel 3; set through the property or by
		/// SetEncryptionChecks. Starts as DES.
		/// </summary>
		private SupportedEncryptionAlgo currentMethod;
		private SupportedHashAlgo currentHashAlgo;
		/// <summary>
		/// Set to true after each completed Crypt; inside this class only the property setter can
		/// clear it again.
		/// </summary>
		private bool isModified;
		/// <summary>
		/// Full path of the loaded or saved file, empty when there is none. Crypt appends or strips
		/// the .crypt suffix, and Refresh shows the path in panel 2.
		/// </summary>
		private string currentFile;
		/// <summary>
		/// Holds one snapshot of the editor text; Undo restores it once and then empties it.
		/// </summary>
		private UndoBuffer undo;
		/// <summary>
		/// Separator passed to the hex transform; read from the registry at construction and
		/// replaced by the Options dialog.
		/// </summary>
		private char dividingHex;

		/// <summary>
		/// Defaults are DES, MD5, hex mode on and no file; the hex separator is read from the
		/// registry only here.
		/// </summary>
		public Commands( MainForm mf )
		{
			undo = new UndoBuffer();
			currentMethod = SupportedEncryptionAlgo.DES;
			currentHashAlgo =  SupportedHashAlgo.Md5;
			parent = mf;
			hexMode = true;
			isModified = false;
			currentFile = "";
			SetDividingHex();
		}

		public string CurrentFile
		{
			get { return currentFile; }
		}

		public bool Modified
		{
			get { return isModified; }
			set { isModified = value; }
		}

		public bool HexMode
		{
			get { return hexMode; }
			set { hexMode = value; }
		}

		public SupportedEncryptionAlgo CurrentMethod
		{
			get { return currentMethod; }
			set { currentMethod = value; }
		}

		public SupportedHashAlgo CurrentHashAlgo
		{
			get { return currentHashAlgo; }
			set { currentHashAlgo = value; }
		}
		//*** METHODS
		public void Hash()
		{
			// Does nothing on empty text; otherwise it hashes the whole editor text with
			// currentHashAlgo and shows the result along with the algorithm's display name.
			if( parent.txtEditor.Text.Length > 0 )
			{
				HashForm hashForm = new HashForm( SupplyHashCode(), GetCurrentHashAlgo() );
				hashForm.ShowDialog();
			}
		}

		public void ShowOptions()
		{
			// Changes apply only when the dialog returns OK; Cancel leaves font, colors and hex
			// separator as they were.
			Options ao = new Options( parent.algorithmOptions );
			if( ao.ShowDialog( parent ) == DialogResult.OK )
			{
				parent.txtEditor.Font = ao.NewFont;
				parent.txtEditor.BackColor = ao.NewBgColor;
				parent.txtEditor.ForeColor = ao.NewFgColor;
				parent.txtEditor.Refresh();
				dividingHex = ao.DividingChar;
			}
		}

		// Coding and decoding methods
		public void Crypt( bool crypt )
		{
			// The editor text is snapshotted first, so Undo can bring back the text as it was
			// before the transform.
			UndoableCommand( true );
			// These five methods require a non-empty passphrase; Caesar and Playfair go on without
			// one.
			if( currentMethod == SupportedEncryptionAlgo.Vigenere 
				|| currentMethod == SupportedEncryptionAlgo.Polyalphabetic
				|| currentMethod == SupportedEncryptionAlgo.DES
				|| currentMethod == SupportedEncryptionAlgo.TripleDes
				|| currentMethod == SupportedEncryptionAlgo.Rijndael )
			{
				if( parent.txtChiave.Text.Length < 1 )
				{
					MessageBox.Show( parent, "You must supply a passphrase.",
						Config.APPNAME, MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}
			}
			
			// Empty editor text is left untouched and the status bar is not changed.
			if( parent.txtEditor.Text.Length > 0 )
			{
				parent.Cursor = Cursors.WaitCursor;
				parent.txtEditor.Cursor = Cursors.WaitCursor;
				
				StatusBarPanel status = parent.statusBar.Panels[0];

				if( crypt )
					status.Text = "NCrypt is coding...";
				else
					status.Text = "NCrypt is decoding...";
				
				// Replaces the whole editor text with its coded or decoded form; Transform decides
				// the key, shift and output format.
				parent.txtEditor.Text = this.Transform(crypt);
				
				if( crypt )
				{
					status.Text = "Text coded.";
					// Only a loaded or saved file gets the suffix: notes.txt becomes
					// notes.txt.crypt. Decoding removes the six characters of .crypt, turning it
					// back into notes.txt.
					if( currentFile.Length > 0 )
						currentFile += ".crypt";
				}
				else 
				{
					status.Text = "Text decoded.";
					if( currentFile.EndsWith(".crypt") )
						currentFile = currentFile.Substring( 0, currentFile.Length - 6 );
				}

				isModified = true;
				// The Save menu item is disabled after a transform, leaving Save As as the menu
				// route. The cursors return to fixed defaults, not to their earlier values.
				parent.menuFileSave.Enabled = false;
				parent.Cursor = Cursors.Default;
				parent.txtEditor.Cursor = Cursors.IBeam;
			}
		}

		public void CheckUpdates()
		{
			UpdatesForm win = new UpdatesForm();
			win.ShowDialog( parent );
		}

		// "File" menu methods
		public void FileNew()
		{
			UndoableCommand( true );
			// Asks before discarding only when the editor holds text; an empty editor is reset at
			// once.
			if( parent.txtEditor.Text.Length > 0 )
			{
				if( MessageBox.Show( parent, "Discard changes?", Config.APPNAME, 
					MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes )
				{
					Reset();
				}
			}
			else
				Reset();
		}
		
		public void FileOpen()
		{
			UndoableCommand( false );
			// Starts in the folder stored in the registry and falls back to the user's documents
			// folder when no value is stored.
			string initialDir = RegistryOpn.GetUserKey( Config.REG_DOCUMENTS_DIR );
			if( initialDir == null )
				initialDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal );
			
			parent.openFileDialog.InitialDirectory = initialDir;
			parent.openFileDialog.Filter = "txt files (*.txt)|*.txt|Ncrypt files (*.crypt)|*.crypt|All files (*.*)|*.*";
			parent.openFileDialog.FilterIndex = 1 ;
			parent.openFileDialog.RestoreDirectory = true ;

			if( parent.openFileDialog.ShowDialog( parent ) == DialogResult.OK )
			{
				Cursor oldCursor = parent.Cursor;
				parent.Cursor = Cursors.WaitCursor;
				string path = parent.openFileDialog.FileName;
				AxsUtils.FileManager file = FileManager.GetReference();
				string text = file.ReadFile( path );
				parent.Cursor = oldCursor;

				// Success is judged from the file manager's ErrorMessage after the read, not from
				// the returned text.
				if( file.ErrorMessage == "" )
				{
					parent.txtEditor.Text = text;
					parent.menuFileSave.Enabled = true;
					currentFile = path;
					// if the new directory is different from the one set in the registry
					string previousDirectory = parent.openFileDialog.InitialDirectory;
					string newDirectory =  file.GetPath( path );
					// The registry is written only when the folder changed, so the next Open
					// starts in the folder this file came from.
					if( ! previousDirectory.Equals( newDirectory ) )
						RegistryOpn.SaveUserKey( Config.REG_DOCUMENTS_DIR, newDirectory );
					Refresh();
				}
				else
					MessageBox.Show( parent, file.ErrorMessage,
						Config.APPNAME, MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
		}

		public void FileSave()
		{
			UndoableCommand( false );
			// Writes the editor text to currentFile without showing a dialog; a failure appears as
			// SaveFile's message box.
			SaveFile( currentFile );
			Refresh();
		}

		public void FileSaveAs()
		{
			UndoableCommand( false );
			string initialDir = RegistryOpn.GetUserKey( Config.REG_DOCUMENTS_DIR );
			if( initialDir == null )
				initialDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal );
			
			parent.saveFileDialog.InitialDirectory = initialDir;
			parent.saveFileDialog.Filter = "txt files (*.txt)|*.txt|Ncrypt files (*.crypt)|*.crypt|All files (*.*)|*.*";
			parent.saveFileDialog.FilterIndex = 2 ;
			parent.saveFileDialog.RestoreDirectory = true ;
			parent.saveFileDialog.AddExtension=true;
			
			// Preselects the filter from the current file's ending: txt gives filter 1, crypt
			// gives filter 2, anything else gives filter 3 (All files) with no extension added.
			// With no current file, filter 2 set above stays.
			if( currentFile.Length > 0 )
			{
				if( currentFile.EndsWith("txt") )
				{
					parent.saveFileDialog.FilterIndex = 1 ;
					parent.saveFileDialog.AddExtension = true;
				}
				else if( currentFile.EndsWith("crypt") )
				{
					parent.saveFileDialog.FilterIndex = 2 ;
					parent.saveFileDialog.AddExtension = true;
				}
				else
				{
					parent.saveFileDialog.FilterIndex = 3 ;
					parent.saveFileDialog.AddExtension = false;
				}

				parent.saveFileDialog.FileName = currentFile;
			}
			
			if( parent.saveFileDialog.ShowDialog( parent ) == DialogResult.OK )
			{
				// SaveFile returns nothing, so currentFile and the status panels are updated after
				// the call in every case.
				string realname = parent.saveFileDialog.FileName;
				SaveFile( realname );
				currentFile = realname;
				parent.statusBar.Panels[0].Text = "File saved.";
				parent.statusBar.Panels[2].Text = realname;
				// if the new directory is different from the one set in the registry
				string previousDirectory = parent.saveFileDialog.InitialDirectory;
				AxsUtils.FileManager file = FileManager.GetReference();
				string newDirectory =  file.GetPath( realname );
				if( ! previousDirectory.Equals( newDirectory ) )
					RegistryOpn.SaveUserKey( Config.REG_DOCUMENTS_DIR, newDirectory );
			}
		}
		
		// "Edit" menu methods
		public void EditCut()
		{
			// Snapshot first, then copy the selection to the clipboard, then delete it, so Undo
			// can bring the cut text back.
			UndoableCommand( true );
			EditCopy();
			parent.txtEditor.SelectedText = "";
			Refresh();
		}

		public void EditCopy()
		{
			ClipboardUtils.Copy(parent.txtEditor.SelectedText);
		}

		public void EditPaste()
		{
			Cursor oldCursor = parent.Cursor;
			parent.Cursor = Cursors.WaitCursor;
			UndoableCommand( true );
			// Replaces the current selection with the clipboard text, or inserts it at the caret
			// when nothing is selected.
			parent.txtEditor.SelectedText = ClipboardUtils.Get();
			parent.Cursor = oldCursor;
		}

		public void SelectAll()
		{
			// Selecting does not change the text, so Undo is disabled instead of taking a
			// snapshot.
			UndoableCommand( false );
			parent.txtEditor.SelectionStart = 0;
			parent.txtEditor.SelectionLength = parent.txtEditor.Text.Length;
		}

		public void Undo()
		{
			// Single-level undo: restoring empties the buffer and disables the menu item until the
			// next undoable command.
			if( undo.CanUndo ) 
			{
				parent.txtEditor.Text = undo.Buffer;
				undo.Buffer = "";
				parent.menuEditUndo.Enabled = false;
			}
			Refresh();
		}

		// status bar
		public void Refresh()
		{
			// check the length of the string currentFile
			string showFile = currentFile;
			// Long paths keep only their last 40 characters behind a [...] marker; a 50-character
			// path shows as [...] plus its final 40 characters, 45 characters in all.
			if( currentFile.Length > 40 )
			{
				showFile = currentFile.Substring( currentFile.Length - 40 );
				showFile = "[...]" + showFile;
			}

			parent.statusBar.Panels[0].Text = "Ready.";
			// Panel 1 shows the detected text format, panel 3 the algorithm name, panel 4 the
			// character count and panel 2 the file.
			parent.statusBar.Panels[1].Text = CheckHex();
			parent.statusBar.Panels[3].Text = GetCurrentEncryptionAlgo();
			parent.statusBar.Panels[4].Text = CountChars();
			parent.statusBar.Panels[2].Text = showFile;
		}

		public string SupplyHashCode()
		{
			string message = parent.txtEditor.Text;
			return SupplyHashCode( message );
		}

		/// <summary>
		/// Hashes the given string with the selected algorithm; the parameterless overload passes
		/// the editor text.
		/// </summary>
		public string SupplyHashCode( string message )
		{
			Hash hash = new Hash();
			hash.SetAlgorithm( currentHashAlgo );
			return hash.ComputeHash( message );
		}

		/// <summary>
		/// Draws one random byte at a time from the system cryptographic generator and keeps it
		/// only when Alfa.isInAlfa accepts it as a character (values 0 to 255). The loop runs until
		/// length characters have been accepted, so zero or a negative length returns an empty
		/// string.
		/// </summary>
		public string GenerateRandomPassword( int length )
		{
			string password = "";
			System.Security.Cryptography.RandomNumberGenerator rndAlfa =
				System.Security.Cryptography.RandomNumberGenerator.Create();
			byte[] rndByte = new byte[1];
			char c;
			int i = 0;
			while( i < length )
			{
				rndAlfa.GetBytes( rndByte );
				c = (char) rndByte[0];
				if( Alfa.isInAlfa( c ) )
				{
					password += c;
					i++;
				}
			}
			return password;
		}

		/// <summary>
		/// Maps a method name to one set bit of a seven-slot array and applies it; "Des", for
		/// example, sets index 4. Names are matched exactly, so an unknown name changes only the
		/// status label.
		/// </summary>
		public void SetCurrentEncryptionAlgo( string method )
		{
			parent.statusBarMethod.Text = method;

			BitArray ba = new BitArray( Config.NR_OF_CRYPTO_ALGO, false );

			if( method.Equals( "Caesar" ) )
			{
				ba[0] = true;
				this.SetEncryptionChecks( ba );
			}
			else if( method.Equals( "Vigenere" ) )
			{
				ba[1] = true;
				this.SetEncryptionChecks( ba );
			}
			else if( method.Equals( "Polyalphabetic" ) )
			{
				ba[2] = true;
				this.SetEncryptionChecks( ba );
			}
			else if( method.Equals( "Playfair" ) )
			{
				ba[3] = true;
				this.SetEncryptionChecks( ba );
			}
			else if( method.Equals( "Des" ) )
			{
				ba[4] = true;
				this.SetEncryptionChecks( ba );
			}
			else if( method.Equals( "Rijndael" ) )
			{
				ba[5] = true;
				this.SetEncryptionChecks( ba );
			}
			else if( method.Equals( "TripleDes" ) )
			{
				ba[6] = true;
				this.SetEncryptionChecks( ba );
			}
		}

		public string GetCurrentEncryptionAlgo()
		{
			// DES is the fallback name: any value not matched below, DES included, yields "DES".
			string method = "DES";

			if( currentMethod == SupportedEncryptionAlgo.Caesar )
			{
				method = "Caesar";
			}
			else if( currentMethod == SupportedEncryptionAlgo.Vigenere )
			{
				method = "Vigenere";
			}
			else if( currentMethod == SupportedEncryptionAlgo.Playfair )
			{
				method = "PlayFair";
			}
			else if( currentMethod == SupportedEncryptionAlgo.Polyalphabetic )
			{
				method = "Polyalphabetic";
			}
			else if( currentMethod == SupportedEncryptionAlgo.TripleDes )
			{
				method = "TripleDes";
			}
			else if( currentMethod == SupportedEncryptionAlgo.Rijndael )
			{
				method = "Rijndael";
			}
			return method;
		}

		private string GetCurrentHashAlgo()
		{
			// Maps the hash enum to the display name passed to the hash dialogs; values outside
			// the listed cases give "Unsupported".
			string hashAlgo = null;
			switch( currentHashAlgo )
			{
				case SupportedHashAlgo.Unknown:
					hashAlgo = "Unknown";
					break;
				case SupportedHashAlgo.Sha1:
					hashAlgo = "SHA1";
					break;
				case SupportedHashAlgo.Sha256:
					hashAlgo = "SHA256";
					break;
				case SupportedHashAlgo.Sha384:
					hashAlgo = "SHA384";
					break;
				case SupportedHashAlgo.Sha512:
					hashAlgo = "SHA512";
					break;
				case SupportedHashAlgo.Md5:
					hashAlgo = "MD5";
					break;
				default:
					hashAlgo = "Unsupported";
					break;
			}
			return hashAlgo;
		}

		/// <summary>
		/// Accepts the stored form, a string of 0 and 1 characters; "0000100", for example, selects
		/// DES.
		/// </summary>
		public void SetEncryptionChecks( string setter )
		{
			this.SetEncryptionChecks( this.StringToBitArray( setter ) );
		}

		public void SetEncryptionChecks( BitArray setter )
		{
			// Only an array of exactly NR_OF_CRYPTO_ALGO bits is applied. Each set bit checks its
			// menu item, sets currentMethod and enables or disables the key and shift inputs. If
			// several bits are set the last one wins; if none is set currentMethod keeps its old
			// value. The array is then saved to the registry.
			if( setter.Length == Config.NR_OF_CRYPTO_ALGO )
			{
				parent.menuAlgoCaesar.Checked = setter[ 0 ];
				if( setter[ 0 ] == true )
				{
					currentMethod = SupportedEncryptionAlgo.Caesar;
					parent.txtChiave.Enabled = false;
					parent.txtShift.Enabled = true;
				}

				parent.menuAlgoVigenere.Checked = setter[ 1 ];
				if( setter[ 1 ] == true )
				{
					currentMethod = SupportedEncryptionAlgo.Vigenere;
					parent.txtChiave.Enabled = true;
					parent.txtShift.Enabled = true;
				}

				parent.menuAlgoPolyalphabetic.Checked = setter[ 2 ];
				if( setter[ 2 ] == true )
				{
					currentMethod = SupportedEncryptionAlgo.Polyalphabetic;
					parent.txtChiave.Enabled = true;
					parent.txtShift.Enabled = true;
				}

				parent.menuAlgoPlayfair.Checked = setter[ 3 ];
				if( setter[ 3 ] == true )
				{
					currentMethod = SupportedEncryptionAlgo.Playfair;
					parent.txtChiave.Enabled = false;
					parent.txtShift.Enabled = false;
				}

				parent.menuAlgoDES.Checked = setter[ 4 ];
				if( setter[ 4 ] == true )
				{
					currentMethod = SupportedEncryptionAlgo.DES;
					parent.txtChiave.Enabled = true;
					parent.txtShift.Enabled = true;
				}

				parent.menuAlgoRijndael.Checked = setter[ 5 ];
				if( setter[ 5 ] == true )
				{
					currentMethod = SupportedEncryptionAlgo.Rijndael;
					parent.txtChiave.Enabled = true;
					parent.txtShift.Enabled = true;
				}

				parent.menuAlgoTripleDES.Checked = setter[ 6 ];
				if( setter[ 6 ] == true )
				{
					currentMethod = SupportedEncryptionAlgo.TripleDes;
					parent.txtChiave.Enabled = true;
					parent.txtShift.Enabled = true;
				}
				RegistryOpn.SaveEncAlgo( this.BitArrayToString( setter ) );
			}
			else
			{
				// Any other length falls back to DES with both inputs enabled, and nothing is
				// saved.
				parent.menuAlgoCaesar.Checked = false;
				parent.menuAlgoVigenere.Checked = false;
				parent.menuAlgoPolyalphabetic.Checked = false;
				parent.menuAlgoPlayfair.Checked = false;
				parent.menuAlgoDES.Checked = true;
				parent.menuAlgoRijndael.Checked = false;
				parent.menuAlgoTripleDES.Checked = false ;
				currentMethod = SupportedEncryptionAlgo.DES;
				parent.txtChiave.Enabled = true;
				parent.txtShift.Enabled = true;
				System.Diagnostics.Trace.WriteLine(
					"Incorrect SetEncryptionChecks Found: set to default DES" );
			}
			// Runs in both branches, so the status bar shows the method in effect.
			parent.statusBar.Panels[3].Text = GetCurrentEncryptionAlgo();
		}

		// hash globals
		public void SetHashChecks( string setter )
		{
			this.SetHashChecks( this.StringToBitArray( setter ) );
		}
		
		public void SetHashChecks( BitArray setter )
		{
			// Same scheme as SetEncryptionChecks with five bits, in the order SHA1, SHA256,
			// SHA384, SHA512, MD5; the last set bit chooses currentHashAlgo, and the array is
			// saved to the registry.
			if( setter.Length == Config.NR_OF_HASH_ALGO )
			{
				parent.menuHashSHA1.Checked = setter[ 0 ];
				if( setter[ 0 ] == true )
					currentHashAlgo = SupportedHashAlgo.Sha1;

				parent.menuHashSHA256.Checked = setter[ 1 ];
				if( setter[ 1 ] == true )
					currentHashAlgo = SupportedHashAlgo.Sha256;

				parent.menuHashSHA384.Checked = setter[ 2 ];
				if( setter[ 2 ] == true )
					currentHashAlgo = SupportedHashAlgo.Sha384;

				parent.menuHashSHA512.Checked = setter[ 3 ];
				if( setter[ 3 ] == true )
					currentHashAlgo = SupportedHashAlgo.Sha512;

				parent.menuHashMD5.Checked = setter[ 4 ];
				if( setter[ 4 ] == true )
					currentHashAlgo = SupportedHashAlgo.Md5;

				RegistryOpn.SaveHashAlgo( this.BitArrayToString( setter ) );
			}
			else
			{
				// A wrong length checks only the MD5 menu item and writes a trace message; nothing
				// is saved.
				parent.menuHashSHA1.Checked = false;
				parent.menuHashSHA256.Checked = false;
				parent.menuHashSHA384.Checked = false;
				parent.menuHashSHA512.Checked = false;
				parent.menuHashMD5.Checked = true;
				System.Diagnostics.Trace.WriteLine(
					"Incorrect SetHashChecks Found: set to default MD5" );
			}
		}

		public void VerifyHash()
		{
			if( parent.txtEditor.Text.Length > 0 )
			{
				// Opens the verification dialog only when there is text, passing this instance and
				// the current hash name.
				VerifyHashForm vhForm = new VerifyHashForm( parent, this, GetCurrentHashAlgo() );
				vhForm.ShowDialog( parent );
			}
		}

		public void CompareHash( string filePath )
		{
			// Hashes the editor text and the file's contents with the same new Hash instance and
			// compares the two strings exactly.
			IHash hasher = new Hash();
			string message = parent.txtEditor.Text;
			string localHash = hasher.ComputeHash( message );
			string hashTextFile = hasher.ComputeHashTextFile( filePath );
			if( localHash.Equals( hashTextFile ) )
				MessageBox.Show( parent, "File contents are equal (same hash).",
					Config.APPNAME , MessageBoxButtons.OK, MessageBoxIcon.Information );
			else
				MessageBox.Show( parent, "File contents are different (different hash).",
					Config.APPNAME , MessageBoxButtons.OK, MessageBoxIcon.Warning );
		}

		// ** Private methods
		private BitArray StringToBitArray( string iStr )
		{
			// Every character other than '0' becomes a set bit, so "0010000" sets index 2 only;
			// the result has one bit per character.
			BitArray arrBa = new BitArray(iStr.Length,false);

			short i = -1;
			foreach( char c in iStr )
			{
				if( c == '0' )
					arrBa[++i] = false;
				else
					arrBa[++i] = true;
			}
			return arrBa;
		}

		private string BitArrayToString( BitArray iBa )
		{
			// Inverse of StringToBitArray: bit i becomes character i, "1" when set and "0" when
			// clear.
			StringBuilder sb = new StringBuilder( iBa.Length );
			foreach( bool v in iBa )
			{
				if( v == true )
					sb.Append( "1" );
				else
					sb.Append( "0" );
			}
			return sb.ToString();
		}

		private void Reset()
		{
			// Clears the text, the file name and the status panels; panel 3 and the chosen
			// algorithms are kept.
			this.parent.txtEditor.Text = "";
			this.parent.statusBar.Panels[0].Text = "Ready.";
			this.parent.statusBar.Panels[1].Text = "Text";
			this.parent.statusBar.Panels[4].Text = "";
			this.parent.statusBar.Panels[2].Text = "";
			this.currentFile = "";
			this.parent.menuFileSave.Enabled = false;
		}
		
		private void SaveFile( string filename )
		{
			AxsUtils.FileManager fm = FileManager.GetReference();
			// FileManager returns false on failure and holds the reason in ErrorMessage, which is
			// shown to the user.
			if( ! fm.SaveFile( filename, parent.txtEditor.Text ) )
				MessageBox.Show( parent, fm.ErrorMessage, Config.APPNAME , MessageBoxButtons.OK, MessageBoxIcon.Warning );

		}

		private string CountChars()
		{
			string text = parent.txtEditor.Text;
			string mode = this.CheckHex();
			int lungTot = text.Length;

			// Counts in the detected format. In hex mode each value is two digits plus one
			// separator, so "AB CD EF" (8 characters) gives (7 / 3) + 1 = 3. In Base64 mode one
			// character is taken off the raw length.
			if( mode.Equals("HEX") )
				lungTot = ( (lungTot - 1) / 3 ) + 1;
			else if( mode.Equals("Base64") )
				lungTot--;
			
			return string.Format( "{0}", lungTot );
		}

		private string Transform( bool coding )
		{
			int shift;
			// Uses the shift box's text when it parses as an integer, otherwise its Value.
			if( ! int.TryParse( parent.txtShift.Text, out shift ) )
				shift = (int) parent.txtShift.Value;
			string cKey = parent.txtChiave.Text;
			string plainText = parent.txtEditor.Text;
			ICrypt tCryp = new Crypt();
			short keySize = 0;
			short ivSize = 0;
			// Key size comes from the options only for TripleDes and Rijndael, and IV size only
			// for Rijndael; every other method gets zero for both.
			if( currentMethod  == SupportedEncryptionAlgo.TripleDes )
				keySize = parent.AlgorithmsOptions.TripleDesBytes;
			else if( currentMethod  == SupportedEncryptionAlgo.Rijndael )
			{
				keySize = parent.AlgorithmsOptions.RijndaelBytes;
				ivSize = parent.AlgorithmsOptions.RijndaelIVBytes;
			}
			tCryp.SetParameters( shift, cKey, keySize, ivSize );
			// hexMode picks the output form; the hex form puts dividingHex between values.
			if( ! hexMode )
				return tCryp.TransformToText( plainText, currentMethod, coding );
			else
				return tCryp.TransformToHex( plainText, currentMethod, coding, dividingHex );
		}

		private string CheckHex() 
		{
			string ret = "???";
			string text = parent.txtEditor.Text;
			
			// A trailing = marks the text as Base64 with no further checks. Otherwise only the
			// first 5000 characters are tested for hex, which keeps the check short on long texts.
			if( text.EndsWith("=") )
			{
				ret = "Base64";
			}
			else
			{
				int lungTot = text.Length;
				if( lungTot > 5000 )
					text = text.Substring(0,5000);
				
				if( Hexer.isHex( text ) ) 
					ret = "HEX";
				else
					ret = "Text";
			}
			return ret;
		}

		private void UndoableCommand( bool undoable )
		{
			// true snapshots the editor text and enables Undo; false disables Undo but leaves the
			// old snapshot in the buffer.
			parent.menuEditUndo.Enabled = undoable;
			if( undoable ) 
			{
				undo.Buffer = parent.txtEditor.Text;
			}
		}

		// read registry
		private void SetDividingHex()
		{
			// Only the first character of the stored value is used; with no stored value a space
			// is the separator.
			string hexChar = RegistryOpn.GetUserKey( Config.REG_DIVIDE_HEX );
			if( hexChar != null )
				dividingHex = hexChar[0];
			else
				dividingHex = ' ';
		}
	}
}

// Stand-in for the AxsUtils library, which can't be had: only the members NCrypt calls.
using System;
using System.IO;
using System.Text;

namespace AxsUtils
{
	/// <summary>
	/// Reads and saves UTF-8 text files; ErrorMessage is "" after a success,
	/// else the message of what went wrong.
	/// </summary>
	public class FileManager
	{
		private static readonly FileManager reference = new FileManager();
		private string errorMessage = "";

		public static FileManager GetReference()
		{
			return reference;
		}

		public string ErrorMessage
		{
			get { return errorMessage; }
		}

		public string ReadFile( string path )
		{
			try
			{
				string text = File.ReadAllText( path, Encoding.UTF8 );
				errorMessage = "";
				return text;
			}
			catch( Exception e )
			{
				errorMessage = e.Message;
				return "";
			}
		}

		public string GetPath( string path )
		{
			return Path.GetDirectoryName( path );
		}

		public bool SaveFile( string path, string text )
		{
			try
			{
				File.WriteAllText( path, text );
				errorMessage = "";
				return true;
			}
			catch( Exception e )
			{
				errorMessage = e.Message;
				return false;
			}
		}
	}
}

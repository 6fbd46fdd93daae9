// Stand-in for the CSCryptoLib library, which can't be had: only the members NCrypt calls.
using System;
using System.Text;

namespace CSCryptoLib
{
	/// <summary>
	/// The hex form of the ciphers: two-digit hex numbers with one separator
	/// character between them ("4F 2A 11").
	/// </summary>
	public class Hexer
	{
		/// <summary>
		/// True for the hex form, whatever its separator (any character but a hex digit).
		/// A trailing partial group (the text may be cut anywhere) is accepted
		/// when it begins like a group.
		/// </summary>
		public static bool isHex( string text )
		{
			if( text == null || text.Length < 2 )
				return false;
			char separator = text.Length > 2 ? text[2] : ' ';
			if( Uri.IsHexDigit( separator ) )
				return false;
			for( int i = 0; i < text.Length; i++ )
			{
				if( i % 3 == 2 ? text[i] != separator : ! Uri.IsHexDigit( text[i] ) )
					return false;
			}
			return true;
		}

		internal static string BytesToHex( byte[] bytes, char separator )
		{
			StringBuilder sb = new StringBuilder( bytes.Length * 3 );
			for( int i = 0; i < bytes.Length; i++ )
			{
				if( i > 0 )
					sb.Append( separator );
				sb.Append( bytes[i].ToString( "X2" ) );
			}
			return sb.ToString();
		}

		/// <summary>
		/// The bytes of complete hex text, or null if it isn't.
		/// </summary>
		internal static byte[] HexToBytes( string text )
		{
			if( text.Length % 3 != 2 || ! isHex( text ) )
				return null;
			byte[] bytes = new byte[ text.Length / 3 + 1 ];
			for( int i = 0; i < bytes.Length; i++ )
				bytes[i] = Convert.ToByte( text.Substring( 3 * i, 2 ), 16 );
			return bytes;
		}
	}
}

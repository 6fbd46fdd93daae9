// Stand-in for the CSCryptoLib library, which can't be had: only the members NCrypt calls.
using System;
using System.Security.Cryptography;
using System.Text;

namespace CSCryptoLib
{
	public enum SupportedEncryptionAlgo
	{
		Caesar,
		Vigenere,
		Polyalphabetic,
		Playfair,
		DES,
		Rijndael,
		TripleDes
	}

	public interface ICrypt
	{
		void SetParameters( int shift, string key, short keySize, short ivSize );
		string TransformToText( string text, SupportedEncryptionAlgo algo, bool coding );
		string TransformToHex( string text, SupportedEncryptionAlgo algo, bool coding, char separator );
	}

	/// <summary>
	/// Codes and decodes UTF-8 text. The classic ciphers (Caesar, Vigenere, Polyalphabetic,
	/// Playfair) give text; DES, Triple DES and Rijndael (CBC, PKCS7) give Base64, with key
	/// and IV derived from the passphrase by Rfc2898DeriveBytes (fixed salt, 1000 rounds).
	/// Failures come back as a string starting with "Error".
	/// </summary>
	public class Crypt : ICrypt
	{
		private const string Square = "ABCDEFGHIKLMNOPQRSTUVWXYZ";
		private static readonly byte[] Salt = Encoding.ASCII.GetBytes( "NCrypt stand-in salt" );
		// throws on bytes that aren't UTF-8, as decoding with a wrong passphrase mostly gives
		private static readonly Encoding Utf8 = new UTF8Encoding( false, true );

		private int shift;
		private string key = "";
		private short keySize;
		private short ivSize;

		public void SetParameters( int shift, string key, short keySize, short ivSize )
		{
			this.shift = shift;
			this.key = key;
			this.keySize = keySize;
			this.ivSize = ivSize;
		}

		public string TransformToText( string text, SupportedEncryptionAlgo algo, bool coding )
		{
			try
			{
				if( ! IsBlock( algo ) )
					return Classic( text, algo, coding );
				if( coding )
					return Convert.ToBase64String( Block( Utf8.GetBytes( text ), algo, true ) );
				return Utf8.GetString( Block( Convert.FromBase64String( text ), algo, false ) );
			}
			catch( FormatException )
			{
				return "Error: the text is not Base64.";
			}
			catch( Exception e )
			{
				return Failure( coding, e );
			}
		}

		public string TransformToHex( string text, SupportedEncryptionAlgo algo, bool coding, char separator )
		{
			try
			{
				if( coding )
				{
					byte[] data = IsBlock( algo ) ? Block( Utf8.GetBytes( text ), algo, true )
						: Utf8.GetBytes( Classic( text, algo, true ) );
					return Hexer.BytesToHex( data, separator );
				}
				byte[] bytes = Hexer.HexToBytes( text );
				if( bytes == null )
					return "Error: the text is not hex.";
				if( IsBlock( algo ) )
					return Utf8.GetString( Block( bytes, algo, false ) );
				return Classic( Utf8.GetString( bytes ), algo, false );
			}
			catch( Exception e )
			{
				return Failure( coding, e );
			}
		}

		private static string Failure( bool coding, Exception e )
		{
			if( coding )
				return "Error: coding failed (" + e.Message + ")";
			return "Error: wrong passphrase or damaged data (" + e.Message + ")";
		}

		private static bool IsBlock( SupportedEncryptionAlgo algo )
		{
			return algo == SupportedEncryptionAlgo.DES || algo == SupportedEncryptionAlgo.TripleDes
				|| algo == SupportedEncryptionAlgo.Rijndael;
		}

		private static int Mod( int x, int n )
		{
			return ( x % n + n ) % n;
		}

		private string Classic( string text, SupportedEncryptionAlgo algo, bool coding )
		{
			if( algo == SupportedEncryptionAlgo.Playfair )
				return Playfair( text, coding );

			int n = Alfa.BetoLen;
			string mixed = algo == SupportedEncryptionAlgo.Polyalphabetic ? MixedAlfa() : null;
			StringBuilder sb = new StringBuilder( text.Length );
			int i = 0;
			foreach( char c in text )
			{
				if( ! Alfa.isInAlfa( c ) )
				{
					sb.Append( c );
					continue;
				}
				if( algo == SupportedEncryptionAlgo.Polyalphabetic )
				{
					// mixed alphabet, offset shift + position
					if( coding )
						sb.Append( mixed[ Mod( Alfa.IndexOf( c ) + shift + i, n ) ] );
					else
						sb.Append( Alfa.At( Mod( mixed.IndexOf( c ) - shift - i, n ) ) );
				}
				else
				{
					int move = shift;
					if( algo == SupportedEncryptionAlgo.Vigenere && key.Length > 0 )
						move += Alfa.IndexOf( key[ i % key.Length ] );
					sb.Append( Alfa.At( Mod( Alfa.IndexOf( c ) + ( coding ? move : -move ), n ) ) );
				}
				i++;
			}
			return sb.ToString();
		}

		// the key's distinct Alfa characters, then the rest of Alfa
		private string MixedAlfa()
		{
			StringBuilder sb = new StringBuilder( Alfa.BetoLen );
			foreach( char c in key )
			{
				if( Alfa.isInAlfa( c ) && sb.ToString().IndexOf( c ) < 0 )
					sb.Append( c );
			}
			for( int i = 0; i < Alfa.BetoLen; i++ )
			{
				if( sb.ToString().IndexOf( Alfa.At( i ) ) < 0 )
					sb.Append( Alfa.At( i ) );
			}
			return sb.ToString();
		}

		// classic unkeyed 5x5 square; letters only, J as I, doubles split and odd end padded with X
		private static string Playfair( string text, bool coding )
		{
			StringBuilder letters = new StringBuilder();
			foreach( char c in text.ToUpperInvariant() )
			{
				if( c >= 'A' && c <= 'Z' )
					letters.Append( c == 'J' ? 'I' : c );
			}

			int step = coding ? 1 : 4;
			StringBuilder sb = new StringBuilder();
			int i = 0;
			while( i < letters.Length )
			{
				char a = letters[i];
				char b = i + 1 < letters.Length ? letters[i + 1] : 'X';
				if( coding && a == b )
				{
					b = 'X';
					i++;
				}
				else
					i += 2;

				int pa = Square.IndexOf( a );
				int pb = Square.IndexOf( b );
				int ra = pa / 5, ca = pa % 5, rb = pb / 5, cb = pb % 5;
				if( ra == rb )
				{
					sb.Append( Square[ ra * 5 + ( ca + step ) % 5 ] );
					sb.Append( Square[ rb * 5 + ( cb + step ) % 5 ] );
				}
				else if( ca == cb )
				{
					sb.Append( Square[ ( ra + step ) % 5 * 5 + ca ] );
					sb.Append( Square[ ( rb + step ) % 5 * 5 + cb ] );
				}
				else
				{
					sb.Append( Square[ ra * 5 + cb ] );
					sb.Append( Square[ rb * 5 + ca ] );
				}
			}
			return sb.ToString();
		}

		private byte[] Block( byte[] data, SupportedEncryptionAlgo algo, bool coding )
		{
			SymmetricAlgorithm alg;
			int keyLength = keySize;
			if( algo == SupportedEncryptionAlgo.DES )
			{
				alg = DES.Create();
				keyLength = 8;
			}
			else if( algo == SupportedEncryptionAlgo.TripleDes )
				alg = TripleDES.Create();
			else
			{
				alg = new RijndaelManaged();
				alg.BlockSize = ivSize * 8;
			}

			using( alg )
			using( Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes( key, Salt, 1000 ) )
			{
				alg.Mode = CipherMode.CBC;
				alg.Padding = PaddingMode.PKCS7;
				alg.Key = derive.GetBytes( keyLength );
				alg.IV = derive.GetBytes( alg.BlockSize / 8 );
				using( ICryptoTransform t = coding ? alg.CreateEncryptor() : alg.CreateDecryptor() )
					return t.TransformFinalBlock( data, 0, data.Length );
			}
		}
	}
}

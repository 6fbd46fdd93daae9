// Stand-in for the CSCryptoLib library, which can't be had: only the members NCrypt calls.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CSCryptoLib
{
	public enum SupportedHashAlgo
	{
		Unknown,
		Sha1,
		Sha256,
		Sha384,
		Sha512,
		Md5
	}

	public interface IHash
	{
		void SetAlgorithm( SupportedHashAlgo a );
		string ComputeHash( string text );
		string ComputeHashTextFile( string path );
	}

	/// <summary>
	/// Digests of UTF-8 text as uppercase hex without separators; MD5 until SetAlgorithm.
	/// </summary>
	public class Hash : IHash
	{
		private SupportedHashAlgo algorithm = SupportedHashAlgo.Md5;

		public void SetAlgorithm( SupportedHashAlgo a )
		{
			algorithm = a;
		}

		public string ComputeHash( string text )
		{
			HashAlgorithm hasher = Create();
			if( hasher == null )
				return "Error: unsupported hash algorithm.";
			using( hasher )
			{
				byte[] digest = hasher.ComputeHash( Encoding.UTF8.GetBytes( text ) );
				return BitConverter.ToString( digest ).Replace( "-", "" );
			}
		}

		public string ComputeHashTextFile( string path )
		{
			string text;
			try
			{
				text = File.ReadAllText( path, Encoding.UTF8 );
			}
			catch( Exception e )
			{
				return "Error: " + e.Message;
			}
			return ComputeHash( text );
		}

		private HashAlgorithm Create()
		{
			switch( algorithm )
			{
				case SupportedHashAlgo.Sha1:
					return SHA1.Create();
				case SupportedHashAlgo.Sha256:
					return SHA256.Create();
				case SupportedHashAlgo.Sha384:
					return SHA384.Create();
				case SupportedHashAlgo.Sha512:
					return SHA512.Create();
				case SupportedHashAlgo.Md5:
					return MD5.Create();
				default:
					return null;
			}
		}
	}
}

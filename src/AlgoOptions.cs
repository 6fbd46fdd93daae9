/*
 * Keeps the Triple DES and Rijndael key lengths and the Rijndael IV length as bit counts in the
 * user's registry settings. Setters only stage a value; getters always read the registry, so a
 * staged value appears only after SaveNewValues writes all three.
 */
using System;

namespace NCrypt
{
	/// <summary>
	/// Key and block lengths of Triple DES and Rijndael, in bits, as saved in the registry;
	/// the lengths chosen in Options are kept until SaveNewValues writes them
	/// </summary>
	public class AlgoOptions
	{
		private string tripleDesBits;
		private string rijndaelBits;
		private string rijndaelIV;

		/// <summary>
		/// Starting from the saved values lets SaveNewValues rewrite untouched lengths unchanged.
		/// </summary>
		public AlgoOptions()
		{
			tripleDesBits = ReadBits( Config.REG_TRIPLEDES_BITS );
			rijndaelBits = ReadBits( Config.REG_RIJNDAEL_BITS );
			rijndaelIV = ReadBits( Config.REG_RIJNDAEL_IV );
		}

		public string TripleDesBits
		{
			get { return ReadBits( Config.REG_TRIPLEDES_BITS ); }
			set { tripleDesBits = value; }
		}

		public string RijndaelBits
		{
			get { return ReadBits( Config.REG_RIJNDAEL_BITS ); }
			set { rijndaelBits = value; }
		}

		public string RijndaelIV
		{
			get { return ReadBits( Config.REG_RIJNDAEL_IV ); }
			set { rijndaelIV = value; }
		}

		public short TripleDesBytes
		{
			// Bits to bytes, e.g. "192" gives 24; short.Parse throws on non-numeric text.
			get { return (short)( short.Parse( TripleDesBits ) / 8 ); }
		}

		public short RijndaelBytes
		{
			get { return (short)( short.Parse( RijndaelBits ) / 8 ); }
		}

		public short RijndaelIVBytes
		{
			get { return (short)( short.Parse( RijndaelIV ) / 8 ); }
		}

		public void SaveNewValues()
		{
			RegistryOpn.SaveUserKey( Config.REG_TRIPLEDES_BITS, tripleDesBits );
			RegistryOpn.SaveUserKey( Config.REG_RIJNDAEL_BITS, rijndaelBits );
			RegistryOpn.SaveUserKey( Config.REG_RIJNDAEL_IV, rijndaelIV );
		}

		private string ReadBits( string name )
		{
			string bits = RegistryOpn.GetUserKey( name );
			// An absent or empty setting counts as 128 bits.
			if( bits == null )
				return "128";
			return bits;
		}
	}
}

// Stand-in for the CSCryptoLib library, which can't be had: only the members NCrypt calls.
namespace CSCryptoLib
{
	/// <summary>
	/// The alphabet the classic ciphers move within: the printable ASCII characters
	/// from '!' (33) to '~' (126). The space is left out, so that the passwords
	/// Commands.GenerateRandomPassword draws from it hold no spaces; spaces, like
	/// every character outside it, are left as they are by the ciphers.
	/// </summary>
	public class Alfa
	{
		private const char First = '!';
		private const char Last = '~';

		public static int BetoLen
		{
			get { return Last - First + 1; }
		}

		public static bool isInAlfa( char c )
		{
			return c >= First && c <= Last;
		}

		internal static int IndexOf( char c )
		{
			return c - First;
		}

		internal static char At( int i )
		{
			return (char) ( First + i );
		}
	}
}

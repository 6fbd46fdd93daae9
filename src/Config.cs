/*
 * Holds application-wide settings read by the other classes: how many encryption and hash
 * algorithms there are, the display name and version strings, the resource folder, the default
 * editor colors and font, and the names of the registry values where settings are stored. Every
 * member is a constant or a static readonly field, so none of them can be reassigned at run time.
 */
using System.Drawing;
using LiteLock;

namespace NCrypt
{
	/// <summary>
	/// Static class that contains config data about the Application
	/// Is a static class -> no need to create instances of this class
	/// </summary>
	public class Config
	{
		/// <summary>
		/// Must equal the seven bit positions SetEncryptionChecks reads; NR_OF_HASH_ALGO must equal
		/// the five SetHashChecks reads. Arrays of any other length are rejected there.
		/// </summary>
		public const short NR_OF_CRYPTO_ALGO = 7;
		public const short NR_OF_HASH_ALGO = 5;

		public static readonly string APPNAME 						= "NCrypt TX";
		public static readonly string APPVERSION 					= "v1.6";
		public static readonly string BUILD							= "10021";
		public static readonly string ASSEMBLY_VERSION 				= "1.6.10021";
		public static readonly string RESOURCE_PATH 				= "res\\";
		public static readonly string SITE_URL 						= "http://www.garreza.example/ncrypt";
        
		/// <summary>
		/// Built once, when the class is first used, from the display name, the site address and
		/// the registry key from RegistryOpn.
		/// </summary>
		public static readonly LiteApplication APPLICATION			= 
			new LiteApplication( Config.APPNAME, SITE_URL, RegistryOpn.NCryptRegistryKey );

		// editor colors
		public static readonly Color EDITOR_BG_COLOR	= Color.White;
		public static readonly Color EDITOR_FG_COLOR	= Color.Black;
		public static readonly Font DEFAULT_EDITOR_FONT = new Font( "Courier New", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		// Registry data
		public static readonly string REG_FONT			= "Font";
		public static readonly string REG_BGCOLOR		= "Bgcolor";
		public static readonly string REG_FGCOLOR		= "Fgcolor";
		public static readonly string REG_DOCUMENTS_DIR	= "Documents";
		public static readonly string REG_TRIPLEDES_BITS	= "TripleDes";
		public static readonly string REG_RIJNDAEL_BITS	= "RijndaelBits";
		public static readonly string REG_RIJNDAEL_IV		= "RijndaelIV";
		public static readonly string REG_DIVIDE_HEX		= "DivideHex";
		public static readonly string REG_PROXY_URL		= "ProxyUrl";
		public static readonly string REG_PROXY_PORT		= "ProxyPort";

	}
}

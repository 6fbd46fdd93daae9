using System;
using System.Drawing;
using System.ComponentModel;
using Microsoft.Win32;

namespace NCrypt
{
	/// <summary>
	/// NCrypt's settings in the registry, under HKEY_CURRENT_USER\NCryptRegistryKey
	/// Is a static class -> no need to create instances of this class
	/// </summary>
	public class RegistryOpn
	{
		public const string NCryptRegistryKey = "Software\\NCrypt";

		private const string REG_ENC_ALGO = "EncAlgo";
		private const string REG_HASH_ALGO = "HashAlgo";

		public static string GetUserKey( string name )
		{
			RegistryKey key = Registry.CurrentUser.OpenSubKey( NCryptRegistryKey );
			if( key == null )
				return null;
			object value = key.GetValue( name );
			key.Close();
			// Mono's registry file gives a saved blank, such as the space separator, back as ""
			if( value == null || value.ToString().Length == 0 )
				return null;
			return value.ToString();
		}

		public static void SaveUserKey( string name, string value )
		{
			RegistryKey key = Registry.CurrentUser.CreateSubKey( NCryptRegistryKey );
			key.SetValue( name, value );
			key.Close();
		}

		// the seven flags of Commands.SetEncryptionChecks; DES when nothing is saved
		public static void SaveEncAlgo( string flags )
		{
			SaveUserKey( REG_ENC_ALGO, flags );
		}

		public static string GetSavedEncAlgo()
		{
			string flags = GetUserKey( REG_ENC_ALGO );
			if( flags == null )
				return "0000100";
			return flags;
		}

		// the five flags of Commands.SetHashChecks; MD5 when nothing is saved
		public static void SaveHashAlgo( string flags )
		{
			SaveUserKey( REG_HASH_ALGO, flags );
		}

		public static string GetSavedHashAlgo()
		{
			string flags = GetUserKey( REG_HASH_ALGO );
			if( flags == null )
				return "00001";
			return flags;
		}

		public static void SerializeFont( Font font, string name )
		{
			SaveUserKey( name, TypeDescriptor.GetConverter( typeof(Font) ).ConvertToInvariantString( font ) );
		}

		public static Font DeserializeFont( string name )
		{
			string font = GetUserKey( name );
			if( font == null )
				return null;
			return (Font) TypeDescriptor.GetConverter( typeof(Font) ).ConvertFromInvariantString( font );
		}

		public static void SerializeColor( string name, Color color )
		{
			SaveUserKey( name, color.ToArgb().ToString() );
		}

		public static Color DeserializeColor( string name )
		{
			string color = GetUserKey( name );
			if( color == null )
				return Color.Empty;
			return Color.FromArgb( int.Parse( color ) );
		}
	}
}

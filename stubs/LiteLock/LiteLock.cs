// Stand-in for the LiteLock licence library, which can't be had: only the members NCrypt calls.
// A 30-day trial counted from the first-run date kept in the registry. It accepts no
// registration key, ever: IsUserRegistered stays false.
using System;
using System.Globalization;
using Microsoft.Win32;

namespace LiteLock
{
	public enum RegistrationState
	{
		FirstTimeRun,
		RegistrationNeeded,
		TrialExpired,
		TrialStillRunning
	}

	public class LiteApplication
	{
		private string name;
		private string url;
		private string registryKey;

		public LiteApplication( string name, string url, string registryKey )
		{
			this.name = name;
			this.url = url;
			this.registryKey = registryKey;
		}

		public string Name
		{
			get { return name; }
		}

		public string Url
		{
			get { return url; }
		}

		public string RegistryKey
		{
			get { return registryKey; }
		}
	}

	public class Lock
	{
		public const short TRIAL_DAYS = 30;
		private const string FIRST_RUN = "FirstRun";
		private const string DATE_FORMAT = "yyyy-MM-dd";

		private string registryKey;

		public Lock( string registryKey )
		{
			this.registryKey = registryKey;
		}

		public bool IsUserRegistered
		{
			get { return false; }
		}

		// the stand-in refuses every key
		public bool Register( string user, string key )
		{
			return false;
		}

		public RegistrationState RegState
		{
			get
			{
				string saved = ReadFirstRunDate();
				if( saved == null )
					return RegistrationState.FirstTimeRun;
				int day = TrialDay( saved );
				if( day < 0 )
					return RegistrationState.RegistrationNeeded;
				if( day < TRIAL_DAYS )
					return RegistrationState.TrialStillRunning;
				return RegistrationState.TrialExpired;
			}
		}

		// the day of the trial: 0 on the first-run date
		public short TrialRemaining
		{
			get { return (short) TrialDay( ReadFirstRunDate() ); }
		}

		public void SaveFirstRunDate()
		{
			RegistryKey key = Registry.CurrentUser.CreateSubKey( registryKey );
			key.SetValue( FIRST_RUN, DateTime.Today.ToString( DATE_FORMAT, CultureInfo.InvariantCulture ) );
			key.Close();
		}

		private string ReadFirstRunDate()
		{
			RegistryKey key = Registry.CurrentUser.OpenSubKey( registryKey );
			if( key == null )
				return null;
			object value = key.GetValue( FIRST_RUN );
			key.Close();
			if( value == null )
				return null;
			return value.ToString();
		}

		// -1 for a date that can't be read or that is later than today
		private int TrialDay( string saved )
		{
			DateTime first;
			if( saved == null || ! DateTime.TryParseExact( saved, DATE_FORMAT, CultureInfo.InvariantCulture,
				DateTimeStyles.None, out first ) || first > DateTime.Today )
				return -1;
			return ( DateTime.Today - first ).Days;
		}
	}
}

/*
 * Keeps trial and registration state in machine registry values. The installation date and user
 * details are encrypted and hex-encoded when saved, and are decoded only by the constructor.
 * Registration holds only when both integrity marker values match and a key derived from email,
 * first and last name equals the stored code. Values saved later are therefore seen only by a new
 * instance.
 */
using System;
using System.Text;
using CSCryptoLib;
using AxsUtils;

namespace NCrypt
{
  public class Protection
  {
    /// <summary>
    /// The derived key is cut or padded with '#' to this many characters before hex encoding.
    /// </summary>
    public const short KEYLEN = 20;

    private string utFirstName;
    private string utLastName;
    private string utEmail;
    
    private DateTime installationDate;

    public Protection() {
      ReadInstallationDate();
      ReadUserData();
    }

    public string GetRegisteredUser() {
      if (UtReg == true) {
        StringBuilder user = new StringBuilder(utFirstName);
        user.Append(' ');
        user.Append(utLastName);
        return user.ToString();
      }
      else
        return null;
    }

    public bool IsInstallationDateOnReg() {
      // The date stays at MinValue when the value is missing or fails to decode.
      if (installationDate > DateTime.MinValue)
        return true;
      else
        return false;
    }

    public int DaysTrial() {
      // Returns -1 to tell a missing or unreadable date apart from a real age of zero days.
      if (installationDate == DateTime.MinValue)
        return -1;
      return Dates.DaysOld(installationDate);
    }

    public void SaveInstallationDate() {
      string id = AxsUtils.Dates.DateToString(Dates.TodayDate);
      string hid = CodeHex(id);
      RegistryOpn.SaveMachineKey("Installation", hid);
    }

    public void SaveUserData(string fname, string lname, string email) {
      RegistryOpn.SaveMachineKey("FirstName", CodeHex(fname));
      RegistryOpn.SaveMachineKey("LastName", CodeHex(lname));
      RegistryOpn.SaveMachineKey("Email", CodeHex(email));
    }

    public void SaveRegCode(string rc) {
      RegistryOpn.SaveMachineKey("RC", rc);
    }

    public bool RegistryIntegrity() {
      // check integrity marker
      string rmi = RegistryOpn.GetMachineKey("RMI");
      string expiry = RegistryOpn.GetMachineKey("Expiry Days");
      if (rmi == null || expiry == null)
        return false;
      // Both values must match these exact literals, so a missing or altered one fails the check.
      if (rmi.Equals("SLLWM929L201") && expiry.Equals("14"))
        return true;
      return false;
    }

    public bool IsFirstTimeRun() {
      // A first run needs no readable installation date together with intact integrity markers.
      if ((installationDate == DateTime.MinValue) && (RegistryIntegrity() == true))
        return true;
      else
        return false;
    }

    public bool UtReg {
      // Recomputed on every read, so each access queries the registry again.
      get { return CheckRegCode();  }
    }
 
    private void ReadInstallationDate() {
      string hid = RegistryOpn.GetMachineKey("Installation");
      if (hid != null) {
        string id = DecodeHex(hid);
        if (id == null)
          installationDate = DateTime.MinValue;
        else
          installationDate = Dates.StringToDate(id);
      }
      else
        installationDate = DateTime.MinValue;
    }

    private void ReadUserData() {
      string name = RegistryOpn.GetMachineKey("FirstName");
      string lname = RegistryOpn.GetMachineKey("LastName");
      string email = RegistryOpn.GetMachineKey("Email");
      if (name != null)
        utFirstName = DecodeHex(name);
      if (lname != null)
        utLastName = DecodeHex(lname);
      if (email != null)
        utEmail = DecodeHex(email);
    }

    private string DecodeHex(string hex) {
      Parametri p = new Parametri((short)Simmetric.Znuller, "<registry-data-key>");
      Metodo m = new DataEncryptionStd(p);
      string r = m.decodifica(Hexer.Hex2Text(hex));
      // A failed decryption is reported as text starting with "Error", which becomes null so
      // callers treat the value as absent.
      if (r.StartsWith("Error"))
        return null;
      else
        return r;
    }

    private string CodeHex(string code) {
      Parametri p = new Parametri((short)Simmetric.Znuller, "<registry-data-key>");
      Metodo m = new DataEncryptionStd(p);
      return Hexer.Text2Hex(m.codifica(code), ' ');
    }

    private bool CheckRegCode() {
      // first of all check registry integrity: empty registry -> no reg
      if (RegistryIntegrity() == false)
        return false;
      string keyStr = ComputeKey();

      if (keyStr == null)
        return false;
      
      keyStr = keyStr.Trim();
      // The computed key is compared after trimming, and a missing stored code never matches.
      if (keyStr.Equals(RegistryOpn.GetMachineKey("RC")) == true)
        return true;
      else
        return false;
    }

    public string ComputeKey(string fn, string ln, string em) {
      if (fn == null || ln == null || em == null)
        return null;
      // Inputs are joined in the order email, first name, last name, so the same parts in another
      // order give a different key.
      StringBuilder miastrc = new StringBuilder(em);
      miastrc.Append(fn);
      miastrc.Append(ln);

      Parametri p = new Parametri((short)Simmetric.PseudoDes, "<registration-key-secret>");
      Metodo m = new PseudoDes(p);
      string r = m.codifica(miastrc.ToString());

      // bring r to exactly KEYLEN characters
      if (r.Length > KEYLEN)
        r = r.Substring(0, KEYLEN);
      else
        while (r.Length < KEYLEN)
          r = r + '#';
      // For example, a 25-character result is cut to 20, and a 15-character one gets five '#'
      // appended, before space-separated hex encoding.
      return Hexer.Text2Hex(r, ' ');
    }

    private string ComputeKey() {
      return ComputeKey(utFirstName, utLastName, utEmail);
    }
  }
}

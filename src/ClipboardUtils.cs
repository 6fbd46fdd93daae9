/*
 * Copies text to the clipboard and reads clipboard text back, giving an empty string when no text
 * is present.
 */
using System.Windows.Forms;

namespace NCrypt
{
  public class ClipboardUtils
  {
    public static void Copy(string what) {
      // Passing true keeps the data on the clipboard after the application exits.
      Clipboard.SetDataObject(what, true);
    }

    public static bool CanPaste() {
      IDataObject iData = Clipboard.GetDataObject();
      if (iData != null && iData.GetDataPresent(DataFormats.Text) == true)
        return true;
      else
        return false;
    }

    public static string Get() {
      string realData = "";
      if (CanPaste() == true)
        realData = Clipboard.GetDataObject().GetData(DataFormats.Text).ToString();
      return realData;
    }
  }
}

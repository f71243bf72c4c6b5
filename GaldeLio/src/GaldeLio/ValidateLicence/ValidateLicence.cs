/*
 * Reads the encrypted licence from an XML settings file under the user's local application data
 * and decrypts it with EncryptString. The text is split into four fields, which are checked in
 * turn: field count and GUID, then MAC address, then expiry date, then offline count. The first
 * check that fails decides the returned message, and only when every check passes is "Licence
 * valid!" returned. Errors from loading the XML, decoding the Base64, or parsing the date or count
 * are not caught and propagate to the caller.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Xml;
using GaldeLio.Utils;

namespace GaldeLio.ValidateLicence
{
    /// <summary>
    /// Checks the licence the desktop program's registration wrote into revitEnvSettings.xml
    /// (encrypted "mac++++guid++++validTo++++offlineCount") against this computer.
    /// </summary>
    public class ValidateLicence
    {
        public string validate()
        {
            string settings = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\CS\\revitEnvSettings.xml";
            XmlNode node = null;
            if (File.Exists(settings))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(settings);
                node = doc.SelectSingleNode("/Settings_Table/tvhvhcdcxgdxgxdx");
            }
            // Whitespace-only text also counts as not registered, as does a missing file or
            // element.
            if (node == null || node.InnerText.Trim() == "")
                return "CalroNor is not registered on this computer. Please open CalroNor and register.";

            // StringSplitOptions.None keeps empty fields, so an empty field still counts toward
            // the four that are required.
            string[] token = new EncryptString().Decrypt(node.InnerText).Split(new[] { "++++" }, StringSplitOptions.None);
            if (token.Length != 4 || !IsRegistrationGuid(token[1]))
                return "Invalid Licence!";
            bool thisComputer = NetworkInterface.GetAllNetworkInterfaces()
                .Select(n => n.GetPhysicalAddress().ToString())
                .Any(mac => mac.Length > 0 && token[0].StartsWith(mac));
            if (!thisComputer)
                return "This licence is registered to another computer.";
            // A validTo that equals or precedes the current local time counts as expired, and it
            // is parsed with the current culture.
            if (Convert.ToDateTime(token[2]) <= DateTime.Now)
                return "Your licence has expired!";
            // A count of 50 still passes and 51 fails.
            if (Convert.ToInt32(token[3]) > 50)
                return "Offline mode: Your offline period has expired. To validate your account online, connect to the internet then open CalroNor";
            return "Licence valid!";
        }

        // The desktop program writes the registration GUID as a Guid or in its 22-character Base64 form.
        private static bool IsRegistrationGuid(string text)
        {
            Guid guid;
            // Guid.Empty is rejected in both accepted forms.
            if (Guid.TryParse(text, out guid)) return guid != Guid.Empty;
            if (text.Length != 22) return false;
            // '-' is mapped to '/' and '_' to '+', and the two padding characters are restored.
            // The resulting 24 Base64 characters decode to the 16 bytes a Guid needs, and text
            // that is not Base64 throws the FormatException caught below.
            try { return new Guid(Convert.FromBase64String(text.Replace("-", "/").Replace("_", "+") + "==")) != Guid.Empty; }
            catch (FormatException) { return false; }
        }
    }
}

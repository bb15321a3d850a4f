/*
 * Builds the HTTP proxy from an XML file in the shared Common Documents folder, reading server,
 * port, user name and an encoded password. Any failure falls back to the system proxy with the
 * current user's default credentials. The password passes through HexaToMemory and then Decrypt,
 * which uses ReverseNibbles and InvertPwdBits.
 */
using System;
using System.Text;
using System.Xml;
using System.Net;

namespace Tools
{
    public static class SolrotraProxy
    {
        /// <summary>
        /// Récupère le proxy
        /// </summary>
        /// <returns>Le proxy configuré ou le proxy systeme par défaut</returns>
        public static IWebProxy Get()
        {
            try
            {
                string sCommonDocumentFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);

                string sProxyServer = string.Empty;
                string sProxyPort = string.Empty;
                string sProxyUsername = string.Empty;
                string sProxyPassword = string.Empty;

                XmlDocument xml = new XmlDocument();
                xml.Load(sCommonDocumentFolder + @"\PRIVIVAN\Partage\Inet\ProxyHTTP.xml");
                // Only direct children of the root are read, matched by exact case-sensitive name.
                // Unknown names are skipped, and a repeated name keeps its last value.
                foreach (XmlNode noeudEnfantMere1 in xml.DocumentElement.ChildNodes)
                {
                    if (noeudEnfantMere1.Name == "Server")
                    {
                        sProxyServer = noeudEnfantMere1.InnerText;
                    }
                    else if (noeudEnfantMere1.Name == "Port")
                    {
                        sProxyPort = noeudEnfantMere1.InnerText;
                    }
                    else if (noeudEnfantMere1.Name == "Username")
                    {
                        sProxyUsername = noeudEnfantMere1.InnerText;
                    }
                    else if (noeudEnfantMere1.Name == "Password")
                    {
                        sProxyPassword = SolrotraProxy.Decrypt(SolrotraProxy.HexaToMemory(noeudEnfantMere1.InnerText), "EProxyFile");
                    }
                }

                // Without a Server value, control falls through to the system proxy. The address
                // is the text "server:port", so the Server text must already form a valid URI;
                // otherwise the Uri constructor throws and the catch also falls back.
                if (!string.IsNullOrEmpty(sProxyServer))
                {
                    WebProxy proxy = new WebProxy();
                    proxy.Address = new Uri(sProxyServer + ":" + sProxyPort);

                    // Credentials are attached only when a user name is given, and the password
                    // may be empty.
                    if (!string.IsNullOrEmpty(sProxyUsername))
                    {

                        NetworkCredential nc = new NetworkCredential(sProxyUsername, sProxyPassword);
                        proxy.Credentials = nc;
                    }

                    return proxy;
                }
            }
            catch (Exception)
            {
            }

            // Reached on a missing or unreadable file, bad XML, an invalid URI, a password too
            // short to decode, or no Server node.
            IWebProxy systemProxy = WebRequest.GetSystemWebProxy();
            systemProxy.Credentials = CredentialCache.DefaultNetworkCredentials;
            return systemProxy;
        }

        /// <summary>
        /// Turns each pair of hex digits into one byte, high digit first and case-insensitive: "4a"
        /// gives 4*16+10 = 74. An odd final character is dropped. A character outside 0-9/A-F gives
        /// IndexOf -1 and so yields a wrong byte rather than an error.
        /// </summary>
        private static byte[] HexaToMemory(string t)
        {
            const string csChars = "0123456789ABCDEF";

            byte[] bytes = new byte[t.Length / 2];
            for (int i = 0; i < t.Length / 2; i++)
                bytes[i] = (byte)(csChars.IndexOf(Char.ToUpper(t[i * 2])) * 16 +
                  csChars.IndexOf(Char.ToUpper(t[i * 2 + 1])));
            return bytes;
        }

        /// <summary>
        /// Flips each bit of pwd where tmpl has a 1 and keeps the others, the same result as pwd ^
        /// tmpl: pwd 1010 with tmpl 0110 gives 1100.
        /// </summary>
        private static byte InvertPwdBits(byte pwd, byte tmpl)
        {
            for (byte i = 0; i < 8; i++)
            {
                byte byIndHB = (byte)(1 << i);
                if ((tmpl & byIndHB) != 0)
                {
                    byte modif = (byte)((~(pwd & byIndHB)) & byIndHB);
                    pwd &= (byte)~byIndHB;
                    pwd |= modif;
                }
            }

            return pwd;
        }

        /// <summary>
        /// Swaps the high and low four bits, so 0x3C becomes 0xC3.
        /// </summary>
        private static byte ReverseNibbles(byte b)
        {
            byte bHi = (byte)((b >> 4) & 0x0F);
            byte bLo = (byte)(b & 0x0F);
            return (byte)((bLo << 4) | bHi);
        }

        /// <summary>
        /// mPwd needs at least 32 bytes, or the nibble loop throws. After the nibble swap, the
        /// first byte plus one gives the index where the text starts. Each following byte is
        /// bit-flipped with the key byte at the same index until a zero byte or 31 characters. The
        /// start index plus the text length must stay within the 32 bytes, or the array read
        /// throws, which Get catches.
        /// </summary>
        private static string Decrypt(byte[] mPwd, string key)
        {
            Encoding enc = Encoding.GetEncoding("Windows-1252");
            byte[] bPwdKey = enc.GetBytes(key);

            byte[] bKey = new byte[32];

            //form 32-byte key by replicating password
            int keyIndex = 0;
            // Repeats the key bytes cyclically to fill 32 positions. A 10-byte key fills indexes
            // 0-9, 10-19 and 20-29, then puts its first two bytes at 30 and 31.
            for (int i = 0; i < bKey.Length; i++)
            {
                bKey[i] = bPwdKey[keyIndex++];
                if (keyIndex >= bPwdKey.Length)
                    keyIndex = 0;
            }

            //swap the two nibbles in each byte of the password
            byte[] bEnc = new byte[32];
            for (int i = 0; i < bEnc.Length; i++)
            {
                bEnc[i] = ReverseNibbles(mPwd[i]);
            }

            StringBuilder sb = new StringBuilder();
            int index = bEnc[0] + 1;
            byte b = 255;
            while (b != 0 && sb.Length < 31)
            {
                b = InvertPwdBits(bEnc[index], bKey[index]);
                if (b != 0)
                    sb.Append(enc.GetChars(new byte[1] { b }));

                ++index;
            }

            return sb.ToString();
        }

    }
}

/*
 * Converts strings to and from uppercase hex AES ciphertext, and splits app and mail URLs into
 * their parts. AESEncrypt and AESDecrypt share one path: GetRijndaelManaged turns the key string
 * into 16 bytes, one TransformFinalBlock call does the work, and the ciphertext travels as hex
 * written by BitConverter and read back by StringToByteArray. Both use AESKey when no key is
 * passed, so text encrypted without a key decrypts only without a key or with that same key. The
 * URL methods do not use the cipher and report missing parts as empty strings.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace GarviDor.Droid.Utils
{
    public class AESUtils
    {
        const string AESKey = "<AES_KEY>";


        public static string AESEncrypt(string plainText, string key = null)
        {
            // Null or empty input returns null, while a failure during encryption returns an empty
            // string, so callers can tell the two apart.
            if (string.IsNullOrEmpty(plainText))
                return null;
            if (key == null)
            {
                key = AESKey;
            }
            try
            {
                byte[] encrypted = Encrypt(Encoding.UTF8.GetBytes(plainText), GetRijndaelManaged(key));

                // BitConverter gives uppercase pairs joined by dashes; removing the dashes leaves
                // two hex digits per byte, so bytes 0x0A and 0xFF become "0AFF".
                return BitConverter.ToString(encrypted).Replace("-", string.Empty);
            }
            catch (Exception )
            {
                return string.Empty;
            }
           
        }

        public static string AESDecrypt(string encryptedText, string key = null)
        {
            // Null or empty input yields null; bad hex, or ciphertext whose padding check fails,
            // throws inside the try and yields an empty string instead.
            if (string.IsNullOrEmpty(encryptedText))
                return null;
            if (key == null)
            {
                key = AESKey;
            }
            string text;
            try
            {
                byte[] data = StringToByteArray(encryptedText);
                string text2 = Encoding.UTF8.GetString(Decrypt(data, GetRijndaelManaged(key)));
                text = text2;
            }
            catch (Exception )
            {
                text = string.Empty;
            }

            return text;
        }

        private static RijndaelManaged GetRijndaelManaged(string secretKey)
        {
            // The key's UTF-8 bytes go into a zeroed 16-byte array: a 5-byte key fills bytes 0 to
            // 4 and leaves the rest zero, and a 20-byte key is cut to its first 16 bytes, so keys
            // that agree in those 16 bytes act the same.
            byte[] array = new byte[16];
            byte[] bytes = Encoding.UTF8.GetBytes(secretKey);
            Array.Copy(bytes, array, Math.Min(array.Length, bytes.Length));
            // The same 16 bytes serve as Key and IV, so both directions rebuild identical settings
            // from the key string alone; BlockSize 128 is what makes a 16-byte IV valid.
            return new RijndaelManaged
            {
                Mode = CipherMode.CFB,
                Padding = PaddingMode.PKCS7,
                KeySize = 128,
                BlockSize = 128,
                Key = array,
                IV = array
            };
        }

        private static byte[] Encrypt(byte[] plainBytes, RijndaelManaged rijndaelManaged)
        {
            return rijndaelManaged.CreateEncryptor().TransformFinalBlock(plainBytes, 0, plainBytes.Length);
        }

        private static byte[] Decrypt(byte[] encryptedData, RijndaelManaged rijndaelManaged)
        {
            return rijndaelManaged.CreateDecryptor().TransformFinalBlock(encryptedData, 0, encryptedData.Length);
        }

        private static byte[] StringToByteArray(string hex)
        {
            // Parses two characters from each even index as base 16, in either case, so "0aFF"
            // gives 0x0A and 0xFF; an odd length makes the last Substring throw, and a non-hex
            // character makes Convert.ToByte throw.
            return (from x in Enumerable.Range(0, hex.Length)
                    where x % 2 == 0
                    select Convert.ToByte(hex.Substring(x, 2), 16)).ToArray<byte>();
        }

        public static void FetchFromUrl(string url, out string topicID, out string tempPassword, out string sharingCode)
        {
            topicID = string.Empty;
            tempPassword = string.Empty;
            sharingCode = string.Empty;

            if (string.IsNullOrEmpty(url))
                return;

            // Expects the query to start with "u=" and "p=" in that order, with an optional "c="
            // third; "?u=abc&p=123&c=9" gives "abc", "123" and "9".
            if (url.IndexOf("?") >= 0)
            {
                string query = url.Substring(url.IndexOf("?") + 1);
                if (!string.IsNullOrEmpty(query))
                {
                    string[] parameters = query.Split(new string[] { "&" }, StringSplitOptions.None);
                    // With fewer than two parameters every output stays empty; parameters are read
                    // by position, so "?p=1&u=2" leaves topicID and tempPassword empty. Values are
                    // not URL-decoded.
                    if (parameters != null && parameters.Length >= 2)
                    {
                        string topicIDPara = parameters[0];
                        // A length above 2 skips a bare "u=" with no value.
                        if (topicIDPara.Length > 2 && topicIDPara.IndexOf("u=") >= 0)
                        {
                            topicID = topicIDPara.Substring(topicIDPara.IndexOf("u=") + 2);
                        }
                        string tempPasswordPara = parameters[1];
                        if (tempPasswordPara.Length > 2 && tempPasswordPara.IndexOf("p=") >= 0)
                        {
                            tempPassword = tempPasswordPara.Substring(tempPasswordPara.IndexOf("p=") + 2);
                        }

                        if (parameters.Length > 2)
                        {
                            string sharingCodePara = parameters[2];
                            if (sharingCodePara.Length > 2 && sharingCodePara.IndexOf("c=") >= 0)
                            {
                                sharingCode = sharingCodePara.Substring(sharingCodePara.IndexOf("c=") + 2);
                            }
                        }
                    }
                }
            }
        }


        public static void FetchEmailFromUrl(string url, out string address, out string subject, out string body)
        {
            // Decoding comes first, so percent escapes and '+' (which becomes a space) are
            // resolved before the markers below are searched for.
            url = HttpUtility.UrlDecode(url);
            address = string.Empty;
            subject = string.Empty;
            body = string.Empty;

            if (string.IsNullOrEmpty(url))
                return;

            if (url.IndexOf("?") >= 0)
            {
                var indexOf = 0;
                // Parts are cut from the end inward, body first because the subject value would
                // otherwise run to the end; "mailto:someone?subject=Hi&body=Text" gives "someone",
                // "Hi" and "Text".
                if (url.Contains("&body="))
                {
                    indexOf = url.IndexOf("&body=");
                    body = url.Substring(indexOf + 6);
                    url = url.Substring(0, indexOf);
                }
                if (url.Contains("?subject="))
                {
                    indexOf = url.IndexOf("?subject=");
                    subject = url.Substring(indexOf + 9);
                    url = url.Substring(0, indexOf);
                }
                if (url.Contains("mailto:"))
                {
                    indexOf = url.IndexOf("mailto:");
                    address = url.Substring(indexOf + 7);
                    url = url.Substring(0, indexOf);
                }
            }
        }
    }
}

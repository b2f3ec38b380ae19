/*
 * Keeps the company configurations in one AES-encrypted XML file, with load, lookup, add, update
 * and delete. Each public operation decrypts the whole file through GetAllCompanies, and each
 * change rewrites the whole file through SaveCompaniesConfiguration, so nothing is cached and the
 * last writer wins. The AES key hashes built-in text together with the current session's
 * CodeUnique, so a session must exist before any access, and the file only decrypts under the
 * CodeUnique it was written with.
 */
using SeeConnector;
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using log4net;
using log4net.Util;

namespace SeeConnector.Company
{
    public static class CompanyManager
    {
        private const string xmlfilename = "datas.dat";

        /// <summary>
        /// Reduces the product modulo 0xFFFFFFFF, so for the non-negative inputs used here the
        /// result fits the eight hex digits that callers format with "X8".
        /// </summary>
        private static long GetK2(int intValue)
        {
            const int cstIntKey = 51476;
            return (intValue * cstIntKey) % 0xFFFFFFFFL;
        }
        /// <summary>
        /// Shifts each UTF-16 code unit up by one, so "abc" becomes "bcd"; an empty input gives an
        /// empty result.
        /// </summary>
        private static string GetK3(string stringValue)
        {
            string theString = "";
            foreach (char tChar in stringValue)
            {
                UInt16 number = Convert.ToUInt16(tChar);
                number = (UInt16)(number + 1);
                theString += ((char)number).ToString();
            }
            return theString;
        }
        /// <summary>
        /// Builds the 32-byte AES-256 key by UTF-8 encoding the concatenated text plus the
        /// session's CodeUnique and hashing it with SHA-256. Reading with a different CodeUnique
        /// than the one used for writing yields garbage or a decryption error.
        /// </summary>
        private static byte[] GetKey()
        {
            using (SHA256 md5Hasher = SHA256.Create())
            {
                String sKey = "KEY_PART_PLACEHOLDER" +
                GetK2(0x39F3).ToString("X8") +
                GetK3("KEY_SEED_PLACEHOLDER");
                byte[] data = md5Hasher.ComputeHash(
                    Encoding.UTF8.GetBytes(sKey + SessionManager.GetCurrentSession().CodeUnique)
                    );
                sKey = "--------------------------------";
                return data;
            }
        }

        /// <summary>
        /// Appended to CompteSEE before hashing in LoadCompany, so whoever builds the accountSEE
        /// value passed there must use this same salt.
        /// </summary>
        public static string GetSalt()
        {
            string stCrypt = "SALT_PLACEHOLDER";
            return GetK2(0x85DB).ToString("X8") + stCrypt;
        }

        private static string configFile = "";
        public static void SetConfigFile(string ConfigFile)
        {
            configFile = ConfigFile;
        }
        /// <summary>
        /// Recomputed on every call, so the ini file is reread each time; the result is
        /// &lt;ServerPath&gt;\AppData\datas.dat, falling back to the executable's folder when
        /// ServerPath is blank.
        /// </summary>
        private static string GetXmlFileName()
        {
            if ("" == configFile)
            {
                string tempFolder = "";
                var ini = new IniFile(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath).TrimEnd('\\') + "\\pmsw32.ini");
                tempFolder = ini.IniReadValue("General", "ServerPath");
                if (tempFolder.Trim().Equals(""))
                {
                    tempFolder = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                }
                return tempFolder.TrimEnd('\\') + @"\AppData\" + xmlfilename;
            }
            else
            {
                return configFile;
            }
        }

        public static CompaniesConfiguration GetAllCompanies()
        {
            CompaniesConfiguration theCompanies = null;

            // A missing file is not an error: callers get an empty collection, which
            // AddCompanyConfiguration can fill and save.
            if (!File.Exists(GetXmlFileName()))
            {
                theCompanies = new CompaniesConfiguration();
            }
            else
            {
                using (AesCryptoServiceProvider csp = new AesCryptoServiceProvider())
                {
                    csp.Key = GetKey();
                    using (FileStream fsInput = new FileStream(
                        GetXmlFileName(),
                        System.IO.FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        // The first 16 bytes are the IV stored in clear by
                        // SaveCompaniesConfiguration; everything after is ciphertext.
                        byte[] iv = new byte[16];
                        fsInput.Read(iv, 0, iv.Length); // buffer pour IV
                        csp.IV = iv;
                        ICryptoTransform decryptor = csp.CreateDecryptor(csp.Key, csp.IV);
                        using (CryptoStream crstream = new CryptoStream(fsInput, decryptor, CryptoStreamMode.Read))
                        using (StreamReader reader = new StreamReader(crstream))
                        {
                            theCompanies = TraitementDivers.DeserializeXML<CompaniesConfiguration>(reader);
                        }
                    }
                }
            }
            return theCompanies;
        }
        /// <summary>
        /// Returns the first company whose IdSocieteSEE equals id, or null when none does.
        /// </summary>
        public static CompanyConfiguration FindCompanyById(string id)
        {
            CompaniesConfiguration tmp = GetAllCompanies();
            foreach (CompanyConfiguration aCompany in tmp)
            {
                if (aCompany.IdSocieteSEE.Equals(id))
                {
                    return aCompany;
                }
            }
            return null;
        }
        /// <summary>
        /// accountSEE is matched against the Base64 SHA-256 hash of each stored CompteSEE plus
        /// GetSalt, not against CompteSEE itself; the GUID must also be equal. Returns the first
        /// match or null.
        /// </summary>
        public static CompanyConfiguration LoadCompany(string GUID, string accountSEE)
        {
            CompaniesConfiguration tmp = GetAllCompanies();

            foreach (CompanyConfiguration aCompany in tmp)
            {
                string input = aCompany.CompteSEE;
                using (SHA256 md5Hasher = SHA256.Create())
                {
                    input = aCompany.CompteSEE + GetSalt();
                    input = Convert.ToBase64String(md5Hasher.ComputeHash(Encoding.UTF8.GetBytes(input)));
                }
                if (aCompany.GUID.Equals(GUID)
                    && input.Equals(accountSEE))
                {
                    return aCompany;
                }
            }
            return null;
        }


        /// <summary>
        /// FileMode.Create truncates any existing file, and FileShare.None blocks other handles
        /// meanwhile; the AppData folder must already exist.
        /// </summary>
        public static void SaveCompaniesConfiguration(CompaniesConfiguration companies)
        {
            using (AesCryptoServiceProvider csp = new AesCryptoServiceProvider())
            {
                csp.Key = GetKey();
                using (FileStream fsOutput = new FileStream(GetXmlFileName(), System.IO.FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                {
                    // A new random IV on each save is written ahead of the ciphertext so
                    // GetAllCompanies can read it back.
                    byte[] IV = new Byte[16];
                    using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
                    {
                        rng.GetBytes(IV);
                        csp.IV = IV;
                    }
                    fsOutput.Write(IV, 0, IV.Length);

                    ICryptoTransform encryptor = csp.CreateEncryptor(csp.Key, csp.IV);
                    // Disposing the CryptoStream writes the final padded block, so the file is
                    // incomplete until these using blocks close.
                    using (CryptoStream crstream = new CryptoStream(fsOutput, encryptor, CryptoStreamMode.Write))
                    using (StreamWriter writer = new StreamWriter(crstream))
                    {
                        XmlSerializer xmlSerializer = new XmlSerializer(typeof(CompaniesConfiguration));
                        xmlSerializer.Serialize(writer, companies);
                    }
                }
            }
        }
        /// <summary>
        /// Appends without checking for an existing GUID or account, so duplicates are possible and
        /// lookups then return the first.
        /// </summary>
        public static void AddCompanyConfiguration(CompanyConfiguration company)
        {
            CompaniesConfiguration tmp = GetAllCompanies();
            tmp.Add(company);
            SaveCompaniesConfiguration(tmp);
        }
        /// <summary>
        /// Unlike LoadCompany, this matches the plain CompteSEE. Only the first match is replaced;
        /// with no match the file is still rewritten unchanged.
        /// </summary>
        public static void UpdateCompanyConfiguration(string GUID, string accountSEE, CompanyConfiguration company)
        {
            CompaniesConfiguration tmp = GetAllCompanies();
            for (int index = 0; index < tmp.Count; index++)
            {
                if (tmp[index].GUID.Equals(GUID)
                    && tmp[index].CompteSEE.Equals(accountSEE))
                {
                    tmp[index] = company;
                    break;
                }
            }
            SaveCompaniesConfiguration(tmp);
        }
        /// <summary>
        /// Removes only the first entry with matching GUID and plain CompteSEE; the file is
        /// rewritten even when nothing was removed.
        /// </summary>
        public static void DeleteCompanyConfiguration(string GUID, string accountSEE)
        {
            CompaniesConfiguration tmp = GetAllCompanies();
            for (int index = 0; index < tmp.Count; index++)
            {
                if (tmp[index].GUID.Equals(GUID)
                    && tmp[index].CompteSEE.Equals(accountSEE))
                {
                    tmp.RemoveAt(index);
                    break;
                }
            }
            SaveCompaniesConfiguration(tmp);
        }

    }
}

using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace SharedTools.Cryptographytools
{
    /// <summary>
    /// A class to handle all the cryptographic primatives
    /// </summary>
    public class Cryptographer
    {
        /// <summary>
        /// The member Crypotgraphic algorithm instance
        /// </summary>
        protected SymmetricAlgorithm m_algorithm;
        /// <summary>
        /// The member encrypter instance
        /// </summary>
        protected ICryptoTransform m_encryptor;
        /// <summary>
        /// The memeber decrypter instance
        /// </summary>
        protected ICryptoTransform m_decryptor;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="algorithm">The algorithm this instance will be working with</param>
        public Cryptographer(CryptographicAlgorithms algorithm)
        {
            InitializeAlgorithm(algorithm);
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public Cryptographer() {
            InitializeAlgorithm(CryptographicAlgorithms.Rijndael);
        }

        /// <summary>
        /// Initialised the member algorithms
        /// </summary>
        /// <param name="algorithm">The algorithm to use</param>
        protected void InitializeAlgorithm(CryptographicAlgorithms algorithm)
        {
            switch (algorithm)
            {
                case CryptographicAlgorithms.DES:
                    m_algorithm = new DESCryptoServiceProvider();
                    break;
                case CryptographicAlgorithms.RC2:
                    m_algorithm = new RC2CryptoServiceProvider();
                    break;
                case CryptographicAlgorithms.Rijndael:
                    m_algorithm = new RijndaelManaged();
                    break;
                case CryptographicAlgorithms.TripleDES:
                    m_algorithm = new TripleDESCryptoServiceProvider();
                    break;
               
            }

            // Generate a key and IV.
            m_algorithm.GenerateKey();
            m_algorithm.GenerateIV();

            // Create the encryptor and decryptor.
            m_encryptor = m_algorithm.CreateEncryptor();
            m_decryptor = m_algorithm.CreateDecryptor();
        }

        /// <summary>
        /// Encrypts the input string with the configured encryptor
        /// </summary>
        public string Encrypt(string input)
        {
            // Holder for the result.
            string returnval = "";
            // Create memory & crypto streams.
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, m_encryptor, CryptoStreamMode.Write);

            // Encrypt the secret message; UTF-8 keeps any character and reads ASCII text as before.
            UTF8Encoding encoding = new UTF8Encoding();
            byte[] plaintext = encoding.GetBytes(input);
            cs.Write(plaintext, 0, plaintext.Length);
            cs.FlushFinalBlock();
            // Pull the encrypted bytes out of the memory stream.
            byte[] encrypted = ms.ToArray();
            returnval = ByteArrayToString(encrypted);
            return returnval;
        }

        /// <summary>
        /// Decrypts the input string with the configured decrypter
        /// </summary>
        public string Decrypt(string input) {
            // Holder for the result.
            string returnval = "";
            // Convert our input into UTF-8 character codes
            UTF8Encoding encoding = new UTF8Encoding();
            byte[] encrypted = ByteStringArrayToArrayOfBytes(input);
            if (encrypted == null)
                throw new FormatException("Not a string of hexadecimal byte pairs: " + input);
            // Create the memory stream.
            MemoryStream ms = new MemoryStream(encrypted);
            // Create the crypto stream.
            CryptoStream cs = new CryptoStream(ms, m_decryptor, CryptoStreamMode.Read);

            // Decrypt the buffer into the destination string.
            byte[] plaintext = new byte[encrypted.Length];
            // Padding makes the cipher text longer than the plain text: read to the end and keep
            // only what was read.
            int read = 0, got;
            while ((got = cs.Read(plaintext, read, plaintext.Length - read)) > 0)
                read += got;
            returnval = encoding.GetString(plaintext, 0, read);
            return returnval;
        }

        /// <summary>
        /// A static method to produce an md5 hash for a string
        /// </summary>
        public static string MD5Hash(string strPass) {
            byte[] bPass = ConvertStringToByteArray(strPass);
            HashAlgorithm hashAlgorithm = (HashAlgorithm)CryptoConfig.CreateFromName("MD5");
            byte[] bHash = hashAlgorithm.ComputeHash(bPass);
            string hash = BitConverter.ToString(bHash);
            // remove the '-'
            hash = hash.Replace("-", "");
            return hash;
        }

        /// <summary>
        /// A static method to convert a string to a byte array
        /// </summary>
        public static byte[] ConvertStringToByteArray(string s) {
            UnicodeEncoding UnicodeEncoderObj = new UnicodeEncoding();
            byte[] buf = UnicodeEncoderObj.GetBytes(s);
            return buf;
        }

        /// <summary>
        /// A static method to convert a byte array to a string
        /// </summary>
        public static string ByteArrayToString(byte[] arr) {
            string retArr = "";
            foreach (byte b in arr) {
                retArr += ByteToString(b);
            }
            return retArr;
        }
        /// <summary>
        /// A static method to convert a byte to its two character hexadecimal string representation
        /// </summary>
        public static string ByteToString(byte bToEncode) {
            //2 hex digits to encode
            string rs = "";
            rs += CharToString((byte)(bToEncode >> 4));
            rs += CharToString((byte)(bToEncode & 0xF));
            return rs;
        }

        /// <summary>
        /// converts a single hexadecimal digit value (0 to F) to its character representation ie 0 = '0'
        /// </summary>
        public static char CharToString(byte bChar) {
            if (bChar > 0xF)
                return (char)0;
            try {
                if (bChar < 10)
                    return (char)(bChar + '0');

                return (char)('A' + bChar - 10);
            }
            catch (Exception) {
                return (char)0;
            }
        }

        /// <summary>
        /// Utility method to reinterpret a string of byte characters as a byte array in a string representation
        /// </summary>
        public static byte[] ByteStringArrayToArrayOfBytes(string chValue) {
            if ((chValue.Length % 2) != 0)
                return null;
            byte[] bRet = new byte[chValue.Length / 2];
            try {
                for (int i = 0; i < chValue.Length; i += 2) {
                    string sub = chValue.Substring(i, 2);
                    bRet[i / 2] = Convert.ToByte(sub, 16);
                }
            } catch {
                return null;
            }

            return bRet;
        } 
    }

    /// <summary>
    /// A class to store crypto instances persistantly for polymorphic storage
    /// </summary>
    public class PersistentCryptographer : Cryptographer {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="algorithm">Thealgorithm to set the instance  to use </param>
        public PersistentCryptographer(CryptographicAlgorithms algorithm):base(algorithm) {}
        /// <summary>
        /// Constructor
        /// </summary>
        public PersistentCryptographer() { }
        
        /// <summary>
        /// Used to generate and return a key
        /// </summary>
        public string GenerateKey() {
            SymmetricAlgorithm key =
                Activator.CreateInstance(m_algorithm.GetType())
                as SymmetricAlgorithm;
            if (key == null)
                return "";
            key.GenerateKey();
            return Convert.ToBase64String(key.Key);
        }

        /// <summary>
        /// Used to generate and return an IV
        /// </summary>
        public string GenerateIV() {

            SymmetricAlgorithm Iv =
                Activator.CreateInstance(m_algorithm.GetType())
                as SymmetricAlgorithm;
            if (Iv == null)
                return "";
            Iv.GenerateIV();
            return Convert.ToBase64String(Iv.IV);
        }
        /// <summary>
        /// Used to set or return the underlying key of the algorithm
        /// </summary>
        public string Key {
            get {
                return System.Convert.ToBase64String(m_algorithm.Key);
            }
            set {
                m_algorithm.Key = System.Convert.FromBase64CharArray(value.ToCharArray(), 0, value.ToCharArray().Length);
                m_encryptor = m_algorithm.CreateEncryptor();
                m_decryptor = m_algorithm.CreateDecryptor();
            
            }
        }
        /// <summary>
        /// Used to set or retrieve the underlying IV (initilazation vector) of the algorithm
        /// </summary>
        public string IV {
            get {
                return System.Convert.ToBase64String(m_algorithm.IV);
            }
            set {
                m_algorithm.IV = System.Convert.FromBase64CharArray(value.ToCharArray(), 0, value.ToCharArray().Length);
                m_encryptor = m_algorithm.CreateEncryptor();
                m_decryptor = m_algorithm.CreateDecryptor();
            }
        }
    }
}

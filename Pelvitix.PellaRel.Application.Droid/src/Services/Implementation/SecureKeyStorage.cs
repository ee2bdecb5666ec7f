/*
 * Stores small secrets in app preferences, encrypted with an RSA key pair held in the Android
 * Keystore under one fixed alias. PutSecureKey encrypts the bytes with the certificate's public
 * key using PKCS#1 padding and saves them as Base64 under the given name. GetSecureKey reads the
 * Base64 back and decrypts it with the private key, and RemoveSecureKey deletes the preference.
 * InitEntry creates the key pair on the first encryption, under a lock. Encryption and decryption
 * errors are logged and give an empty array.
 */
using Android.Security.Keystore;
using Android.Util;
using Javax.Security.Auth.X500;
using Java.Math;

using System;

using DroidSystem = Java.Security.Cert;
using Javax.Crypto;
using Serilog;
using Java.Util;
using Pelvitix.PellaRel.Domain.UserManagement.DatabaseMigration;

namespace Pelvitix.PellaRel.Application.Droid.Services.Implementation
{
    public class SecureKeyStorage : ISecureKeyStorage
    {
        /// <summary>
        /// Static, so it guards the check-then-create of the keystore entry across all instances.
        /// </summary>
        private static volatile object syncRoot = new object();

        protected ILogger Logger => Serilog.Log.Logger.ForContext("SourceContext", nameof(SecureKeyStorage));
        /// <summary>
        /// One alias serves every key name, so all stored values are encrypted with the same key
        /// pair.
        /// </summary>
        const string KeyEntryAlias = "android_KeyStore_entry";
        const string AndroidKeyStore = "AndroidKeyStore";
        const string RsaAlgorithm = "RSA";

        /// <summary>
        /// Returns an empty array when the name is empty, nothing is stored, or decryption fails,
        /// so callers cannot tell these cases apart.
        /// </summary>
        public byte[] GetSecureKey(string keyName)
        {
            if (string.IsNullOrEmpty(keyName))
            {
                Logger.Warning("keyName must not be null or empty");
                return new byte[] { };
            }

            var key = Xamarin.Essentials.Preferences.Get(keyName, "");
            if (String.IsNullOrEmpty(key))
                return new byte[] { };
            // The stored value is the Base64 of the RSA ciphertext written by PutSecureKey.
            var value = DecryptKey(Convert.FromBase64String(key));
            if (value is null || value.Length == 0)
                return new byte[] { };
            else
                return value;
        }

        public void PutSecureKey(string keyName, byte[] keyData)
        {
            if (string.IsNullOrEmpty(keyName))
            {
                Logger.Warning("keyName must not be null or empty");
                return;
            }
            else if (keyData.Length > 245)
            {
                // Data over 245 bytes is rejected and not stored. With PKCS#1 v1.5 padding an RSA
                // block holds the key size in bytes minus 11, e.g. 256 − 11 = 245 for a 2048-bit
                // key.
                Logger.Warning("keyData must not be more than 245 bytes");
                return;
            }

            byte[] encryptedKeyValue = EncryptKey(keyData);
            // An empty ciphertext means encryption failed. Nothing is written, so any earlier
            // value under this name stays.
            if (encryptedKeyValue != null && encryptedKeyValue.Length == 0)
            {
                Logger.Warning("EncryptedKey length is zero");
                return;
            }

            string encryptedKey = Convert.ToBase64String(encryptedKeyValue);
            // Overwrites any value already stored under the same name.
            Xamarin.Essentials.Preferences.Set(keyName, encryptedKey);
        }

        public void RemoveSecureKey(string keyName)
        {
            if (string.IsNullOrEmpty(keyName))
            {
                Logger.Warning("keyName must not be null or empty");
                return;
            }
            Xamarin.Essentials.Preferences.Remove(keyName);
        }

        byte[] EncryptKey(byte[] originalKey)
        {
            try
            {
                var keyStore = Java.Security.KeyStore.GetInstance(AndroidKeyStore);

                if (keyStore == null)
                {
                    return Array.Empty<byte>();
                }

                // The Android Keystore is loaded with a null parameter before its entries are
                // read.
                keyStore.Load(null);

                Java.Security.KeyStore.IEntry keyEntry;
                // The lock covers only the lookup and creation of the entry, so callers sharing it
                // generate the pair at most once.
                lock (syncRoot)
                {
                    keyEntry = keyStore.GetEntry(KeyEntryAlias, null);
                    if (keyEntry == null)
                    {
                        InitEntry();

                        keyEntry = keyStore.GetEntry(KeyEntryAlias, null);
                    }
                }

                // Anything other than a private key entry under the alias gives an empty result.
                if (!(keyEntry is Java.Security.KeyStore.PrivateKeyEntry privateKeyEntry))
                {
                    return Array.Empty<byte>();
                }

                // Encryption uses the public key from the entry's certificate.
                DroidSystem.Certificate publicKey = privateKeyEntry.Certificate;

                var cipher = Cipher.GetInstance("RSA/ECB/PKCS1Padding");
                if (cipher != null)
                {
                    cipher.Init(CipherMode.EncryptMode, publicKey);

                    return cipher.DoFinal(originalKey);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error Encrypting originalKey:");
            }

            return Array.Empty<byte>();

        }

        /// <summary>
        /// Generates the RSA key pair inside the Android Keystore, allowed to encrypt and decrypt
        /// with PKCS#1 padding. Its certificate is valid from now until ten years later.
        /// </summary>
        void InitEntry()
        {
            var currentLocale = Locale.Default;
            // The default locale is switched to English while the dates and certificate are built,
            // and restored at the end.
            Locale.Default = Locale.English;

            Calendar nowTime = Calendar.Instance;
            Java.Util.Date before = nowTime.Time;
            nowTime.Add(CalendarField.Year, 10);
            Java.Util.Date after = nowTime.Time;

            var purposes = KeyStorePurpose.Encrypt | KeyStorePurpose.Decrypt;

            ////https://docs.microsoft.com/en-us/dotnet/api/android.security.keystore.keygenparameterspec.builder?view=xamarin-android-sdk-11
            var builder = new KeyGenParameterSpec.Builder(KeyEntryAlias, purposes)
                .SetEncryptionPaddings(KeyProperties.EncryptionPaddingRsaPkcs1)
                .SetCertificateSubject(new X500Principal($"CN={KeyEntryAlias}, OU={MainActivity.Instance?.PackageName}"))
                .SetCertificateSerialNumber(BigInteger.One)
                .SetCertificateNotBefore(before)
                .SetCertificateNotAfter(after);

            var builder2 = builder.Build();

            // Generating through the AndroidKeyStore provider stores the pair under KeyEntryAlias;
            // the returned pair itself is not kept.
            var keyPairGenerator = Java.Security.KeyPairGenerator.GetInstance(RsaAlgorithm, AndroidKeyStore);
            keyPairGenerator?.Initialize(builder2);

            if (keyPairGenerator != null)
                keyPairGenerator.GenerateKeyPair();

            Locale.Default = currentLocale;
        }

        /// <summary>
        /// Decrypts with the private key under the alias. A missing entry, a cipher error or bad
        /// ciphertext gives an empty array.
        /// </summary>
        byte[] DecryptKey(byte[] encryptedKey)
        {
            try
            {
                var keyStore = Java.Security.KeyStore.GetInstance(AndroidKeyStore);

                if (keyStore == null)
                {
                    return Array.Empty<byte>();
                }

                keyStore.Load(null);

                // With no entry, nothing was ever encrypted with this alias, so there is nothing
                // to decrypt.
                var privateKeyEntry = keyStore.GetEntry(KeyEntryAlias, null);
                if (!(privateKeyEntry is Java.Security.KeyStore.PrivateKeyEntry privateKey))
                {
                    return new byte[] { };
                }

                Java.Security.IPrivateKey publicKey = privateKey.PrivateKey;
                var cipher = Cipher.GetInstance("RSA/ECB/PKCS1Padding");
                cipher?.Init(CipherMode.DecryptMode, publicKey);

                var originalValue = cipher?.DoFinal(encryptedKey);

                if (originalValue != null)
                {
                    // Return extact decrypted key, changed to fix security null issue while all fields are empty.
                    var trueValue = new byte[originalValue.Length];
                    Buffer.BlockCopy(originalValue, 0, trueValue, 0, trueValue.Length);
                    return trueValue;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error decrypting private key:");
            }

            return Array.Empty<byte>();
        }
    }
}

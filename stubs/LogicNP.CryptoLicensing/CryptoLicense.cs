// Stand-in for LogicNP.CryptoLicensing (the licence library): stores a licence code for real but cannot verify one, so every licence is refused.
using System;
using System.Collections;
using System.IO;
using Microsoft.Win32;

namespace LogicNP.CryptoLicensing
{
    public enum LicenseStorageMode { ToRegistry, ToFile }

    public enum LicenseStatus { NotValidated, Valid }

    public class CryptoLicense : IDisposable
    {
        const string RegistryKey = @"Software\CryptoLicensing";

        public string ValidationKey { get; set; }
        public string LicenseCode { get; set; } = "";
        public LicenseStorageMode StorageMode { get; set; }
        public string FileStoragePath { get; set; }

        // Nothing can be read from a code without verifying it: no status, evaluation days, user data or features.
        public LicenseStatus Status { get { return LicenseStatus.NotValidated; } }
        public int CurrentUsageDays { get; private set; }
        public int MaxUsageDays { get; private set; }
        public bool IsEvaluationLicense() { return false; }
        public Hashtable ParseUserData(string separator) { return new Hashtable(); }
        public bool IsFeaturePresentEx(int feature) { return false; }
        public void ResetEvaluationInfo() { }
        public void ResetStatus() { }

        public virtual byte[] GetLocalMachineCode()
        {
            // Here the machine code is only the UTF-8 bytes of the machine name, so it changes
            // when the machine is renamed and matches on machines that share a name; the library's
            // own machine code is derived from the computer's hardware.
            return System.Text.Encoding.UTF8.GetBytes(Environment.MachineName);
        }

        public string GetLocalMachineCodeAsString()
        {
            return Convert.ToBase64String(GetLocalMachineCode());
        }

        // Reads the stored code; true only when there is one.
        public bool Load()
        {
            string code;
            if (StorageMode == LicenseStorageMode.ToFile)
                code = File.Exists(FileStoragePath) ? File.ReadAllText(FileStoragePath).Trim() : "";
            else
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryKey))
                    code = key.GetValue(ValidationKey, "") as string;
            if (string.IsNullOrEmpty(code))
                return false;
            LicenseCode = code;
            return true;
        }

        public void Save()
        {
            if (StorageMode == LicenseStorageMode.ToFile)
                File.WriteAllText(FileStoragePath, LicenseCode);
            else
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryKey))
                    key.SetValue(ValidationKey, LicenseCode);
        }

        public void Remove()
        {
            LicenseCode = "";
            if (StorageMode == LicenseStorageMode.ToFile)
                File.Delete(FileStoragePath);
            else
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryKey))
                    key.DeleteValue(ValidationKey, false);
        }

        public void Dispose() { }
    }
}

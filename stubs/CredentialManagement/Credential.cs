// Stand-in for the Windows Credential Manager wrapper (CredentialManagement) that the service layer names.
// Each credential is kept, by target, as a JSON file in the user's application data folder,
// so a saved login is there at the next start.
using System;
using System.IO;
using Newtonsoft.Json;

namespace CredentialManagement
{
    public enum CredentialType
    {
        Generic = 1,
    }

    public enum LoginType
    {
        Native,
        Sso,
    }

    public class Credential
    {
        public Credential()
        {
        }

        public Credential(string username, string password, string agency, string target)
        {
            Username = username;
            Password = password;
            Agency = agency;
            Target = target;
        }

        public Credential(string username, string password, string agency, string target, LoginType loginType, CredentialType type)
            : this(username, password, agency, target)
        {
            LoginType = loginType;
            Type = type;
        }

        public string Target { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Agency { get; set; }
        public string SecretKey { get; set; }
        public LoginType LoginType { get; set; }
        public CredentialType Type { get; set; } = CredentialType.Generic;

        private string FilePath
        {
            get
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CredentialManagement");
                return Path.Combine(folder, Uri.EscapeDataString(Target ?? string.Empty) + ".json");
            }
        }

        public bool Exists()
        {
            return File.Exists(FilePath);
        }

        public bool Load()
        {
            if (!Exists())
            {
                return false;
            }
            JsonConvert.PopulateObject(File.ReadAllText(FilePath), this);
            return true;
        }

        /// <summary>
        /// The library's Save writes to Windows Credential Manager; this stub serializes every
        /// public property, Password included, to the JSON file and returns true whenever it does
        /// not throw.
        /// </summary>
        public bool Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(this));
            return true;
        }
    }
}

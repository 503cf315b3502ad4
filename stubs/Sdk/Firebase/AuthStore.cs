// Stands in for Firebase Authentication's servers and its on-device session: the user accounts
// and the signed-in user's id, kept in a file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace Firebase.Auth
{
    /// <summary>
    /// A sign-in provider linked to a user, e.g. "facebook.com" with the Facebook account's id.
    /// </summary>
    internal sealed class ProviderRecord : IUserInfo
    {
        public string ProviderId { get; set; }
        public string Uid { get; set; }
        public string DisplayName { get; set; }
        public string Email { get; set; }
        public string PhotoUrl { get; set; }
    }

    internal sealed class UserRecord
    {
        public string Uid { get; set; }
        public string DisplayName { get; set; } = string.Empty;
        public string PhotoUrl { get; set; }
        public List<ProviderRecord> Providers { get; set; } = new List<ProviderRecord>();
    }

    /// <summary>
    /// The file's content: every user, the signed-in one, and how many were ever made (the seed
    /// of the next generated id, so runs repeat).
    /// </summary>
    internal sealed class AuthStore
    {
        private const string FileName = "firebase_auth_standin.json";
        private const string Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

        public string Current { get; set; }
        public int Created { get; set; }
        public List<UserRecord> Users { get; set; } = new List<UserRecord>();

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, FileName); }
        }

        internal static AuthStore Load()
        {
            string path = FilePath;
            if (File.Exists(path))
            {
                try
                {
                    return JsonSerializer.Deserialize<AuthStore>(File.ReadAllText(path)) ?? new AuthStore();
                }
                catch (JsonException ex)
                {
                    Debug.LogWarning("Firebase Auth stand-in: unreadable " + path + ": " + ex.Message);
                }
            }
            return new AuthStore();
        }

        internal void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(this, new JsonSerializerOptions { WriteIndented = true }));
        }

        internal UserRecord Find(string uid)
        {
            return uid == null ? null : this.Users.Find(user => user.Uid == uid);
        }

        internal UserRecord FindByProvider(string providerId, string providerUid)
        {
            return this.Users.Find(user => user.Providers.Exists(p => p.ProviderId == providerId && p.Uid == providerUid));
        }

        /// <summary>
        /// Adds a user with a new 28-character id, like Firebase's.
        /// </summary>
        internal UserRecord Create()
        {
            this.Created++;
            var random = new System.Random(unchecked(this.Created * 104729 + 7));
            var uid = new StringBuilder();
            for (int i = 0; i < 28; i++)
            {
                uid.Append(Alphabet[random.Next(Alphabet.Length)]);
            }
            var user = new UserRecord { Uid = uid.ToString() };
            this.Users.Add(user);
            return user;
        }
    }
}

// Stands in for the Facebook account on the device and for Facebook's servers: one local account
// (id, name, e-mail, picture URL, age range) kept with its access token in a file under
// Application.persistentDataPath, made on first login; the Graph API answers "me" from it, and
// the image host (through the WWW stand-in) its picture.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Facebook.MiniJSON;
using UnityEngine;

namespace Facebook.Unity
{
    /// <summary>
    /// The stand-in account as kept on disk; Token is null while logged out.
    /// </summary>
    internal sealed class FacebookAccount
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string PictureUrl { get; set; }
        public int AgeMin { get; set; }
        public string Token { get; set; }
        public List<string> Permissions { get; set; } = new List<string>();
        public int Logins { get; set; }
    }

    internal static class FacebookStandIn
    {
        private const string FileName = "facebook_standin.json";
        private const string Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
        private static readonly Regex Modifier = new Regex(@"(\w+)\(([^)]*)\)");

        private static FacebookAccount account;
        private static bool loaded;
        private static AccessToken currentToken;

        /// <summary>
        /// Set when FB.Init completes; cleared by an engine reset (a new launch).
        /// </summary>
        internal static bool Initialized;

        /// <summary>
        /// For tests: the network is down, so login and Graph requests fail with an error.
        /// </summary>
        internal static bool Offline;

        /// <summary>
        /// For tests: the player closes the login dialog, so logins come back cancelled.
        /// </summary>
        internal static bool CancelLogin;

        static FacebookStandIn()
        {
            Engine.Resetting += Reset;
        }

        /// <summary>
        /// The account on this device, or null before the first login.
        /// </summary>
        internal static FacebookAccount Account
        {
            get
            {
                if (!loaded)
                {
                    loaded = true;
                    account = Load();
                }
                return account;
            }
        }

        /// <summary>
        /// The held token string; null when logged out or not initialized.
        /// </summary>
        internal static string Token
        {
            get { return Initialized && Account != null ? account.Token : null; }
        }

        internal static AccessToken CurrentAccessToken
        {
            get
            {
                string token = Token;
                if (token == null)
                {
                    return null;
                }
                if (currentToken == null || currentToken.TokenString != token)
                {
                    currentToken = new AccessToken(token);
                }
                return currentToken;
            }
        }

        internal static void RequireInit(string call)
        {
            if (!Initialized)
            {
                throw new InvalidOperationException("FB." + call + " was called before FB.Init completed.");
            }
        }

        /// <summary>
        /// The account that holds this token, as Facebook's servers would check it; null if the
        /// token is not the live one.
        /// </summary>
        internal static FacebookAccount AccountForToken(string token)
        {
            if (token == null || Account == null || account.Token != token)
            {
                return null;
            }
            return account;
        }

        internal static LoginResult LogIn(List<string> permissions)
        {
            if (CancelLogin)
            {
                return new LoginResult(null, null, true);
            }
            if (Offline)
            {
                return new LoginResult(null, "Login failed: the network is unreachable.", false);
            }

            if (Account == null)
            {
                account = CreateAccount();
            }
            account.Logins++;
            account.Token = MakeToken(account.Logins);
            if (!permissions.Contains("public_profile"))
            {
                permissions.Insert(0, "public_profile");
            }
            account.Permissions = permissions;
            Save();
            return new LoginResult(CurrentAccessToken, null, false);
        }

        internal static void LogOut()
        {
            if (Account != null && account.Token != null)
            {
                account.Token = null;
                account.Permissions = new List<string>();
                Save();
            }
            currentToken = null;
        }

        /// <summary>
        /// Answers a Graph query on the node "me" (or the account's id) with the requested fields,
        /// plus "id" as Graph always adds it; picture and age_range come as nested objects.
        /// </summary>
        internal static GraphResult Graph(string query, HttpMethod method, string token)
        {
            if (Offline)
            {
                return Error("A network error occurred: the host is unreachable.", 1, "OAuthException");
            }
            if (AccountForToken(token) == null)
            {
                return Error("An active access token must be used to query information about the current user.", 2500, "OAuthException");
            }
            if (method != HttpMethod.GET)
            {
                return Error("Unsupported " + method + " request.", 100, "GraphMethodException");
            }

            string path = query ?? string.Empty;
            string fields = "id,name";
            int question = path.IndexOf('?');
            if (question >= 0)
            {
                foreach (string pair in path.Substring(question + 1).Split('&'))
                {
                    int equals = pair.IndexOf('=');
                    if (equals > 0 && pair.Substring(0, equals) == "fields")
                    {
                        fields = Uri.UnescapeDataString(pair.Substring(equals + 1));
                    }
                }
                path = path.Substring(0, question);
            }
            path = path.Trim('/');
            if (path != "me" && path != account.Id)
            {
                return Error("Unknown path components: /" + path, 2500, "OAuthException");
            }

            var answer = new Dictionary<string, object>();
            foreach (string field in SplitFields(fields))
            {
                int dot = field.IndexOf('.');
                string name = dot < 0 ? field : field.Substring(0, dot);
                string modifiers = dot < 0 ? string.Empty : field.Substring(dot + 1);
                switch (name)
                {
                    case "id":
                        answer[name] = account.Id;
                        break;
                    case "name":
                        answer[name] = account.Name;
                        break;
                    case "first_name":
                        answer[name] = account.Name.Split(' ')[0];
                        break;
                    case "last_name":
                        answer[name] = account.Name.Substring(account.Name.LastIndexOf(' ') + 1);
                        break;
                    case "email":
                        // Graph leaves the field out unless the "email" permission was granted.
                        if (account.Permissions.Contains("email"))
                        {
                            answer[name] = account.Email;
                        }
                        break;
                    case "picture":
                        answer[name] = Picture(modifiers);
                        break;
                    case "age_range":
                        answer[name] = new Dictionary<string, object> { { "min", account.AgeMin } };
                        break;
                    default:
                        return Error("(#100) Tried accessing nonexisting field (" + name + ") on node type (User)", 100, "OAuthException");
                }
            }
            if (!answer.ContainsKey("id"))
            {
                answer["id"] = account.Id;
            }
            return new GraphResult(Json.Serialize(answer), null);
        }

        /// <summary>
        /// picture.type(square|small|normal|large).width(n).height(n): a missing side takes the other's size.
        /// </summary>
        private static Dictionary<string, object> Picture(string modifiers)
        {
            int size = 50;
            int width = 0;
            int height = 0;
            foreach (Match match in Modifier.Matches(modifiers))
            {
                string value = match.Groups[2].Value.Trim();
                switch (match.Groups[1].Value)
                {
                    case "type":
                        size = value == "normal" ? 100 : value == "large" ? 200 : 50;
                        break;
                    case "width":
                        int.TryParse(value, out width);
                        break;
                    case "height":
                        int.TryParse(value, out height);
                        break;
                }
            }
            if (width <= 0)
            {
                width = height > 0 ? height : size;
            }
            if (height <= 0)
            {
                height = width;
            }

            var data = new Dictionary<string, object>
            {
                { "height", height },
                { "is_silhouette", false },
                { "url", account.PictureUrl },
                { "width", width },
            };
            return new Dictionary<string, object> { { "data", data } };
        }

        /// <summary>
        /// Facebook's image host: the account's picture URL gives a blank 256x256 PNG; null for any other URL.
        /// </summary>
        internal static byte[] PictureFile(string url)
        {
            return !Offline && Account != null && url == account.PictureUrl ? ImageFile.BlankPng(256, 256) : null;
        }

        /// <summary>
        /// Splits a fields list at the commas that are not inside ( ) or { }.
        /// </summary>
        private static List<string> SplitFields(string fields)
        {
            var result = new List<string>();
            int depth = 0;
            int start = 0;
            for (int i = 0; i <= fields.Length; i++)
            {
                char c = i < fields.Length ? fields[i] : ',';
                if (c == '(' || c == '{')
                {
                    depth++;
                }
                else if (c == ')' || c == '}')
                {
                    depth--;
                }
                else if (c == ',' && depth == 0)
                {
                    string field = fields.Substring(start, i - start).Trim();
                    if (field.Length > 0)
                    {
                        result.Add(field);
                    }
                    start = i + 1;
                }
            }
            return result;
        }

        private static GraphResult Error(string message, int code, string type)
        {
            var error = new Dictionary<string, object>
            {
                { "message", message },
                { "type", type },
                { "code", code },
            };
            string body = Json.Serialize(new Dictionary<string, object> { { "error", error } });
            return new GraphResult(body, message);
        }

        /// <summary>
        /// The seed is fixed, so every fresh data folder gets the same account and runs repeat.
        /// </summary>
        private static FacebookAccount CreateAccount()
        {
            var random = new System.Random(20170425);
            var id = new StringBuilder("10");
            for (int i = 0; i < 13; i++)
            {
                id.Append((char)('0' + random.Next(10)));
            }
            string digits = id.ToString(id.Length - 4, 4);
            return new FacebookAccount
            {
                Id = id.ToString(),
                Name = "Player " + digits,
                Email = "player" + digits + "@example.com",
                PictureUrl = "https://graph.facebook.com/" + id + "/picture",
                AgeMin = 21,
            };
        }

        /// <summary>
        /// A new token for each login, derived from the login count so runs repeat.
        /// </summary>
        private static string MakeToken(int login)
        {
            var random = new System.Random(7919 * login + 17);
            var token = new StringBuilder("EAA");
            for (int i = 0; i < 60; i++)
            {
                token.Append(Alphabet[random.Next(Alphabet.Length)]);
            }
            return token.ToString();
        }

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, FileName); }
        }

        private static FacebookAccount Load()
        {
            string path = FilePath;
            if (!File.Exists(path))
            {
                return null;
            }
            try
            {
                return JsonSerializer.Deserialize<FacebookAccount>(File.ReadAllText(path));
            }
            catch (JsonException ex)
            {
                Debug.LogWarning("Facebook stand-in: unreadable " + path + ": " + ex.Message);
                return null;
            }
        }

        private static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(account, new JsonSerializerOptions { WriteIndented = true }));
        }

        private static void Reset()
        {
            account = null;
            loaded = false;
            currentToken = null;
            Initialized = false;
            Offline = false;
            CancelLogin = false;
        }
    }
}

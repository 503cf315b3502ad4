// Stands in for Firebase.Auth.FirebaseAuth, Credential and FacebookAuthProvider (Firebase Unity
// SDK): anonymous and Facebook sign-in against the local AuthStore. Tasks complete on the next
// frame, on the main thread, through Engine.Post.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Facebook.Unity;
using UnityEngine;

namespace Firebase.Auth
{
    /// <summary>
    /// What a sign-in provider vouches for: here a Facebook access token.
    /// </summary>
    public sealed class Credential
    {
        internal Credential(string provider, string token)
        {
            this.Provider = provider;
            this.Token = token;
        }

        internal string Provider { get; private set; }

        internal string Token { get; private set; }

        /// <summary>
        /// Checks the token with the Facebook stand-in, as Firebase's servers would, and returns
        /// the provider entry it stands for.
        /// </summary>
        internal ProviderRecord Verify()
        {
            FacebookAccount account = this.Provider == FacebookAuthProvider.ProviderId
                ? FacebookStandIn.AccountForToken(this.Token)
                : null;
            if (account == null)
            {
                throw new FirebaseAuthError("The supplied auth credential is malformed or has expired.");
            }
            return new ProviderRecord
            {
                ProviderId = this.Provider,
                Uid = account.Id,
                DisplayName = account.Name,
                Email = account.Permissions.Contains("email") ? account.Email : null,
                PhotoUrl = account.PictureUrl,
            };
        }
    }

    public static class FacebookAuthProvider
    {
        internal const string ProviderId = "facebook.com";

        public static Credential GetCredential(string accessToken)
        {
            return new Credential(ProviderId, accessToken);
        }
    }

    /// <summary>
    /// The error a faulted task carries (wrapped in an AggregateException).
    /// </summary>
    internal sealed class FirebaseAuthError : Exception
    {
        internal FirebaseAuthError(string message) : base(message)
        {
        }
    }

    public sealed class FirebaseAuth
    {
        internal const string AlreadyLinkedMessage = "This credential is already associated with a different user account.";

        private static FirebaseAuth defaultInstance;

        /// <summary>
        /// For tests: the network is down, so every request faults with a network error.
        /// </summary>
        internal static bool Offline;

        private readonly AuthStore store;
        private readonly Dictionary<string, FirebaseUser> users = new Dictionary<string, FirebaseUser>();
        private FirebaseUser currentUser;

        static FirebaseAuth()
        {
            Engine.Resetting += Reset;
        }

        private FirebaseAuth()
        {
            this.store = AuthStore.Load();
            UserRecord current = this.store.Find(this.store.Current);
            this.currentUser = current != null ? this.UserFor(current) : null;
        }

        /// <summary>
        /// Raised when the signed-in user changes (sign-in as another user, sign-out, deletion).
        /// </summary>
        public event EventHandler StateChanged;

        /// <summary>
        /// One per launch: made on first use from the file, so the signed-in user survives restarts.
        /// </summary>
        public static FirebaseAuth DefaultInstance
        {
            get
            {
                if (defaultInstance == null)
                {
                    defaultInstance = new FirebaseAuth();
                }
                return defaultInstance;
            }
        }

        public FirebaseUser CurrentUser
        {
            get { return this.currentUser; }
        }

        /// <summary>
        /// Keeps the signed-in anonymous user; otherwise makes a new anonymous user and signs it in.
        /// </summary>
        public Task<FirebaseUser> SignInAnonymouslyAsync()
        {
            return this.Run(() =>
            {
                if (this.currentUser != null && this.currentUser.Record.Providers.Count == 0)
                {
                    return this.currentUser;
                }
                UserRecord user = this.store.Create();
                this.SetCurrent(user);
                return this.currentUser;
            });
        }

        /// <summary>
        /// Signs in the user linked to the credential's Facebook account, making one if none is.
        /// </summary>
        public Task<FirebaseUser> SignInWithCredentialAsync(Credential credential)
        {
            if (credential == null)
            {
                throw new ArgumentNullException("credential");
            }
            return this.Run(() =>
            {
                ProviderRecord provider = credential.Verify();
                UserRecord user = this.store.FindByProvider(provider.ProviderId, provider.Uid);
                if (user == null)
                {
                    user = this.store.Create();
                    user.DisplayName = provider.DisplayName;
                    user.PhotoUrl = provider.PhotoUrl;
                    user.Providers.Add(provider);
                }
                this.SetCurrent(user);
                return this.currentUser;
            });
        }

        public void SignOut()
        {
            this.SetCurrent(null);
        }

        internal Task<FirebaseUser> Link(FirebaseUser target, Credential credential)
        {
            if (credential == null)
            {
                throw new ArgumentNullException("credential");
            }
            return this.Run(() =>
            {
                UserRecord user = this.RequireUser(target);
                ProviderRecord provider = credential.Verify();
                UserRecord holder = this.store.FindByProvider(provider.ProviderId, provider.Uid);
                if (holder != null && holder != user)
                {
                    throw new FirebaseAuthError(AlreadyLinkedMessage);
                }
                if (user.Providers.Exists(p => p.ProviderId == provider.ProviderId))
                {
                    throw new FirebaseAuthError("User has already been linked to the given provider.");
                }
                user.Providers.Add(provider);
                if (string.IsNullOrEmpty(user.DisplayName))
                {
                    user.DisplayName = provider.DisplayName;
                }
                if (string.IsNullOrEmpty(user.PhotoUrl))
                {
                    user.PhotoUrl = provider.PhotoUrl;
                }
                this.store.Save();
                return target;
            });
        }

        internal Task Delete(FirebaseUser target)
        {
            return this.Run(() =>
            {
                UserRecord user = this.RequireUser(target);
                this.store.Users.Remove(user);
                this.users.Remove(user.Uid);
                if (this.currentUser == target)
                {
                    this.SetCurrent(null);
                }
                else
                {
                    this.store.Save();
                }
                return target;
            });
        }

        private UserRecord RequireUser(FirebaseUser target)
        {
            UserRecord user = this.store.Find(target.UserId);
            if (user == null)
            {
                throw new FirebaseAuthError("There is no user record corresponding to this identifier. The user may have been deleted.");
            }
            return user;
        }

        private FirebaseUser UserFor(UserRecord record)
        {
            FirebaseUser user;
            if (!this.users.TryGetValue(record.Uid, out user))
            {
                user = new FirebaseUser(this, record);
                this.users[record.Uid] = user;
            }
            return user;
        }

        /// <summary>
        /// Saves the signed-in user's id and raises StateChanged if it changed.
        /// </summary>
        private void SetCurrent(UserRecord record)
        {
            FirebaseUser previous = this.currentUser;
            this.currentUser = record != null ? this.UserFor(record) : null;
            this.store.Current = record != null ? record.Uid : null;
            this.store.Save();
            if (previous != this.currentUser && this.StateChanged != null)
            {
                this.StateChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Does the request on the next frame (the server's answer) and completes the task there.
        /// </summary>
        private Task<FirebaseUser> Run(Func<FirebaseUser> request)
        {
            var source = new TaskCompletionSource<FirebaseUser>();
            Engine.Post(() =>
            {
                try
                {
                    if (Offline)
                    {
                        throw new FirebaseAuthError("A network error (such as timeout, interrupted connection or unreachable host) has occurred.");
                    }
                    source.SetResult(request());
                }
                catch (FirebaseAuthError ex)
                {
                    source.SetException(ex);
                }
            });
            return source.Task;
        }

        private static void Reset()
        {
            defaultInstance = null;
            Offline = false;
        }
    }
}

// Stands in for Firebase.Auth.FirebaseUser and IUserInfo (Firebase Unity SDK): a view of one
// user of the local AuthStore.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Firebase.Auth
{
    /// <summary>
    /// One provider's view of a user, e.g. ProviderId "facebook.com" with the Facebook name.
    /// </summary>
    public interface IUserInfo
    {
        string ProviderId { get; }

        string DisplayName { get; }

        /// <summary>
        /// Null unless the provider shared it (Facebook: the "email" permission).
        /// </summary>
        string Email { get; }
    }

    public sealed class FirebaseUser
    {
        private readonly FirebaseAuth auth;

        internal FirebaseUser(FirebaseAuth auth, UserRecord record)
        {
            this.auth = auth;
            this.Record = record;
        }

        internal UserRecord Record { get; private set; }

        public string UserId
        {
            get { return this.Record.Uid; }
        }

        /// <summary>
        /// Empty for an anonymous user; the Facebook name once Facebook is linked.
        /// </summary>
        public string DisplayName
        {
            get { return this.Record.DisplayName ?? string.Empty; }
        }

        public Uri PhotoUrl
        {
            get { return string.IsNullOrEmpty(this.Record.PhotoUrl) ? null : new Uri(this.Record.PhotoUrl); }
        }

        /// <summary>
        /// The linked providers; empty for an anonymous user.
        /// </summary>
        public IEnumerable<IUserInfo> ProviderData
        {
            get { return new List<IUserInfo>(this.Record.Providers); }
        }

        /// <summary>
        /// Links the credential's Facebook account to this user; faults with "This credential is
        /// already associated with a different user account." when another user holds it.
        /// </summary>
        public Task<FirebaseUser> LinkWithCredentialAsync(Credential credential)
        {
            return this.auth.Link(this, credential);
        }

        /// <summary>
        /// Removes the user; if it is the signed-in one, the session is signed out.
        /// </summary>
        public Task DeleteAsync()
        {
            return this.auth.Delete(this);
        }
    }
}

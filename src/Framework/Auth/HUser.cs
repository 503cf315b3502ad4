/*
 * Read-only user record handed out by the auth service. It is built either from a Firebase user,
 * copying its name, id and photo URL at that moment, or from a bare offline uid with an empty name
 * and no avatar.
 */
using System;

namespace H.Framework.Auth
{
    public class HUser : IUser
    {
        string displayName;
        string uId;
        Uri avatarUrl;

        public HUser(Firebase.Auth.FirebaseUser firebaseUser)
        {
            displayName = firebaseUser.DisplayName;
            uId = firebaseUser.UserId;
            avatarUrl = firebaseUser.PhotoUrl;
        }

        public HUser(string uid)
        {
            displayName = string.Empty;
            uId = uid;
            avatarUrl = null;
        }

        #region IUser implementation
        public string DisplayName
        {
            get
            {
                return displayName;
            }
        }

        public string UId
        {
            get
            {
                return uId;
            }
        }

        public Uri AvatarUrl
        {
            get
            {
                return avatarUrl;
            }
        }
        #endregion
    }
}

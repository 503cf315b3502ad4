/*
 * A signed-in user's display name, uid and avatar address.
 */
using System;

namespace H.Framework.Auth
{
    public interface IUser
    {
        string DisplayName { get; }
        string UId { get; }
        Uri AvatarUrl { get; }
    }
}

// Stands in for the Facebook SDK's result types (IGraphResult, ILoginResult) and AccessToken.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public interface IGraphResult
    {
        /// <summary>
        /// The response body: the JSON answer, or the JSON error body when Error is set.
        /// </summary>
        string RawResult { get; }

        /// <summary>
        /// Null on success, otherwise the error message.
        /// </summary>
        string Error { get; }
    }

    public interface ILoginResult
    {
        /// <summary>
        /// The new token, or null when the login failed or was cancelled.
        /// </summary>
        AccessToken AccessToken { get; }

        string Error { get; }

        bool Cancelled { get; }
    }

    public class AccessToken
    {
        private readonly string tokenString;
        private readonly string userId;
        private readonly List<string> permissions;

        internal AccessToken(string tokenString, string userId, IEnumerable<string> permissions)
        {
            this.tokenString = tokenString;
            this.userId = userId;
            this.permissions = new List<string>(permissions);
        }

        /// <summary>
        /// The token of the signed-in account, or null when logged out or not initialized.
        /// </summary>
        public static AccessToken CurrentAccessToken
        {
            get { return FacebookStandIn.CurrentAccessToken; }
        }

        public string TokenString
        {
            get { return this.tokenString; }
        }

        public string UserId
        {
            get { return this.userId; }
        }

        internal IReadOnlyList<string> Permissions
        {
            get { return this.permissions; }
        }
    }

    internal sealed class GraphResult : IGraphResult
    {
        internal GraphResult(string rawResult, string error)
        {
            this.RawResult = rawResult;
            this.Error = error;
        }

        public string RawResult { get; private set; }

        public string Error { get; private set; }
    }

    internal sealed class LoginResult : ILoginResult
    {
        internal LoginResult(AccessToken accessToken, string error, bool cancelled)
        {
            this.AccessToken = accessToken;
            this.Error = error;
            this.Cancelled = cancelled;
        }

        public AccessToken AccessToken { get; private set; }

        public string Error { get; private set; }

        public bool Cancelled { get; private set; }
    }
}

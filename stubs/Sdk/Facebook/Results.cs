// Stands in for the Facebook SDK's result types (IGraphResult, ILoginResult) and AccessToken.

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

        internal AccessToken(string tokenString)
        {
            this.tokenString = tokenString;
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

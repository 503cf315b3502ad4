/*
 * Database service contract, initialized with a url string.
 */
namespace H.Framework.Database
{
    public interface IDatabaseService
    {
        void Init(string url);
    }
}

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace H.Framework.Database
{
    /// <summary>
    /// The one connection to the game server's database; leaderboards and cloud saves reach it
    /// through HFramework.Database.Service, after Init has named the store.
    /// </summary>
    public class DatabaseModule : MonoBehaviour, IDatabaseService
    {
        private GameServer.Database database;

        public void Init(string url)
        {
            database = GameServer.Database.Connect(url);
        }

        /// <summary>
        /// onValue gets null when nothing is stored at the path.
        /// </summary>
        public void Get(string path, UnityAction<string> onValue, UnityAction<string> onError)
        {
            database.Get(path, json => onValue(json), Forward(onError));
        }

        /// <summary>
        /// A null json removes what is stored at the path.
        /// </summary>
        public void Set(string path, string json, UnityAction onDone, UnityAction<string> onError)
        {
            database.Set(path, json, () =>
            {
                if (onDone != null)
                {
                    onDone();
                }
            }, Forward(onError));
        }

        /// <summary>
        /// The children of path ordered by the number in their orderByChild field, lowest first,
        /// the highest limit of them, from startAt when given: key and JSON of each.
        /// </summary>
        public void Query(string path, string orderByChild, long? startAt, int limit, UnityAction<List<KeyValuePair<string, string>>> onValues, UnityAction<string> onError)
        {
            database.Query(path, orderByChild, startAt, limit, values => onValues(values), Forward(onError));
        }

        private static System.Action<string> Forward(UnityAction<string> onError)
        {
            return error =>
            {
                if (onError != null)
                {
                    onError(error);
                }
            };
        }
    }
}

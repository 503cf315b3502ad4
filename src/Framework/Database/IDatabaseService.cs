using System.Collections.Generic;
using UnityEngine.Events;

namespace H.Framework.Database
{
    public interface IDatabaseService
    {
        /// <summary>
        /// Every part of database setup goes through url; the other members read and write by
        /// path, and their answers arrive later through the callbacks, as over a network.
        /// </summary>
        void Init(string url);
        /// <summary>
        /// onValue gets null when nothing is stored at the path.
        /// </summary>
        void Get(string path, UnityAction<string> onValue, UnityAction<string> onError);
        /// <summary>
        /// A null json removes what is stored at the path.
        /// </summary>
        void Set(string path, string json, UnityAction onDone, UnityAction<string> onError);
        /// <summary>
        /// The children of path ordered by the number in their orderByChild field, lowest first,
        /// the highest limit of them, from startAt when given: key and JSON of each.
        /// </summary>
        void Query(string path, string orderByChild, long? startAt, int limit, UnityAction<List<KeyValuePair<string, string>>> onValues, UnityAction<string> onError);
    }
}

/*
 * Serializable record of one leaderboard entry: score, timestamp in seconds, display name and
 * avatar URL. The uid is marked NonSerialized and is skipped by serialization, so only the
 * constructors fill it, and it is read through UID.
 */
using System;
using H.Common.Utils;
using H.Framework.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace H.Framework.Leaderboards
{
    [Serializable]
    public class ScoreNode
    {
        [NonSerialized]
        private string uid;

        public long score;
        public long timestamp;
        public string displayName;
        public string avatarUrl;

        public ScoreNode()
        {}
        
        /// <summary>
        /// Uses blank strings rather than nulls, and takes the timestamp from the current time.
        /// </summary>
        public ScoreNode(long score)
        {
            this.score = score;
            displayName = string.Empty;
            uid = string.Empty;
            avatarUrl = string.Empty;
            timestamp = DateTimeHelper.TimestampSeconds();
        }

        public ScoreNode(long score, string displayName, string avatarUrl, string uid)
        {
            this.score = score;
            this.displayName = displayName;
            this.uid = uid;
            this.avatarUrl = avatarUrl;
            timestamp = DateTimeHelper.TimestampSeconds();
        }

        /// <summary>
        /// The only constructor that keeps a given timestamp instead of taking the current one.
        /// </summary>
        public ScoreNode(long score, string displayName, string avatarUrl, long timestamp, string uid)
        {
            this.score = score;
            this.displayName = displayName;
            this.uid = uid;
            this.avatarUrl = avatarUrl;
            this.timestamp = timestamp;
        }

        public string UID { get { return uid; } }
        
        public DateTime StampDate
        {
            get { return DateTimeHelper.GetDate(timestamp); }
        }
    }
}

/*
 * Holds per-player statistics that are attached to analytics events: an ID type, a session count,
 * a game flag and a list of named integer counters. Every setter and counter update except IsGame
 * writes through SaveLocally at once. BuildParametersDictionary flattens the ID type and the
 * counters into one parameter map. MergeSave combines this data with another copy.
 */
using H.Common.Analytics;
using System.Collections.Generic;
using UnityEngine;

namespace H.Common
{
    /// <summary>
    /// A name and value pair kept in a list; lookups by name go through the linear scan in
    /// IndexOfEventParam.
    /// </summary>
    [System.Serializable]
    public struct StatisticsEventParam
    {
        [SerializeField]
        public string paramName;
        [SerializeField]
        public int paramValue;

        public StatisticsEventParam(string name, int value)
        {
            paramName = name;
            paramValue = value;
        }
    }

    [System.Serializable]
    public class StatisticsSaveData : AbstractSaveData
    {
        [SerializeField]
        internal string idType = null;

        [SerializeField]
        private int sessions = 0;

        [SerializeField]
        private bool isGame = false;

        [SerializeField]
        internal List<StatisticsEventParam> eventParams = new List<StatisticsEventParam>();       

        public string IDType
        {
            get { return idType; }
            set { idType = value; SaveLocally(); }            
        }

        public int Sessions
        {
            get { return sessions; }
            set { sessions = value; SaveLocally(); }
        }


        public void AddEventParam(string paramName, int paramValue)
        {
            int paramIndex = IndexOfEventParam(paramName);
            // Keeps names unique: an existing name is overwritten in place and a new name is
            // appended. The entry is a struct, so it is replaced with a new value rather than
            // edited.
            if (paramIndex != -1)
                eventParams[paramIndex] = new StatisticsEventParam(paramName, paramValue);
            else
                eventParams.Add(new StatisticsEventParam(paramName, paramValue));
            SaveLocally();
        }

        public void IncrementEventParam(string paramName)
        {
            int paramIndex = IndexOfEventParam(paramName);
            if (paramIndex != -1)
                eventParams[paramIndex] = new StatisticsEventParam(paramName, eventParams[paramIndex].paramValue + 1);
            else
                eventParams.Add(new StatisticsEventParam(paramName, 1));
            SaveLocally();
        }

        public object GetParamIfExist(string paramName)
        {
            int paramIndex = IndexOfEventParam(paramName);
            // Boxes the value so callers can tell a missing name, which gives null, from a stored
            // 0.
            return paramIndex != -1 ? (object)eventParams[paramIndex].paramValue : null;
        }

        private int IndexOfEventParam(string paramName)
        {
            for (int i = 0; i < eventParams.Count; i++)
                if (eventParams[i].paramName == paramName)
                    return i;
            return -1;
        }

        public override bool IsLocal { get { return false; } }

        public Dictionary<string, object> BuildParametersDictionary()
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            if(!string.IsNullOrEmpty(idType))
                parameters.Add(AnalyticsConst.PARAM_ID_TYPE, idType);
            foreach (var paramData in eventParams)
                parameters.Add(paramData.paramName, paramData.paramValue);
            return parameters;
        }

        public bool IsGame
        {
            get { return isGame; }
            // Unlike the other setters, this one does not save.
            set { isGame = value; }
        }

        public override void MergeSave(AbstractSaveData mergeWith)
        {
            StatisticsSaveData statisticsSave = mergeWith as StatisticsSaveData;
            // Keeps the larger session count, so 5 and 8 merge to 8.
            sessions = sessions >= statisticsSave.Sessions ? sessions : statisticsSave.Sessions;

            // Facebook outranks every other ID type. If neither copy is Facebook, an online ID
            // here is kept; otherwise the other copy's type is taken unless it is the offline
            // value. For example, local offline with other online gives online, and local online
            // with other offline stays online. The fields are set directly, so the merge itself
            // does not save.
            if (idType != AnalyticsConst.VALUE_FACEBOOK_ID)
            {
                idType = (statisticsSave.IDType == AnalyticsConst.VALUE_FACEBOOK_ID) ? AnalyticsConst.VALUE_FACEBOOK_ID : idType;

                if (idType != AnalyticsConst.VALUE_ONLINE_ID)
                    idType = (statisticsSave.IDType != AnalyticsConst.VALUE_OFFLINE_ID) ? statisticsSave.IDType : idType;
            }
        }

        public override void SaveLocally()
        {
            HCommon.Save.SaveStatistics(this, true);
        }

    }
}

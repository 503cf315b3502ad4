using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;

namespace H.Framework.Auth
{
    public static class TaskExtensions
    {
        /// <summary>
        /// True when the task faulted or was cancelled, so the caller takes its fallback path; the
        /// warning is logged and handed to errorHandler when there is one.
        /// </summary>
        public static bool HandleTaskWarning(this Task task, UnityAction<string> errorHandler, string faultedMessage, string canceledMessage)
        {
            string warning;
            if (task.IsCanceled)
            {
                warning = canceledMessage;
            }
            else if (task.IsFaulted)
            {
                warning = faultedMessage + task.Exception.GetBaseException().Message;
            }
            else
            {
                return false;
            }

            Debug.LogWarning(warning);
            if (errorHandler != null)
            {
                errorHandler(warning);
            }
            return true;
        }
    }
}

// Stands in for Firebase.Extensions.TaskExtension (Firebase Unity SDK): a task's continuation run
// on Unity's main thread, here the engine's frame loop.
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase.Extensions
{
    public static class TaskExtension
    {
        public static Task ContinueWithOnMainThread(this Task task, Action<Task> continuation)
        {
            return task.ContinueWith(continuation, Engine.MainThreadScheduler);
        }

        public static Task ContinueWithOnMainThread<T>(this Task<T> task, Action<Task<T>> continuation)
        {
            return task.ContinueWith(continuation, Engine.MainThreadScheduler);
        }
    }
}

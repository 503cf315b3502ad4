/*
 * Keeps one UnityEvent per event name in a dictionary on a single scene component, reached through
 * the static instance property, which finds the component on first use and runs Init to create the
 * dictionary. Components register parameterless callbacks with StartListening and remove them with
 * StopListening, and TriggerEvent invokes whatever is registered under a name at that moment. A
 * name gets its UnityEvent the first time anything listens to it, so triggering a name nobody has
 * listened to does nothing. Two static actions announce when the manager has been initialised and
 * when it is destroyed.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

/// <summary>
/// Global event system to allow two different game objects to communicate without using the Find function 
/// which is quite slow. Calls are based on a string event name.
/// </summary>
public class EventManager : MonoBehaviour
{               public static UnityAction OnEventManagerInitialized;
                /// <summary>
                /// Invoked from OnDestroy. OnEventManagerInitialized above is invoked from Init,
                /// which runs when an instance lookup finds the component. Each action is invoked
                /// only when it is non-null.
                /// </summary>
                public static UnityAction OnEventManagerDestroyed;

                /// <summary>
                /// Maps an event name to its UnityEvent. It stays null until the instance getter
                /// has found the component and run Init.
                /// </summary>
                private Dictionary <string, UnityEvent> eventDictionary;
                /// <summary>
                /// Cached component, assigned only inside the instance getter.
                /// </summary>
                private static EventManager eventManager;

                public static EventManager instance
                {
                                get
                                {
                                                // Unity's overloaded null check also treats a
                                                // destroyed component as missing, so the first read
                                                // after the manager is destroyed searches the scene
                                                // again.
                                                if (!eventManager)
                                                {
                
                                                                // Returns an active EventManager in the scene, or
                                                                // null if there is none.
                                                                eventManager = FindObjectOfType (typeof (EventManager)) as EventManager;
                
                                                                if (!eventManager)
                                                                {
                                                                                Debug.Log ("Something goes wrong. Maybe you forgot about attaching script to the object?");
                                                                }

                                                                else
                                                                {

                                                                                eventManager.Init ();
                                                                }
                                                }
                
                                                // This is null when no component was found.
                                                // StartListening checks for that, and StopListening
                                                // checks the cached field instead.
                                                return eventManager;
                                }
                }

                void Init ()
                {
                                // Because of the null check, a second Init keeps the listeners
                                // already registered instead of replacing the dictionary.
                                if (eventDictionary == null)
                                {
                                                eventDictionary = new Dictionary<string, UnityEvent> ();
                                }

                                if (OnEventManagerInitialized != null)
                                {
                                                OnEventManagerInitialized ();
                                }
                }

                void OnDestroy ()
                {
                                if (OnEventManagerDestroyed != null)
                                {
                                                OnEventManagerDestroyed ();
                                }
                }
                /// <summary>
                /// Adds listener under eventName and creates that name's UnityEvent the first time
                /// anything registers for it.
                /// </summary>
                public static void StartListening (string eventName, UnityAction listener)
                {
                                UnityEvent thisEvent = null;
                
                                // With no EventManager in the scene, the registration is dropped
                                // without an error.
                                if (instance == null)
                                {
                                                return;
                                }

                                if (instance.eventDictionary.TryGetValue (eventName, out thisEvent))
                                {
                                                thisEvent.AddListener (listener);
                                }
                                else
                                {
                                                thisEvent = new UnityEvent ();
                                                thisEvent.AddListener (listener);
                                                instance.eventDictionary.Add (eventName, thisEvent);
                                }
                }

                public static void StopListening (string eventName, UnityAction listener)
                {
                                // Checks the cached field rather than instance, so removing a
                                // listener never starts a scene search or an Init. If no manager
                                // was found yet, or it has been destroyed, the call does nothing.
                                if (eventManager == null)
                                {
                                                return;
                                }

                                UnityEvent thisEvent = null;

                                // A name that was never listened to has no entry, so removal does
                                // nothing.
                                if (instance.eventDictionary.TryGetValue (eventName, out thisEvent))
                                {
                                                thisEvent.RemoveListener (listener);
                                }
                }

                /// <summary>
                /// Listeners run synchronously, before this call returns. A listener that triggers
                /// another event runs that event's listeners nested inside this call.
                /// </summary>
                public static void TriggerEvent (string eventName)
                {
                                UnityEvent thisEvent = null;

                                if (instance.eventDictionary.TryGetValue (eventName, out thisEvent))
                                {
                                                thisEvent.Invoke ();
                                }
                }
}

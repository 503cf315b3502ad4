// Stands in for the Tenjin Unity SDK's BaseTenjin and AndroidTenjin (install attribution); the
// facade class Tenjin itself is in src/Tenjin.cs. It writes what it was given to the log.
using UnityEngine;

/// <summary>
/// The SDK object that Tenjin.getInstance makes: Init with the API key, then Connect.
/// </summary>
public abstract class BaseTenjin : MonoBehaviour
{
    public abstract void Init(string apiKey);

    /// <summary>
    /// Reports an app open (and the install, the first time) to Tenjin.
    /// </summary>
    public abstract void Connect();

    public abstract void SendEvent(string eventName);

    public abstract void SendEvent(string eventName, string eventValue);
}

public class AndroidTenjin : BaseTenjin
{
    internal string ApiKey { get; private set; }

    public override void Init(string apiKey)
    {
        this.ApiKey = apiKey;
        Debug.Log("Tenjin: Init(apiKey: " + apiKey + ")");
    }

    public override void Connect()
    {
        if (this.ApiKey == null)
        {
            Debug.LogWarning("Tenjin: Connect called before Init");
            return;
        }
        Debug.Log("Tenjin: Connect (apiKey: " + this.ApiKey + ")");
    }

    public override void SendEvent(string eventName)
    {
        Debug.Log("Tenjin: SendEvent(" + eventName + ")");
    }

    public override void SendEvent(string eventName, string eventValue)
    {
        Debug.Log("Tenjin: SendEvent(" + eventName + ", " + eventValue + ")");
    }
}

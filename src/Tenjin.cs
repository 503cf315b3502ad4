using System.Collections.Generic;
using System;
using UnityEngine;

public static class Tenjin
{

	private static Dictionary<string, BaseTenjin> _instances = new Dictionary<string, BaseTenjin>();
	
	/// <summary>
	/// Caches one instance per API key, so repeated calls with the same key return that object and
	/// Init runs once per key.
	/// </summary>
	public static BaseTenjin getInstance(String apiKey) 
	{
		if (!_instances.ContainsKey(apiKey)) 
		{
			// A null key makes the dictionary throw.
			_instances.Add(apiKey, createTenjin(apiKey));
		}
		return _instances[apiKey];
	}

	private static BaseTenjin createTenjin(String apiKey)
	{
		// Hidden, unsaved and kept across scene loads. Always an Android implementation.
		GameObject go = new GameObject("Tenjin");
		go.hideFlags = HideFlags.HideAndDontSave;
		GameObject.DontDestroyOnLoad(go);
		BaseTenjin tenjin = go.AddComponent<AndroidTenjin>();

		tenjin.Init(apiKey);

		return tenjin;

	}

	/// <summary>
	/// deferredDeeplinkDelegate callback delegate. This will be called if a deferred deeplink is
	/// is retrived from Tenjin.
	/// </summary>
	public delegate void DeferredDeeplinkDelegate(Dictionary<string, string> deferredLinkData);
}

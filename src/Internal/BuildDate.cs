/*
 * Asset holding a build date string, which the developer console loads by name from Resources.
 */
using UnityEngine;

namespace H.Internal
{
	public class BuildDate : ScriptableObject
	{
		public string buildDate;
	}
}

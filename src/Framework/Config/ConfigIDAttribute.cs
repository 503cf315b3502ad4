/*
 * Marker attribute on a config's ID field, for a property drawer to pick out.
 */
using UnityEngine;

namespace H.Framework.Config
{
    public class ConfigIDAttribute : PropertyAttribute
    {	
    }
}

using System;
using H.Framework.Utils;
using UnityEngine.Events;

namespace H.Common
{
    public static partial class HCommon
    {
        /// <summary>
        /// Access Development api using this.
        /// </summary>
        public static class Development
        {
            /// <summary>
            /// Add button which opens Development on click.
            /// </summary>
            /// <param name="name">Name displayed on button.</param>
            /// <param name="action">Action called when button is clicked.</param>
            public static void AddDevelopmentButton(string name, UnityAction action)
            {
            }

            /// <summary>
            /// Remove development button with name.
            /// </summary>
            /// <param name="name">Name of button.</param>
            public static void RemoveDevelopementButton(string name)
            {
            }
        }
    }
}

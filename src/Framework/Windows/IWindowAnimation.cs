/*
 * Window animation contract in which Show and Hide each return a float.
 */
using UnityEngine;

namespace H.Framework.Windows
{
    public interface IWindowAnimation
    {
        float Show();

        float Hide();
    }
}

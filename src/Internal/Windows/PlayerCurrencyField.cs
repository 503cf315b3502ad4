/*
 * Declares an empty MonoBehaviour with no fields or behaviour of its own.
 */
using UnityEngine;

namespace H.Internal.Windows
{
    public class PlayerCurrencyField : MonoBehaviour
    {
    }
}

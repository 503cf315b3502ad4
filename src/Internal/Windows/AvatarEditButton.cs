/*
 * Button handler, called by name, that opens the avatars window.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace H.Internal.Windows
{
	public class AvatarEditButton : MonoBehaviour
	{
		[UsedImplicitly]
		public void OpenAvatarsWindow()
		{
			HInternal.Windows.OpenAvatars();
		}
	}
}

/*
 * Local sound and music toggles, both on by default. Merging leaves them unchanged, and saving
 * goes through HInternal.Save.SaveSystemSettings.
 */
using H.Common;
using UnityEngine;

namespace H.Internal.Save
{
	public class SystemSettingsSave : AbstractSaveData
	{
		[SerializeField]
		public bool isSFXEnable = true;

		[SerializeField]
		public bool isMusicEnable = true;

		public override bool IsLocal => true;

		public override void MergeSave(AbstractSaveData mergeWith)
		{
			//do nothing
		}

		public override void SaveLocally()
		{
			HInternal.Save.SaveSystemSettings(this, true);
		}
	}
}

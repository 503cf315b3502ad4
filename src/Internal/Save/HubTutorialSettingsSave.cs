/*
 * Saved count of opened hub tutorials. It is not local, and merging keeps the larger count: a
 * local count of 2 merged with 5 becomes 5.
 */
using H.Common;
using UnityEngine;

namespace H.Internal.Save
{
	public class HubTutorialSettingsSave : AbstractSaveData
	{
		[SerializeField]
		private int openedTutorials;

		public int OpenedTutorials => openedTutorials;

		public void OpenTutorial()
		{
			openedTutorials++;
		}

		public override bool IsLocal => false;

		public override void MergeSave(AbstractSaveData mergeWith)
		{
			HubTutorialSettingsSave save = mergeWith as HubTutorialSettingsSave;

			if (openedTutorials < save.openedTutorials)
			{
				openedTutorials = save.openedTutorials;
			}
		}

		public override void SaveLocally()
		{
			HCommon.Save.SaveGame(this, true);
		}
	}
}

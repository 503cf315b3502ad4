/*
 * Holds serialized image and text references for a currency video pack button; its click handler
 * has an empty body.
 */
using H.Framework.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace H.Internal.Windows
{
	public class CurrencyVideoPackButton : MonoBehaviour
	{
		[SerializeField]
		private Image imageField;

		[SerializeField]
		private Image hardCurrencyIcon;

		[SerializeField]
		private Text nameField;

		[SerializeField]
		private Text valueField;


		public void OnClick()
		{
		}
	}
}

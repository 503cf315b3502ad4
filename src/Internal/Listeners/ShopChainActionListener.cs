/*
 * Chains shop windows that are opened from one another. Buying an item runs the stored action and
 * closes the window. Hiding or cancelling closes every window up the chain. AddChainActionListener
 * attaches a listener to a newly opened window and links it to the listener of the window that
 * holds the opening button.
 */
using H.Framework.Windows;
using UnityEngine;
using UnityEngine.Events;

namespace H.Internal.Listeners
{
	[RequireComponent(typeof(Window))]
	public class ShopChainActionListener : MonoBehaviour
	{
		[HideInInspector]
		public UnityAction onBuyItem;

		[HideInInspector]
		public ShopChainActionListener parentListener;

		private void Start()
		{
			Window window = GetComponent<Window>();
			window.OnWindowHide += CancelAction;
		}

		public void CancelAction()
		{
			Window window = GetComponent<Window>();
			// Unsubscribed first, so the Hide call in CloseWindow does not call CancelAction again
			// for this window.
			window.OnWindowHide -= CancelAction;
			if (parentListener != null)
			{
				parentListener.CancelAction();
			}
			CloseWindow();
		}

		public void BoughtItem()
		{
			Window window = GetComponent<Window>();
			// The buy path closes only this window and leaves the parent windows open.
			window.OnWindowHide -= CancelAction;
			if (onBuyItem != null)
			{
				onBuyItem();
			}
			CloseWindow();
		}

		private void CloseWindow()
		{
			Window window = GetComponent<Window>();
			window.Hide();
		}

		public static void AddChainActionListener(Window window, GameObject buttonObject, UnityAction action)
		{
			ShopChainActionListener listener = window.gameObject.AddComponent<ShopChainActionListener>();
			listener.onBuyItem += action;
			// Null when the button is not inside a chained window, which makes this window the top
			// of the chain.
			listener.parentListener = buttonObject.GetComponentInParent<ShopChainActionListener>();
		}

		public static void TryProcessChainActionOnBuy(GameObject buttonObject)
		{
			Window window = buttonObject.GetComponentInParent<Window>();
			// Every listener on the window runs its action and is removed. Destroy takes effect at
			// the end of the frame.
			ShopChainActionListener[] listeners = window.GetComponents<ShopChainActionListener>();
			for (int i = 0; i < listeners.Length; i++)
			{
				ShopChainActionListener listener = listeners[i];
				listener.BoughtItem();
				Destroy(listener);
			}
		}
	}
}

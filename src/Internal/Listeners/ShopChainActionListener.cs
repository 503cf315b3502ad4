using System;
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
			Window component = GetComponent<Window>();
			component.OnWindowHide += CancelAction;
		}

		public void CancelAction()
		{
			Window component = GetComponent<Window>();
			// Unhooked before Hide so that closing the window does not call this again.
			component.OnWindowHide -= CancelAction;
			if (parentListener != null)
			{
				parentListener.CancelAction();
			}
			CloseWindow();
		}

		public void BoughtItem()
		{
			Window component = GetComponent<Window>();
			// Unhooked first so the Hide below is not taken as a cancel, which would also close
			// the parent windows.
			component.OnWindowHide -= CancelAction;
			if (onBuyItem != null)
			{
				onBuyItem();
			}
			CloseWindow();
		}

		private void CloseWindow()
		{
			Window component = GetComponent<Window>();
			component.Hide();
		}

		public static void AddChainActionListener(Window window, GameObject buttonObject, UnityAction action)
		{
			GameObject gameObject = window.gameObject;
			ShopChainActionListener shopChainActionListener = gameObject.gameObject.AddComponent<ShopChainActionListener>();
			shopChainActionListener.onBuyItem += action;
			// The parent is the listener on the window holding the button, or null for the first
			// window in the chain.
			ShopChainActionListener componentInParent = buttonObject.GetComponentInParent<ShopChainActionListener>();
			shopChainActionListener.parentListener = componentInParent;
		}

		public static void TryProcessChainActionOnBuy(GameObject buttonObject)
		{
			Window componentInParent = buttonObject.GetComponentInParent<Window>();
			ShopChainActionListener[] components = componentInParent.GetComponents<ShopChainActionListener>();
			ShopChainActionListener[] array = components;
			for (int i = 0; i < array.Length; i++)
			{
				ShopChainActionListener shopChainActionListener = array[i];
				shopChainActionListener.BoughtItem();
				// Destroyed after running so each buy action fires only once; a window may hold
				// several listeners.
				Destroy(shopChainActionListener);
			}
		}
	}
}

/*
 * A toggleable drawbridge driven by open and close animator triggers. The bridge collider is
 * enabled only while open, and force lets Open or Close fire even when the tracked state already
 * matches.
 */
using UnityEngine;
using System;
using WelviDex.Logger;

public class DrawBridge : MonoBehaviour
{
	[SerializeField]
	private AnimatorTrigger openTrigger;

	[SerializeField]
	private AnimatorTrigger closeTrigger;

	[SerializeField]
	private Collider bridgeCollider;

	private bool open;

	public void Awake()
	{
		// The bridge starts out non-solid until Open is called.
		if (bridgeCollider != null)
		{
			this.bridgeCollider.enabled = false;
		}
	}

	public void Toggle()
	{
		if (open)
		{
			Close();
		}
		else
		{
			Open();
		}
	}

	public void Open(bool force = false)
	{
		if (open && !force)
		{
			return;
		}

		// The open flag changes only when SetTrigger returns true. The collider below is enabled
		// regardless of that result.
		if (openTrigger.SetTrigger())
                {
			open = true;
		}

		if (bridgeCollider != null)
		{
			this.bridgeCollider.enabled = true;
		}
	}

	public void Close(bool force = false)
	{
		if (!open && !force)
		{
			return;
		}

		if (closeTrigger.SetTrigger())
                {
			open = false;
		}

		if (bridgeCollider != null)
		{
			bridgeCollider.enabled = false;
		}
	}

	public event Action OnOpen;

	protected virtual void RaiseOnOpen()
	{
		// The handler is copied to a local first, so a subscriber removed between the null check
		// and the call can't cause a null invocation.
		Action tempEventHandler = OnOpen;
		if (tempEventHandler != null)
		{
			tempEventHandler();
		}
	}

	public event Action OnClose;

	protected virtual void RaiseOnClose()
	{
		Action tempEventHandler = OnClose;
		if (tempEventHandler != null)
		{
			tempEventHandler();
		}
	}
}

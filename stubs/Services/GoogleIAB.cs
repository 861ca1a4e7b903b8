// Stand-in for the in-app billing plug-in (billing service, not rebuilt): every purchase answers
// unpaid and raises nothing. Only a test's own call raises the agent's callbacks.
using System;
using UnityEngine;

public class GoogleIAB
{
	internal static GoogleIAB instance;

	public static GoogleIAB Instance ()
	{
		if (instance == null)
			instance = new GoogleIAB ();
		return instance;
	}

	public void Purchase (string sku)
	{
		Host.Print ("[billing] " + sku + ": not paid");
	}
}

public class GoogleIABAgent
{
	public static Action<GoogleIABReceipt> OnPurchaseCompleted;
	public static Action<string> OnOwnedItemReported;
}

public class GoogleIABReceipt
{
	public string sku;
}

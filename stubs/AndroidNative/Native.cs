// Stand-in for the Android Native plug-in's native dialogs and preloader. Nothing is shown: the open dialogs are kept
// so that the host (or a test) can answer one.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AndroidDialogResult { YES, NO }

public class AndroidDialog
{
	public static readonly List<AndroidDialog> open = new List<AndroidDialog>();

	public readonly string title, message;

	public event Action<AndroidDialogResult> OnComplete;

	AndroidDialog(string title, string message)
	{
		this.title = title;
		this.message = message;
	}

	public static AndroidDialog Create(string title, string message)
	{
		Debug.Log("AndroidDialog " + title + ": " + message);
		AndroidDialog dialog = new AndroidDialog(title, message);
		open.Add(dialog);
		return dialog;
	}

	public void Answer(AndroidDialogResult result)
	{
		open.Remove(this);
		if (OnComplete != null) OnComplete(result);
	}
}

public static class AndroidNativeUtility
{
	public static void ShowPreloader(string title, string message) { Debug.Log("Preloader " + title + ": " + message); }
}

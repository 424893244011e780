/*
 * Runs actions on the MAUI main thread, inline when already on it and otherwise handed to it, with
 * null actions ignored.
 */
using EvteNo.Core.Abstractions;
using Microsoft.Maui.ApplicationModel;
using System;
using System.Threading.Tasks;

namespace EvteNo.Services;

public class UiDispatcher : IUiDispatcher
{
	public void RunOnUi(Action action)
	{
		if (action == null) return;

		if (MainThread.IsMainThread)
		{
			action();  // ya estamos en el hilo de UI
			return;
		}

		// The action is posted without waiting, so RunOnUi can return before it has run.
		MainThread.BeginInvokeOnMainThread(action); // fire & forget
	}

	public Task RunOnUiAsync(Action action)
	{
		if (action == null) return Task.CompletedTask;

		if (MainThread.IsMainThread)
		{
			action();
			return Task.CompletedTask;
		}

		return MainThread.InvokeOnMainThreadAsync(action);
	}

	public Task RunOnUiAsync(Func<Task> action)
	{
		if (action == null) return Task.CompletedTask;

		// Returning the action's own task lets callers await the whole asynchronous work, not only
		// its start.
		if (MainThread.IsMainThread)
			return action(); // estamos en UI, retornamos la Task
		return MainThread.InvokeOnMainThreadAsync(action);
	}

	public bool IsOnUiThread => MainThread.IsMainThread;
}

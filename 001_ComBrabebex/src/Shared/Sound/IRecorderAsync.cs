/*
 * Asynchronous recorder contract: it can be started, stopped or cancelled, and reports progress
 * and completion through events.
 */
using System;

namespace Com.Brabebex.Shared.Sound
{
	public interface IRecorderAsync
	{
		event Action<AudioEvent<Progress>> OnProgress;
		event Action<AudioEvent<RecorderResult>> OnCompletion;
		void StartAsync ();
		void StopAsync ();
		void CancelAsync ();
	}
}

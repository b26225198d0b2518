/*
 * Asynchronous player contract: it starts from audio bytes, can be paused, resumed or cancelled,
 * and reports progress and completion through events.
 */
using System;

namespace Com.Brabebex.Shared.Sound
{
	public interface IPlayerAsync
	{
		event Action<AudioEvent<Progress>> OnProgress;
		event Action<AudioEvent<PlayerResult>> OnCompletion;
		void StartAsync (byte[] audio);
		void CancelAsync ();
		void PauseAsync ();
		void ResumeAsync ();
	}
}

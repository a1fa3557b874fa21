/*
 * Disposable timer control: StopTimer takes the next interval and whether to dispose, and
 * StartTimer resumes.
 */
using System;

namespace SysaVo.ChartFX.Lite
{
	#region interface ITimerControl
	internal interface ITimerControl : IDisposable
	{
		void StopTimer(int nextInterval, bool dispose);
		void StartTimer();
	}
	#endregion
}

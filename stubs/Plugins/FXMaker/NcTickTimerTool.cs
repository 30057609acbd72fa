// Stand-in for FX Maker's NcTickTimerTool: measures the milliseconds since StartTickCount.
using System;

public class NcTickTimerTool
{
	private int startTick = Environment.TickCount;

	public void StartTickCount()
	{
		startTick = Environment.TickCount;
	}

	/// <summary>Milliseconds since the last StartTickCount (or since the timer was made).</summary>
	public int GetStartedTickCount()
	{
		return Environment.TickCount - startTick;
	}
}

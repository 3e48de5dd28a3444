// Stand-in for the clock plug-in that guards against a changed device clock: it returns the
// machine's local time. See README.md.
using System;

public class UnbiasedTime
{
	public static UnbiasedTime Instance = new UnbiasedTime();

	public DateTime Now()
	{
		return DateTime.Now;
	}
}

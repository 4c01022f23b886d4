/*
 * Holds fourteen gameplay counters as public ints in a serializable struct. Values are copied on
 * assignment, so a changed copy leaves the original untouched.
 */
using System;

[Serializable]
public struct GameplayStats
{
	public int iProtectionCount;
	public int iSmashCount;
	public int iBackhandCount;
	public int iForehandCount;
	public int iLoftCount;
	public int iNetCount;
	public int iOutCount;
	public int iVeryEarlyCount;
	public int iEarlyCount;
	public int iGoodCount;
	public int iLateCount;
	public int iVeryLateCount;
	public int iMissCount;
	public int iHealthCount;

	/// <summary>
	/// Builds one line of label and value pairs joined by " :: " with a leading space, for example
	/// " Protection : 0 :: Smash : 7 :: ...".
	/// </summary>
	public override string ToString ()
	{
		return " Protection : " + iProtectionCount + " :: Smash : " + iSmashCount + " :: Backhand : " + iBackhandCount + " :: Forehand : " + iForehandCount
			+ " :: Loft : " + iLoftCount + " :: Net : " + iNetCount + " :: Out : " + iOutCount + " :: VeryEarly : " + iVeryEarlyCount
			+ " :: Early : " + iEarlyCount + " :: Good : " + iGoodCount + " :: Late : " + iLateCount + " :: VeryLate : " + iVeryLateCount
			+ " :: Miss : " + iMissCount + " :: Health : " + iHealthCount;
	}
}

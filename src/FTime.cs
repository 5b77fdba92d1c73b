using UnityEngine;

/// <summary>Frame time in whole milliseconds.</summary>
public static class FTime
{
	public static int msDelta
	{
		get { return (int)(Time.deltaTime * 1000f); }
	}
}

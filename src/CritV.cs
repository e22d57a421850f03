/*
 * Reads and writes one integer kept by PPEnc under a fixed key, with two fallback defaults, and
 * builds a fixed string by letter replacement.
 */
using UnityEngine;

public static class CritV
{
	public static int ggmdb()
	{
		return PPEnc.getSPPI(4978658, -1);
	}

	public static int ggmdbz()
	{
		return PPEnc.getSPPI(4978658, 0);
	}

	public static void sgmdb(int v)
	{
		PPEnc.setSPPI(4978658, v);
	}

	public static string gvn()
	{
		return "2enKWY2gSCYUF2ubLs6VVa3iUwzjyzyBJ2dnd5dC2AK".Replace("e", "h");
	}
}

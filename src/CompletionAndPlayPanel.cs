/*
 * Refresh calls RefreshValue on each GetCompletion in itemsToRefresh, in array order.
 */
using UnityEngine;

public class CompletionAndPlayPanel : MonoBehaviour
{
	public GetCompletion[] itemsToRefresh;

	public void Refresh()
	{
		foreach(GetCompletion item in itemsToRefresh)
		{
			item.RefreshValue();
		}
	}
}

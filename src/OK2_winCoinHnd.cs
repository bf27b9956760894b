using UnityEngine;

/// <summary>
/// A pooled coin: flies from the dead fish to the fort, leaves a coin effect there and goes back to the pool.
/// </summary>
public class OK2_winCoinHnd : MonoBehaviour
{
	private readonly float DEF_FLY_TIME = 0.8f;
	private readonly float DEF_EFFT_TIME = 0.5f;

	public void show(Vector3 v3From, Vector3 v3To)
	{
		transform.localPosition = v3From;
		TweenPosition.Begin(gameObject, DEF_FLY_TIME, v3To).SetOnFinished(_onArrive);
	}

	private void _onArrive()
	{
		Transform tfEfft = OK2_PoolMgr.Instance.CreateCoinEfft();
		tfEfft.localPosition = transform.localPosition;
		OK2_PoolMgr.Instance.ClearCoinEfft(tfEfft, DEF_EFFT_TIME);
		OK2_PoolMgr.Instance.ClearCoin(transform);
	}
}

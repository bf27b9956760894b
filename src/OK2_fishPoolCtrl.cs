using UnityEngine;

/// <summary>
/// A fish pool entry of OK2_PoolMgr's inspector list; the pools themselves are PoolManager's.
/// </summary>
public class OK2_fishPoolCtrl : MonoBehaviour
{
}

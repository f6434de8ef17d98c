// NGUI replacement: small working stand-in written from its callers (not NGUI's code). IgnoreTimeScale: base of the marks' own tweens (no Update/Start here).
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour
{
	protected float UpdateRealTimeDelta()
	{
		return Time.deltaTime;
	}
}

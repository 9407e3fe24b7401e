/*
 * Deactivates its own GameObject through CreateUtility.WaitCall, with a 1.0 delay from Start.
 */
using UnityEngine;
using EasyAssets;

public class UpdateAssetsLogic : MonoBehaviour
{
	private void Start()
	{
		CreateUtility.WaitCall(this, delegate() {
			gameObject.SetActive(false);
		}, 1.0f);
	}
}

/*
 * Starts an asset update for enterSceneName on Start. Once it reports done, Update releases it,
 * calls BackToUpdate and clears the reference, so this happens only once.
 */
using UnityEngine;
using EasyAssets;

public class TestEasyUpdate : MonoBehaviour
{
	public string enterSceneName;
	private AssetsUpdateCtrl m_ctrl;

	private void Start()
	{
		m_ctrl = new AssetsUpdateCtrl();
		m_ctrl.updateAssetName = enterSceneName;
		m_ctrl.Run();
	}

	private void Update()
	{
		if (m_ctrl != null && m_ctrl.isDone)
		{
			m_ctrl.Release();
			m_ctrl.BackToUpdate();
			m_ctrl = null;
		}
	}
}

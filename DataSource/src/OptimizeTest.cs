/*
 * Runtime on-screen panel that shows the frame rate and lets scene renderers be stripped while
 * running. OnGUI always shows the FPS kept by a CalcFps that Start initialises and Update ticks
 * every frame. The first button flips m_isOpen, which reveals device details, time-scale buttons
 * and a column of actions. Each action searches the scene only when its button is pressed.
 */
using UnityEngine;
using System.Collections.Generic;

public class OptimizeTest : MonoBehaviour
{
	bool m_isOpen = false;

	CalcFps m_fps = new CalcFps();

	void RemoveAll()
	{
		// FindObjectsOfType returns only active objects, so renderers on inactive objects are left
		// in place.
		MeshRenderer[] ms = GameObject.FindObjectsOfType<MeshRenderer>();
		foreach (MeshRenderer m in ms) {
			CreateUtility.Destroy(m);
		}
	}

	void RemoveRoad()
	{
		StreetArtRT[] rts = GameObject.FindObjectsOfType<StreetArtRT>();
		foreach (StreetArtRT rt in rts) {
			// Find with a plain name looks only at direct children named Roads, and only that
			// child's own MeshRenderer is passed on.
			Transform t = rt.transform.Find("Roads");
			if (null != t) {
				MeshRenderer m = t.GetComponent<MeshRenderer>();
				if (null != m) {
					CreateUtility.Destroy(m);
				}
			}
		}
	}

	void RemoveDynamic()
	{
		Street[] streets = GameObject.FindObjectsOfType<Street>();
		foreach (Street street in streets) {
			Transform t = street.transform.Find("Objects");
			if (null != t) {
				// Covers the Objects child and all its active descendants; inactive ones are
				// skipped by this overload.
				MeshRenderer[] ms = t.GetComponentsInChildren<MeshRenderer>();
				foreach (MeshRenderer m in ms) {
					CreateUtility.Destroy(m);
				}
			}
		}
	}

	void RemoveBuilding()
	{
		StreetArtRT[] rts = GameObject.FindObjectsOfType<StreetArtRT>();
		foreach (StreetArtRT rt in rts) {
			Transform t = rt.transform.Find("Objects");
			if (null != t) {
				MeshRenderer[] ms = t.GetComponentsInChildren<MeshRenderer>();
				foreach (MeshRenderer m in ms) {
					CreateUtility.Destroy(m);
				}
			}
		}
	}

	void RemoveSkinMesh()
	{
		SkinnedMeshRenderer[] ms = GameObject.FindObjectsOfType<SkinnedMeshRenderer>();
		foreach (SkinnedMeshRenderer m in ms) {
			// Skinned renderers are disabled rather than destroyed.
			m.enabled = false;
		}
	}

	void SwitchLOD()
	{
		// Every TestLOD compares its LOD object to this static flag in its Update and switches to
		// match.
		TestLOD.enable = !TestLOD.enable;
	}

	void Start()
	{
		m_fps.Start();
	}
	
	void Update()
	{
		m_fps.Update();
	}

	void OnGUI()
	{
		if (GUILayout.Button(m_isOpen ? "Close" : "Open", GUILayout.Width(100), GUILayout.Height(100))) {
			m_isOpen = !m_isOpen;
		}

		GUILayout.BeginVertical(GUI.skin.box);
		{
			GUILayout.Label("FPS: " + m_fps.FPS);

			if (m_isOpen) {
				GUILayout.Label("DeviceModel:" + SystemInfo.deviceModel);
				GUILayout.Label("ShaderLevel:" + SystemInfo.graphicsShaderLevel);
				GUILayout.Label("TimeScale:" + Time.timeScale);

				GUILayout.BeginHorizontal();
				// Buttons 0/3 to 3/3 set Time.timeScale to 0, 0.333, 0.667 or 1.
				for (int i = 0; i < 4; ++i) {
					if (GUILayout.Button(i + "/3", GUILayout.Width(100), GUILayout.Height(100))) {
						float scale = (float)i / 3f;
						Time.timeScale = scale;
					}
				}
				GUILayout.EndHorizontal();
			}
		}
		GUILayout.EndVertical();

		if (m_isOpen) {
			// Rebuilt on each OnGUI call; array order is button order.
			KeyValuePair<string, System.Action>[] actions = new KeyValuePair<string, System.Action>[]{
			new KeyValuePair<string, System.Action>("All MR", RemoveAll),
			new KeyValuePair<string, System.Action>("Road MR", RemoveRoad),
			new KeyValuePair<string, System.Action>("Dynamic MR", RemoveDynamic),
			new KeyValuePair<string, System.Action>("Building MR", RemoveBuilding),
			new KeyValuePair<string, System.Action>("SkinMesh MR", RemoveSkinMesh),
			new KeyValuePair<string, System.Action>("LOD", SwitchLOD),
			};

			GUILayout.Space(20);

			for (int i = 0; i < actions.Length; ++i) {
				KeyValuePair<string, System.Action> pair = actions[i];
				if (GUILayout.Button(pair.Key, GUILayout.Width(100), GUILayout.Height(80))) {
					pair.Value();
				}
			}
		}
	}
}

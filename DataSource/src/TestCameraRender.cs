/*
 * Editor test: ticking test renders this camera once into target, restores its texture, then
 * renders to targetCubemap.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TestCameraRender : MonoBehaviour {
	public bool test;

    public RenderTexture target;

    public Cubemap targetCubemap;

	void Update()
	{
		if(test)
		{
			test = false;
		    var temp = camera.targetTexture;
			camera.targetTexture = target;
			camera.RenderDontRestore();
            camera.targetTexture = temp;

            camera.RenderToCubemap(targetCubemap);
		}
	}
}

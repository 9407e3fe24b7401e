/*
 * Each frame, also in the editor, sizes the bar to progress times the background width and prints
 * progress as a percentage; for example, 0.42 with a 300-wide background gives 126 and "42%".
 */
using UnityEngine;

[ExecuteInEditMode]
public class UpdateAssetsBarCtrl : MonoBehaviour
{
	public UILabel label;
	public UISprite sprite;
	public UISprite bg;

	public float progress = 1;

	float spriteWeight
	{
		get
		{
			if(null == bg) return 1;
			return bg.width;
		}
	}

	void Update()
	{
		if(null != sprite)
		{
			sprite.width = (int)(progress * spriteWeight);
		}

		if(null != label)
		{
			label.text = progress.ToString("0%");
		}
	}
}

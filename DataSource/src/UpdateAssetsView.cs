/*
 * Runs the asset update and shows its progress, surviving scene loads until EasyLauncher.onLoaded
 * fires. On the first Update it creates and starts an AssetsUpdateCtrl for enterSceneName. After
 * that, each frame either copies the progress to the bar with the panel shown, or, once done,
 * fills the bar, releases the controller, calls BackToUpdate and disables itself.
 */
using UnityEngine;

public class UpdateAssetsView : MonoBehaviour
{
	///关联的任务行为
	public ITaskBehaviour task;
	///需要控制的panel
	public UIPanel panel;
	///控制资源发送的bar
	public UpdateAssetsBarCtrl bar;
    //打包对资源下载入口对特殊处理
    public string enterSceneName;
	///资源检查器
	AssetsUpdateCtrl updateCtrl;
	///资源是否下载完毕
	bool downloadDone;

	void Start () 
	{
		DontDestroyOnLoad(gameObject);
        EasyLauncher.onLoaded += OnAssetsLoaded;
    }

    void OnAssetsLoaded()
    {
        // Unsubscribes before destroying so that the static event keeps no reference to the
        // destroyed view.
        EasyLauncher.onLoaded -= OnAssetsLoaded;
        CreateUtility.Destroy(gameObject);
    }

    /// <summary>
    /// 设置资源下载bar控制
    /// </summary>
    bool barVisible
	{
		set
		{
			if(value)
			{
				panel.alpha = 1;
			}
			else
			{
				panel.alpha = 0;
			}
		}
		get
		{
			return panel.alpha > 0;
		}
	}

	void Update()
	{
		// 资源下载任务是否完成
		if(downloadDone) 
		{
			return;
		}

		// 发起资源更新请求
		if(null == updateCtrl)
		{
			updateCtrl = new AssetsUpdateCtrl();
            //添加要跳转的场景
            updateCtrl.updateAssetName = enterSceneName;
            updateCtrl.Run();            
		}

		// 下载完毕，清空Controller
		if(updateCtrl.isDone)
		{
			downloadDone = true;
			bar.progress = 1;
			updateCtrl.Release();
			updateCtrl.BackToUpdate();
            this.enabled = false;
			return;
		}

		// 显示界面	
		barVisible = true;
		bar.progress = updateCtrl.progress;


	}

	void OnLevelChanged()
	{
        CreateUtility.Destroy(gameObject);
    }
}

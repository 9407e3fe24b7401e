/*
 * A single level card in the level picker. SetSceneInfo fills the picture and name from the level
 * data, parses the level name into a LevelID, and asks BundleConfigCtrl whether the level's
 * resources are local. It then shows one of four states: download, current level, unlocked with
 * the start cost, or locked with the unlock cost. OnClick either flags the level and starts an
 * AssetsUpdateCtrl run, or, when resources exist and no download is pending, tries to unlock it.
 * Update polls that run each frame to fill the progress bar, and when it finishes shows a message
 * box whose callback refreshes the card or clears the download state.
 */
using System;
using UnityEngine;

public class SceneInfo : MonoBehaviour
{
    public GameObject lockObj;
    public UILabel lockTextLabel;
    public UITexture lockMoneyTex;
    public GameObject changeObj;
    public UILabel changeTextLabel;
    public UITexture changeMoneyTex;
    public GameObject downloadObj;//下载
    public UISprite downloadProcessSprite;
    public GameObject currentObj;
    public UITexture sceneTex;
    public UILabel nameLabel;
    /// <summary>
    /// Stays LevelDefault when the level's name is not a member of LevelID.
    /// </summary>
    private LevelID currentLevelId = LevelID.LevelDefault;
    /// <summary>
    /// Null until the first click on a level with no local resources. Update does nothing while it
    /// is null, and OnDownloadError sets it back to null.
    /// </summary>
    private AssetsUpdateCtrl updateCtrl;
    private BundleConfigCtrl bundleCtrl;
    private DataSource.LevelData currentLevelData;
    /// <summary>
    /// Cleared when a download starts and set once its result has been handled, so each finished
    /// download shows only one message box.
    /// </summary>
    private bool downLoadFinished;//下载完成
    void Start()
    {
      

    }
    void Update()
    {
        
        if (updateCtrl == null)
        {
            return;
        }
        // A finished run is handled only once, guarded by downLoadFinished. While the run is still
        // going, the else branch only moves the progress bar.
        if (updateCtrl.isDone)
        {
            if (downLoadFinished==false)
            {
                if (updateCtrl.success)
                {
                    Debug.Log(">>>>>>>>>>>>>>sceneinfo download success=" + updateCtrl.success);
                    downloadProcessSprite.fillAmount = 1;
                    //UI底层显示
                    UIViewCtrl.GetLayer(UIViewLayerId.Top).Show(UIViewId.None);
                    // The callback is attached only if a message box object with this name already
                    // exists, and it is attached before the text is shown. On success, OK
                    // refreshes this card through SetSceneInfo.
                    GameObject msgBox = GameObject.Find("comMessageBox");
                    if (msgBox != null)
                        msgBox.GetComponent<CommonMessagebox>().RegCallBack(OnOKClick, null);
                    User.main.MessageBox("更新完成！", -1);
                }
                else
                {
                    Debug.Log(">>>>>>>>>>>>>>sceneinfo download success=" + updateCtrl.success);
                    downloadProcessSprite.fillAmount = 1;
                    //UI底层显示
                    UIViewCtrl.GetLayer(UIViewLayerId.Top).Show(UIViewId.None);
                    // On failure the registered callback is OnDownloadError, which clears the
                    // download flags so that a later click can retry.
                    GameObject msgBox = GameObject.Find("comMessageBox");
                    if (msgBox != null)
                        msgBox.GetComponent<CommonMessagebox>().RegCallBack(OnDownloadError, null);
                    User.main.MessageBox("下载发生错误！", -1);
                }
                downLoadFinished = true;
            }
        }
        else
        {
            // Progress values of 0 or outside (0, 1] are ignored, so the bar keeps its last fill.
            // For example, 0.4 fills 40%.
            if (updateCtrl.progress > 0 && updateCtrl.progress <= 1)
            {
                downloadProcessSprite.fillAmount = updateCtrl.progress;
            }
        }
    }
    /// <summary>
    /// 设置一堵的状态
    /// </summary>
    /// <param name="ld">Ld.</param>
    public void SetSceneInfo(DataSource.LevelData ld)
    {
        //保存一下信息
        currentLevelData = ld;
        TextureLoader tl = sceneTex.GetComponent<TextureLoader>();
        Debug.Log("场景图片:"+ld.pictureId);
        //图片
        if (tl != null && !string.IsNullOrEmpty(ld.pictureId))
        {
            tl.Reload(ld.pictureId);
            sceneTex.gameObject.SetActive(true);
        }        
        //名称
        nameLabel.text = DataSource.CDataMngr.GetString(ld.nameIndex);
        //是否下载
        currentLevelId = LevelID.LevelDefault;
        try
        {
            // Enum.Parse throws on a name that has no LevelID member; the catch maps that case to
            // LevelDefault.
            currentLevelId = (LevelID)System.Enum.Parse(typeof(LevelID), ld.name);
        }
        catch (Exception)
        {
            currentLevelId = LevelID.LevelDefault;
        }
        
        //一定要读本地地图资源
        bundleCtrl = new BundleConfigCtrl();
        bool bExist = bundleCtrl.GetLevel(currentLevelId);
		Debug.Log("currentLevelId=" + currentLevelId);
        Debug.Log("bundleCtrl.GetLevel(currentLevelId)=" + bundleCtrl.GetLevel(currentLevelId));
		Debug.Log("bExist=" + bExist);
        if (bExist)
        {
            //是否正在进行中
            downloadObj.SetActive(false);
            // The current level shows its "current" marker whether or not it is in the unlock
            // list.
            if (LevelMngr.main.currentLevelName == ld.name)
            {
                sceneTex.color = new Color(1, 1, 1);
                lockObj.SetActive(false);
                changeObj.SetActive(false);
                currentObj.SetActive(true);
            }
            else
            {
                //是否可以解锁 
                if (User.main.levelData.unlockLevel.Contains(ld.name))
                {
                    sceneTex.color = new Color(1, 1, 1);
                    //可以解锁，可以使用，状态为change,图标更改
                    DataSource.ItemData itemData;
                    itemData = DataSource.CDataMngr.GetItemData(ld.beginConsume.pid);
                    if (itemData != null)
                    {
                        changeMoneyTex.GetComponent<TextureLoader>().Reload(itemData.iconID);
                    }
                    changeTextLabel.text = ld.beginConsume.count.ToString();
                    lockObj.SetActive(false);
                    currentObj.SetActive(false);
                    changeObj.SetActive(true);
                }
                else
                {
                    sceneTex.color = new Color(0, 1, 1);
                    //不可以解锁 图标不改变
                    DataSource.ItemData itemData;
                    itemData = DataSource.CDataMngr.GetItemData(ld.unlockConsume.pid);
                    if (itemData != null)
                    {
                        lockMoneyTex.GetComponent<TextureLoader>().Reload(itemData.iconID);
                    }
                    lockTextLabel.text = ld.unlockConsume.count.ToString();
                    lockObj.SetActive(true);
                    currentObj.SetActive(false);
                    changeObj.SetActive(false);
                }
            }
        }
        else
        {
            //下载标志
            sceneTex.color = new Color(0, 1, 1);
            changeObj.SetActive(false);
            lockObj.SetActive(false);
            downloadObj.SetActive(true);
            downloadProcessSprite.fillAmount = 0;
        }
    }

    public void OnClick()
    {
        if (currentLevelData == null)
        {
            return;
        }
        //先做资源检测
        if (bundleCtrl == null)
        {
            bundleCtrl = new BundleConfigCtrl();
        }
        // Re-checks, because the resources may have arrived or been cleared since SetSceneInfo
        // ran.
        bool bExist = bundleCtrl.GetLevel(currentLevelId);
        Debug.Log("OnClick：bExist=" + bExist);
        if (!bExist)
        {
            downLoadFinished = false;
            if (updateCtrl == null)
            {
                updateCtrl = new AssetsUpdateCtrl();
            }
            // The level is flagged in the bundle config before the update run starts.
            // OnDownloadError clears the flag again.
            bundleCtrl.SetLevel(currentLevelId, true);
            updateCtrl.Run();
            //服务器有配置,但是本地没有资源要去下载,那么弹出模态窗口提示下载中。
            UIViewCtrl.GetLayer(UIViewLayerId.Top).Show(
                UIViewId.UINetLoading);
        }
        else
        {
            // Since bExist is true here, this reduces to "no download object, or the download has
            // finished". A click during an active download is ignored.
            if ((bExist && updateCtrl == null) || (bExist && updateCtrl != null && updateCtrl.isDone))
            {
                // Already unlocked levels do nothing on click.
                if (User.main.levelData.CheckUnlock(currentLevelData.name) == false)
                {
                    UnLockScene();
                }
            }
        }
    }

    void UnLockScene()
    {
        if (currentLevelData == null)
        {
            return;
        }

        // If paying the unlock cost fails, the charge flow is opened with UnLockScene as its
        // callback so the unlock can be tried again afterwards.
        bool bResult = User.main.itemMngr.Consume(new DataSource.Items.ItemPair[] { currentLevelData.unlockConsume });
        if (!bResult)
        {
            ChargeMngr.main.PrepareCharge(ChargeMngr.ChargeFormat.E_PACKAGE, UnLockScene);
            return;
        }
        //用解锁条件去解锁关卡
        User.main.levelData.Unlock(currentLevelData.name);
        //刷新当前状态
        SetSceneInfo(currentLevelData);
    }

    void OnOKClick()
    {
        //刷新当前状态
        SetSceneInfo(currentLevelData);
    }

    void OnCancelClick()
    {
        //刷新当前状态
        SetSceneInfo(currentLevelData);
    }

    /// <summary>
    /// Resets the bar, clears the level flag on a fresh config, and drops the update object. Update
    /// then stops polling, and the next click creates a new run.
    /// </summary>
    void OnDownloadError()
    {
        downloadProcessSprite.fillAmount = 0;
        bundleCtrl = new BundleConfigCtrl();
        bundleCtrl.SetLevel(currentLevelId, false);
        updateCtrl = null;
    }
}

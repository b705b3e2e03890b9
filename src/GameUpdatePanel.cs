/*
 * Drives an update screen with two stages: an app update tracked by GameUpdateManager and, once
 * that finishes with Success, a resource update tracked by ResourceUpdateManager. Opening the
 * panel draws the current app state. After that, state-change events from both managers are
 * ignored while the panel is closed; otherwise they switch child objects on and off and set
 * labels. Progress events move the slider and start a shared timer on unscaled time that refreshes
 * the remaining-time label. One confirm button serves every notice, and OnSimpleNoticeConfirm
 * picks its action from the restart and missing-config flags or from the managers' state at press
 * time.
 */
using GameUpdate;
using System.Collections.Generic;
using System.Text;
using UnityEngine;


/// <summary>
/// Awake uses GetComponent&lt;OpenClosePanel&gt;() without a null check, and this attribute makes
/// sure that component exists.
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class GameUpdatePanel : MonoBehaviour
{
    public UILabel stateLab;   //更新情况文字说明

    public GameObject confirmObj;//确认提示对象


    public UILabel confirmLab;//确认提示标签

    public UIButton confirmBtn;//确认提示，按钮

    public GameObject resourceUpdateRoot; //进度根节点

    public GameObject progressObj;//资源更新进度对象

    public UISlider progressSlider;//进度条
    public UILabel progressDesLab;//更新进度

    public UILabel waitNoticeLab;//等待提示

    public GameObject noWifiObj; //没有wifi提示对象

    public UILabel updateSizeLab;//大小

    public UIButton continueUpdateBtn;//继续更新，按钮
    public UIButton openWifiBtn;//打开wifi，按钮

    public GameObject filesErrorObj;//文件错误列表对象
    public UITextList filesContentLab;//文件内容

    public UIButton reUpdateBtn;//重新更新按钮
    public UIButton copyBtn;//复制按钮

    /// <summary>
    /// Notice texts shown in the confirm box; ShowSimpleNoticeConfirm appends numeric result codes
    /// to them.
    /// </summary>
    public string versionTooOldNotice;
    public string gameInitFailed;
    public string gameServerVerionFailed;
    public string resourceFileListFailed;
    public string updatePatchFailed;
    public string noFreeSpaceFailed;
    /// <summary>
    /// Format string that gets the downloaded and total sizes, both in megabytes, as arguments 0
    /// and 1.
    /// </summary>
    public string downLoadProgress;
    /// <summary>
    /// Format string that gets the total download size in megabytes as argument 0.
    /// </summary>
    public string updateSizeDesc;

    /// <summary>
    /// Format string that gets the remaining time from TimeToString2 as argument 0;
    /// waitDefaultNotice is shown instead when the remaining time is zero.
    /// </summary>
    public string waitNoticeDesc;

    public string waitDefaultNotice;


    /// <summary>
    /// Shown followed by a newline, a colon and Application.persistentDataPath.
    /// </summary>
    public string notSupportUpdateDll;

    public string restartGameNotice;

    //提示信息
    public List<string> gameUpdateStateDes;
    /// <summary>
    /// Indexed by (int)ResourceUpdateState. States 0 to 2 always read it, and higher states read it
    /// only when the resource result is Success. gameUpdateStateDes above is indexed by
    /// (int)GameUpdateState for values 0 to 4.
    /// </summary>
    public List<string> resourceUpdateStateDes;


    /// <summary>
    /// Its IsOpened flag gates every state and notice handler below; the progress handlers do not
    /// check it.
    /// </summary>
    OpenClosePanel _openClosePanel;

    /// <summary>
    /// Stops the resource handlers from being added twice when the app update reports Success
    /// again, for example on each panel open. It also tells OnDestroy whether there is anything to
    /// remove.
    /// </summary>
    bool _isRegisteResourceEvent = false;

    ResourceUpdateManager _resourceUpdateMgr = null;
    /// <summary>
    /// Shared by resource and app progress: the first progress event that finds it null sets its
    /// callback, and later events leave it alone until it is cancelled.
    /// </summary>
    TimerEvent _timer;

    /// <summary>
    /// Set by OnRestartGame so the next confirm press restarts the game; OnSimpleNoticeConfirm
    /// checks it before _isCfgLDNotFund. Both flags are cleared in Awake and on every panel open.
    /// </summary>
    bool _isRestartGame = false;

    //是否是没有读到 lss_dll.ld,选择重新按照当前包体启动游戏
    bool _isCfgLDNotFund = false;
    /// <summary>
    /// The null check only logs in debug builds. Execution continues into the wiring below either
    /// way, so each reference used there must still be bound.
    /// </summary>
    private void Awake()
    {
        if (resourceUpdateRoot == null ||
            confirmLab == null ||
            confirmBtn == null ||
            confirmObj == null ||
            progressObj == null ||
            progressSlider == null ||
            progressDesLab == null ||
            updateSizeLab == null ||
            noWifiObj == null ||
            updateSizeLab == null ||
            continueUpdateBtn == null ||
            openWifiBtn == null
            )
        {
            if (Global.DEBUG)
                Debug.LogWarning("GameUpdatePanel not bind properly!");
        }

        // Each of these four subscriptions has a matching removal in OnDestroy; keep the two lists
        // in step.
        GameUpdateManager gmMgr = Singleton<GameUpdateManager>.Instance;
        gmMgr.OnGameUpdateStateChangedEvent += OnGameUpdateStateChanged;
        gmMgr.OnAppUpdateProgressEvent += OnAppUpdateProgress;
        gmMgr.OnRestartGameEvemt += OnRestartGame;
        gmMgr.OnCfgLDNotFundEvent += OnCfgLDNotFund;

        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnPanelOpenStart;

        // The one confirm button handles every notice; what it does is decided when it is pressed,
        // not when the notice is shown.
        EventDelegate.Add(confirmBtn.onClick, OnSimpleNoticeConfirm);
        EventDelegate.Add(continueUpdateBtn.onClick, OnContinueUpdate);
        EventDelegate.Add(openWifiBtn.onClick, OnOpenWifi);
        EventDelegate.Add(reUpdateBtn.onClick, ReResourceUpdate);

        // Every section starts hidden; UpdateGameUpdateState turns the right ones on when the
        // panel opens.
        confirmObj.SetActive(false);

        resourceUpdateRoot.SetActive(false);
        filesErrorObj.SetActive(false);

        _isRestartGame = false;
        _isCfgLDNotFund = false;
    }

    /// <summary>
    /// Undoes the subscriptions made in Awake and UpdateGameUpdateState and cancels the timer, so
    /// no manager or timer callback reaches this component after it is destroyed.
    /// </summary>
    void OnDestroy()
    {
        GameUpdateManager gmMgr = Singleton<GameUpdateManager>.Instance;
        if (gmMgr != null)
        {
            gmMgr.OnGameUpdateStateChangedEvent -= OnGameUpdateStateChanged;
            gmMgr.OnAppUpdateProgressEvent -= OnAppUpdateProgress;
            gmMgr.OnRestartGameEvemt -= OnRestartGame;
            gmMgr.OnCfgLDNotFundEvent -= OnCfgLDNotFund;
        }

        if (_openClosePanel != null)
        {
            _openClosePanel.OnOpenStartEvent -= OnPanelOpenStart;
        }

        // The resource handlers are removed only if the flag shows they were added.
        if (_resourceUpdateMgr != null && _isRegisteResourceEvent)
        {
            _resourceUpdateMgr.OnResourUpdateStateChangedEvent -= OnResourUpdateStateChanged;
            _resourceUpdateMgr.OnResourceUpdateProgressEvent -= OnResourceUpdateProgress;
        }

        _isRegisteResourceEvent = false;

        if (_timer != null)
        {
            _timer.Cancel();
            _timer = null;
        }
    }


    /// <summary>
    /// Handlers ignore state changes while the panel is closed, so opening redraws from the
    /// manager's current state to catch up.
    /// </summary>
    void OnPanelOpenStart(object param)
    {
        _isRestartGame = false;
        _isCfgLDNotFund = false;

        GameUpdateManager gmMgr = Singleton<GameUpdateManager>.Instance;
        GameUpdateState state = gmMgr.UpdateState;
        UpdateGameUpdateState(state);
    }

    void OnGameUpdateStateChanged(GameUpdateState state)
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }

        UpdateGameUpdateState(state);
    }


    /// <summary>
    /// Shows the notice and sets the flag so that confirm starts the game through
    /// LhslGameUpdate.StartGame instead of acting on update results.
    /// </summary>
    void OnCfgLDNotFund()
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }


        string persistentDataPath = Application.persistentDataPath;
        // For a notice "N" and path "P" this gives "N", a newline, then ":P".
        string notice = string.Format("{0}\n:{1}", notSupportUpdateDll, persistentDataPath);
        _isCfgLDNotFund = true;

        ShowSimpleNoticeConfirm(notice);
    }

    /// <summary>
    /// Shows the restart notice; the flag makes the confirm button call RestartUtil.Restart.
    /// </summary>
    void OnRestartGame()
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }

        Debug.Log("OnRestartGame-----");
        _isRestartGame = true;

        ShowSimpleNoticeConfirm(restartGameNotice);
    }


    /// <summary>
    /// Maps an app update state to status text and visible sections. Finished shows one notice per
    /// result, or the wifi prompt when only mobile data is available. On Success it hands over to
    /// the resource update, subscribing to that manager once and drawing its current state.
    /// </summary>
    void UpdateGameUpdateState(GameUpdateState state)
    {
        // Only values 0 to 4 index gameUpdateStateDes; any other value keeps the previous text.
        if ((int)state < 5)
        {
            stateLab.text = gameUpdateStateDes[(int)state];
        }

        GameUpdateManager gmMgr = Singleton<GameUpdateManager>.Instance;

        if (state == GameUpdateState.UpdateInit || state == GameUpdateState.Verifying)
        {
            resourceUpdateRoot.SetActive(false);
            confirmObj.SetActive(false);
            progressObj.SetActive(false);
            noWifiObj.SetActive(false);
        }
        else if (state == GameUpdateState.Updating)
        {
            // true selects the app sizes from GameUpdateManager instead of the resource sizes.
            ShowUpdateProgress(true);
        }
        else if (state == GameUpdateState.Finished)
        {
            GameUpdateResult result = gmMgr.UpdateResult;


            if (result == GameUpdateResult.NeedFullUpdate)//版本需要更新
            {
                // Each failure passes its result, so the displayed text ends with that result's
                // numeric code.
                ShowSimpleNoticeConfirm(versionTooOldNotice, result);
            }
            else if (result == GameUpdateResult.InitFailed) //初始化失败
            {
                ShowSimpleNoticeConfirm(gameInitFailed, result);
            }
            else if (result == GameUpdateResult.VerifyFailed) //游戏服务版本获取失败
            {
                ShowSimpleNoticeConfirm(gameServerVerionFailed, result);
            }
            else if (result == GameUpdateResult.NetworkNotReachable) //当前没有网络
            {
                ShowSimpleNoticeConfirm(gameServerVerionFailed, result);

            }
            else if (result == GameUpdateResult.NetworkOnlyReachableViaWWAN) //当前无wifi
            {
                // Uses UpdateAppSize for the size label; the continue button then goes to
                // GameSubPackManager.
                ShowWifiNotice(true);
            }
            else if (result == GameUpdateResult.NoFreeSpace)
            {
                ShowSimpleNoticeConfirm(noFreeSpaceFailed, result);
            }
            else if (result == GameUpdateResult.ReleaseAssetsFailed)
            {
                ShowSimpleNoticeConfirm(gameServerVerionFailed, result);
            }
            else if (result == GameUpdateResult.UpdatingFailed)
            {
                ShowSimpleNoticeConfirm(gameServerVerionFailed, result);
            }
            else if (result == GameUpdateResult.Success)
            {
                //资源更新
                _resourceUpdateMgr = Singleton<ResourceUpdateManager>.Instance;
                // The first Success adds the handlers; later ones, such as after reopening the
                // panel, only redraw.
                if (!_isRegisteResourceEvent)
                {
                    _resourceUpdateMgr.OnResourUpdateStateChangedEvent += OnResourUpdateStateChanged;
                    _resourceUpdateMgr.OnResourceUpdateProgressEvent += OnResourceUpdateProgress;
                    _isRegisteResourceEvent = true;
                }

                ResourceUpdateState resourceState = _resourceUpdateMgr.UpdateState;
                // Drawn straight away because the resource manager may already have moved past its
                // first state before the handlers were added.
                UpdateResourceUpdateState(resourceState);
            }
        }
    }

    void OnResourUpdateStateChanged(ResourceUpdateState state)
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }

        UpdateResourceUpdateState(state);
    }




    /// <summary>
    /// Bytes become megabytes by dividing by 1024 twice. For example, 5,242,880 of 20,971,520 bytes
    /// shows 5 and 20 MB and sets the slider to 0.25.
    /// </summary>
    void OnResourceUpdateProgress(long curDownloadByte, int curLoadingCount)
    {
        float curAllsize = (float)curDownloadByte / 1024f / 1024f;

        ResourceUpdateManager resMgr = Singleton<ResourceUpdateManager>.Instance;

        //需要下载的数据
        float needAllSize = (float)resMgr.NeedUpdateAllSize / 1024f / 1024f;

        progressDesLab.text = string.Format(downLoadProgress, curAllsize, needAllSize);
        progressSlider.value = curAllsize / needAllSize;

        if (_timer == null)
        {
            // Started only when no timer exists; the resource update finishing or OnDestroy
            // cancels it.
            _timer = Singleton<TimerEventMgr>.Instance.Add(1f, UpdateRemainTime, 0, 1f, TimeType.Unscaled);
        }
    }


    /// <summary>
    /// Same display as OnResourceUpdateProgress, but it measures app download bytes against
    /// UpdateAppSize, and a timer it starts calls UpdateAppRemainTime.
    /// </summary>
    void OnAppUpdateProgress(long curDownloadByte)
    {
        float curAllsize = (float)curDownloadByte / 1024f / 1024f;

        GameUpdateManager gmMgr = Singleton<GameUpdateManager>.Instance;

        //需要下载的数据
        float needAllSize = (float)gmMgr.UpdateAppSize / 1024f / 1024f;

        progressDesLab.text = string.Format(downLoadProgress, curAllsize, needAllSize);
        progressSlider.value = curAllsize / needAllSize;

        if (_timer == null)
        {
            _timer = Singleton<TimerEventMgr>.Instance.Add(1f, UpdateAppRemainTime, 0, 1f, TimeType.Unscaled);
        }
    }

    /// <summary>
    /// States 0 to 2 always update the status text. Later states update it only when the result is
    /// Success, so a failure leaves the previous text beside its notice. Finished picks one view
    /// per result and then cancels the timer for every result, so a later progress event starts a
    /// new one.
    /// </summary>
    void UpdateResourceUpdateState(ResourceUpdateState state)
    {

        ResourceUpdateManager mgr = Singleton<ResourceUpdateManager>.Instance;

        ResourceUpdateResult result = mgr.UpdateResult;

        if ((int)state < 3)
        {
            stateLab.text = resourceUpdateStateDes[(int)state];
        }
        else
        {
            if (result == ResourceUpdateResult.Success)
            {
                stateLab.text = resourceUpdateStateDes[(int)state];
            }
        }


        // While setting up or verifying the list, only the resource root is visible.
        if (state == ResourceUpdateState.UpdateInit
            || state == ResourceUpdateState.ReourceListVerifying)
        {
            resourceUpdateRoot.SetActive(true);

            progressObj.SetActive(false);

            noWifiObj.SetActive(false);

            filesErrorObj.SetActive(false);

            confirmObj.SetActive(false);
        }
        else if (state == ResourceUpdateState.Updating)
        {
            resourceUpdateRoot.SetActive(true);
            noWifiObj.SetActive(false);
            filesErrorObj.SetActive(false);
            confirmObj.SetActive(false);
            progressObj.SetActive(true);

            // false reads the resource manager's current totals, so the bar is correct before the
            // next progress event arrives.
            ShowUpdateProgress(false);
        }
        else if (state == ResourceUpdateState.Finished)
        {
            resourceUpdateRoot.SetActive(true);
            //是否有网络
            if (result == ResourceUpdateResult.NetworkNotReachable)
            {
                noWifiObj.SetActive(false);
                filesErrorObj.SetActive(false);

                // Resource failures pass Success as the app result, so the code suffix is the app
                // Success value followed by the resource result.
                ShowSimpleNoticeConfirm(updatePatchFailed, GameUpdateResult.Success, result);
            }
            else if (result == ResourceUpdateResult.NetworkOnlyReachableViaWWAN)
            {
                filesErrorObj.SetActive(false);
                confirmObj.SetActive(false);

                // Sized from NeedUpdateAllSize; the open-wifi button then restarts the resource
                // update.
                ShowWifiNotice(false);
            }
            else if (result == ResourceUpdateResult.NoFreeSpace)
            {
                noWifiObj.SetActive(false);
                filesErrorObj.SetActive(false);

                ShowSimpleNoticeConfirm(noFreeSpaceFailed, GameUpdateResult.Success, result);
            }
            else if (result == ResourceUpdateResult.ReourceListVerifyFailed)
            {
                noWifiObj.SetActive(false);
                filesErrorObj.SetActive(false);
                ShowSimpleNoticeConfirm(resourceFileListFailed, GameUpdateResult.Success, result);
            }
            else if (result == ResourceUpdateResult.UpdatingResourceFailed)
            {
                noWifiObj.SetActive(false);
                confirmObj.SetActive(false);
                // Lists the failed files; the re-update button restarts the resource update.
                ShowFileErrorList();
            }
            else if (result == ResourceUpdateResult.Success)
            {
                progressObj.SetActive(false);
            }

            // Stops the remaining-time updates whatever the result, including Success.
            if (_timer != null)
            {
                _timer.Cancel();
                _timer = null;
            }

        }
    }







    /// <summary>
    /// Appends "(state:A_B)" with the numeric app and resource results. For VerifyFailed it adds a
    /// third code, the manager's VerifyFailedType. If those enum values were 2, 0 and 3, notice "N"
    /// would read "N(state:2_0_3)". Only confirmObj is shown here; callers hide the other sections.
    /// </summary>
    void ShowSimpleNoticeConfirm(string notice,
        GameUpdateResult updateState = GameUpdateResult.Success,
        ResourceUpdateResult resourceState = ResourceUpdateResult.Success)
    {
        confirmObj.SetActive(true);

        string des = notice;
        if (updateState == GameUpdateResult.VerifyFailed)
        {
            VerifyFailedType reason = Singleton<GameUpdateManager>.Instance.VerifyFailedType;
            des = string.Format("{0}(state:{1}_{2}_{3})", notice, (int)updateState, (int)resourceState,(int)reason);
        }
        else
        {
            des = string.Format("{0}(state:{1}_{2})", notice, (int)updateState, (int)resourceState);
        }

        confirmLab.text = des;
    }


    /// <summary>
    /// Fills the size label in megabytes. For example, 52,428,800 bytes gives 50 for
    /// updateSizeDesc.
    /// </summary>
    void ShowWifiNotice(bool isGameUpdate)
    {
        noWifiObj.SetActive(true);

        float needAllSize = 0;
        if (!isGameUpdate)
        {
            ResourceUpdateManager resMgr = Singleton<ResourceUpdateManager>.Instance;

            needAllSize = (float)resMgr.NeedUpdateAllSize / 1024f / 1024f;
        }
        else
        {
            GameUpdateManager gmMgr = Singleton<GameUpdateManager>.Instance;

            needAllSize = (float)gmMgr.UpdateAppSize / 1024f / 1024f;
        }

        updateSizeLab.text = string.Format(updateSizeDesc, needAllSize);
    }



    /// <summary>
    /// The list is cleared first, so repeated calls do not pile up entries. Each file message is
    /// added with a trailing newline.
    /// </summary>
    void ShowFileErrorList()
    {
        filesErrorObj.SetActive(true);

        StringBuilder stb = Global.defaultStringBuilder;
        stb.Clear();

        List<string> fileNames = Singleton<ResourceUpdateManager>.Instance.FileErrorMsgList;

        filesContentLab.Clear();
        for (int i = 0; i < fileNames.Count; i++)
        {
            filesContentLab.Add(string.Format("{0}\n", fileNames[i]));
        }
    }


    /// <summary>
    /// Draws the bar from the manager's current totals. The wait text is reset to the default until
    /// the timer supplies a remaining time.
    /// </summary>
    void ShowUpdateProgress(bool isGameUpdate)
    {
        progressObj.SetActive(true);

        float curAllsize = 0;
        float needAllSize = 1;
        if (!isGameUpdate)
        {
            ResourceUpdateManager resMgr = Singleton<ResourceUpdateManager>.Instance;

            curAllsize = (float)resMgr.CurrentUpdateAllSize / 1024f / 1024f;
            needAllSize = (float)resMgr.NeedUpdateAllSize / 1024f / 1024f;
        }
        else
        {
            GameUpdateManager gmMgr = Singleton<GameUpdateManager>.Instance;
            //已经更新的数据
            curAllsize = (float)gmMgr.CurrentUpdateSize / 1024f / 1024f;
            //需要下载的数据
            needAllSize = (float)gmMgr.UpdateAppSize / 1024f / 1024f;
        }

        progressDesLab.text = string.Format(downLoadProgress, curAllsize, needAllSize);
        progressSlider.value = curAllsize / needAllSize;

        waitNoticeLab.text = waitDefaultNotice;
    }


    /// <summary>
    /// A remaining time of zero falls back to the default wait text instead of a formatted time.
    /// </summary>
    void UpdateRemainTime()
    {
        ResourceUpdateManager resMgr = Singleton<ResourceUpdateManager>.Instance;
        int remainTime = resMgr.GetRemaintTime();

        if (remainTime == 0)
        {
            waitNoticeLab.text = waitDefaultNotice;
        }
        else
        {
            waitNoticeLab.text = string.Format(waitNoticeDesc, remainTime.TimeToString2());
        }
    }

    void UpdateAppRemainTime()
    {
        GameUpdateManager gmMgr = Singleton<GameUpdateManager>.Instance;
        int remainTime = gmMgr.GetRemaintTime();

        if (remainTime == 0)
        {
            waitNoticeLab.text = waitDefaultNotice;
        }
        else
        {
            waitNoticeLab.text = string.Format(waitNoticeDesc, remainTime.TimeToString2());
        }
    }

    /// <summary>
    /// The restart flag goes first, then the missing-config flag, and each returns before any state
    /// is read. Otherwise the action follows the app result at press time. NeedFullUpdate opens
    /// NewAppUrl, VerifyFailed reruns the app update, and NoFreeSpace quits. NetworkNotReachable,
    /// ReleaseAssetsFailed and UpdatingFailed call DownloadNewApp. On Success, a finished resource
    /// update is retried or the app quits. InitFailed has no branch, so pressing confirm then does
    /// nothing here.
    /// </summary>
    void OnSimpleNoticeConfirm()
    {
        //确认处理
        if (_isRestartGame)
        {
            Debug.Log("Application.Quit-----");
            RestartUtil.Restart();
            return;
        }
        else if (_isCfgLDNotFund)
        {
            LhslGameUpdate.StartGame();
            return;
        }

        GameUpdateManager gmMgr = Singleton<GameUpdateManager>.Instance;
        GameUpdateState state = gmMgr.UpdateState;
        if (state == GameUpdateState.Finished)
        {
            GameUpdateResult result = gmMgr.UpdateResult;

            //服务器获取版本失败：继续在当前游戏包体版本校验数据资源

            if (result == GameUpdateResult.NeedFullUpdate)//版本需要更新
            {
                UnityEngine.Application.OpenURL(Singleton<GameUpdateManager>.Instance.NewAppUrl);
            }
            //资源Error,使用之前的资源,重新校验资源
            else if (result == GameUpdateResult.VerifyFailed)
            {
                // The package list depends on AppConst.isMini: FirstPackage when it is set,
                // AllPackage otherwise.
                string[] packagesName = AppConst.isMini ? LhslGameUpdateConfig.FirstPackage : LhslGameUpdateConfig.AllPackage;
                gmMgr.StartGameUpdate(packagesName);
            }
            else if (result == GameUpdateResult.NetworkNotReachable)//没有网络
            {
                gmMgr.DownloadNewApp();
            }
            else if (result == GameUpdateResult.NetworkOnlyReachableViaWWAN)//无wifi
            {
                gmMgr.StartUpdateNewApp(true);
            }
            else if (result == GameUpdateResult.NoFreeSpace)
            {
                UnityEngine.Application.Quit();
            }
            else if (result == GameUpdateResult.ReleaseAssetsFailed)
            {
                gmMgr.DownloadNewApp();
            }
            else if (result == GameUpdateResult.UpdatingFailed)
            {
                gmMgr.DownloadNewApp();
            }
            else if (result == GameUpdateResult.Success)
            {
                ResourceUpdateManager resourceMgr = Singleton<ResourceUpdateManager>.Instance;
                ResourceUpdateState resouceState = resourceMgr.UpdateState;
                // The resource result is acted on only once that update has finished.
                if (resouceState == ResourceUpdateState.Finished)
                {
                    ResourceUpdateResult resourceResult = resourceMgr.UpdateResult;
                    // Network and list-verify failures retry through
                    // GameUpdateManager.StartResourceUpdate; other results fall through with no
                    // action.
                    if (resourceResult == ResourceUpdateResult.NetworkNotReachable
                        || resourceResult == ResourceUpdateResult.ReourceListVerifyFailed)
                    {
                        Singleton<GameUpdateManager>.Instance.StartResourceUpdate();
                    }
                    else if (resourceResult == ResourceUpdateResult.NoFreeSpace)
                    {
                        UnityEngine.Application.Quit();
                    }

                }
            }
        }
    }


    /// <summary>
    /// Continues despite mobile data by delegating to GameSubPackManager.
    /// </summary>
    void OnContinueUpdate()
    {
        Singleton<GameSubPackManager>.Instance.ContinueStartUpdateByVia();
    }

    /// <summary>
    /// Restarts the resource update, the same call the re-update button makes.
    /// </summary>
    void OnOpenWifi()
    {
        Singleton<GameUpdateManager>.Instance.StartResourceUpdate();
    }

    void ReResourceUpdate()
    {
        Singleton<GameUpdateManager>.Instance.StartResourceUpdate();
    }
}

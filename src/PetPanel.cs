/*
 * Drives the pet feeding screen: daily satiety totals, free and paid feeding progress, pet level
 * and experience, the next-level hint and the skill boxes, with feed requests sent through PetMgr.
 * Awake wires the panel's open and close events, the skill list panel's close event, six button
 * clicks and five PetMgr events, and OnDestroy removes them when their owners still exist.
 * UpdatePetData and UpdateSkillBoxState return early while the panel is closed, and
 * OnPanelStartOpen repaints everything on open. Skill box selection handlers are added on open and
 * removed on close. The pet preview is spawned on data refresh and removed on close or when the
 * skill list opens.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class PetPanel : MonoBehaviour
{
    public UILabel todayAllNumber1;
    public UILabel todayAllNumber2;
    public UILabel playerExpNumber1;
    public UILabel playerExpNumber2;
    public UILabel freeFeedNumber1;
    public UILabel freeFeedNumber2;
    public UILabel payFeedNumber1;
    public UILabel payFeedNumber2;
    public UIButton freeFeedButtonOnce;
    public UIButton freeFeedButtonAll;
    public UIButton payFeedButtonOnce;
    public UIButton payFeedButtonAll;
    public UIButton btnClose;
    public GameObject hintLabel;
    public UILabel hintDesLabel;
    public UISlider dayAllBar;
    public UISlider petLevelBar;
    public UISlider freeFeedBar;
    public UISlider payFeedBar;
    public GameObject buttonBox;
    public GameObject highest;
    public GameObject dayProgressBar;
    public HelpPanel helpPanel;
    public UIButton helpButton;
    public UILabel petLevel;
    public GameObject operatelabel;
    private OpenClosePanel _openClosePanel;
    /// <summary>
    /// Opened with a box id when a skill box is selected; its close-finished event runs
    /// OnSpawanKnife.
    /// </summary>
    public OpenClosePanel _skillListPanel;
    /// <summary>
    /// Paired by index with PetMgr.SkiiBoxInfoList in UpdateSkillBoxState.
    /// </summary>
    public List<SkillBoxItem> skillboxList = new List<SkillBoxItem>();
    /// <summary>
    /// Executed once each time UpdatePlayerFeedAndExp sees PetMgr.IsUpDate set.
    /// </summary>
    public List<EventDelegate> upGrate;
    /// <summary>
    /// Paired by index with PetMgr.RelationItemList in ShowFreeAndPayItem.
    /// </summary>
    public List<ItemIconInfo> feedItemList;
    /// <summary>
    /// Played on the first poke; its completion callback OnPlayOver spawns the preview.
    /// </summary>
    public OneTimeEffect petEffect;
    /// <summary>
    /// Shown on open only when PetId is 0, and hidden once the first-poke effect starts.
    /// </summary>
    public UISprite eggSprite;

    private void Awake()
    {
        // Missing bindings are only logged, and only when Global.DEBUG is set; Awake goes on to
        // wire the rest either way.
        if (todayAllNumber1 == null ||
            todayAllNumber2 == null ||
            playerExpNumber1 == null ||
            playerExpNumber2 == null ||
            freeFeedNumber1 == null ||
            freeFeedNumber2 == null ||
            payFeedNumber1 == null ||
            payFeedNumber2 == null ||
            freeFeedButtonOnce == null ||
            freeFeedButtonAll == null ||
            payFeedButtonOnce == null ||
            payFeedButtonAll == null ||
            dayAllBar == null ||
            petLevelBar == null ||
            freeFeedBar == null ||
            payFeedBar == null ||
            btnClose == null ||
            hintLabel == null ||
            hintDesLabel == null ||
            buttonBox == null ||
            highest == null ||
            dayProgressBar == null ||
            helpPanel == null ||
            helpButton == null ||
            petLevel == null ||
            operatelabel == null ||
            feedItemList == null ||
            petEffect == null ||
            eggSprite == null
            )
        {
            if (Global.DEBUG)
            {
                Debug.LogError("PetPanel component not bind!");
            }
        }
        // Expects an OpenClosePanel on the same GameObject; its open and close start events drive
        // the full repaint and the cleanup.
        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnPanelStartOpen;
        _openClosePanel.OnCloseStartEvent += OnPanelCloseStart;
        // When the skill list finishes closing, OnSpawanKnife refreshes the boxes and restores the
        // preview that OnSelect removed.
        _skillListPanel.OnCloseFinishedEvent += OnSpawanKnife;
        EventDelegate.Add(freeFeedButtonOnce.onClick, OnFreeFeedButtonOnce);
        EventDelegate.Add(freeFeedButtonAll.onClick, OnFreeFeedButtonAlle);
        EventDelegate.Add(payFeedButtonOnce.onClick, OnPayFeedButtonOnce);
        EventDelegate.Add(payFeedButtonAll.onClick, OnPayFeedButtonAll);
        EventDelegate.Add(btnClose.onClick, OpenMainPanel);
        EventDelegate.Add(helpButton.onClick, OpenHelpPanel);
        GameManager gameManager = Singleton<GameManager>.Instance;
        // These PetMgr subscriptions stay for the panel's lifetime and are removed in OnDestroy.
        gameManager.PetMgr.OnUpdatePetDataInfoEvent += UpdatePetData;
        gameManager.PetMgr.OnUpdatePetSkillBoxInfoEvent += UpdateSkillBoxState;
        gameManager.PetMgr.OnFoodItemChageEvent += UpdateFreeAndPayCopunt;
        gameManager.PetMgr.OnUpDatePetDesEvent += UpdateNextDes;
        gameManager.PetMgr.OnPigFeedFaildEvent += OnPigFeedFaild;
      
    }


    /// <summary>
    /// Shows a localized tip whether or not the panel is open.
    /// </summary>
    private void OnPigFeedFaild()
    {
        AlertMgr alertMgr = Singleton<AlertMgr>.Instance;
        alertMgr.OpenSimpleTips(LanUtil.GetLanStr(101465));

    }

  

    /// <summary>
    /// Ignored while the panel is closed, since OnPanelStartOpen repaints from current data on the
    /// next open.
    /// </summary>
    private void UpdatePetData()
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }
        UpdatePlayerFeedAndExp();
    }
    /// <summary>
    /// Fills slot i with RelationItemList[i] and the count ItemMgr reports for it. Nothing changes
    /// if either list is empty. Otherwise RelationItemList must have at least as many entries as
    /// feedItemList, because the loop reads index i from both.
    /// </summary>
    private void ShowFreeAndPayItem()
    {
        PetMgr petMgr = Singleton<GameManager>.Instance.PetMgr;
        if (feedItemList.Count == 0||petMgr.RelationItemList.Count==0)
        {
            return;
        }
        for (int i = 0; i < feedItemList.Count;i++)
        {
            feedItemList[i].SetItem(petMgr.RelationItemList[i], Singleton<GameManager>.Instance.ItemMgr.GetItemCount(petMgr.RelationItemList[i]));
        }

    }
    private void UpdateFreeAndPayCopunt(int id,int count)
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }
    }

    /// <summary>
    /// Full repaint on open. IsShowMax runs first from IsPetMaxLvel, and UpdatePlayerFeedAndExp can
    /// set the max layout again when the level equals PetMaxLevel.
    /// </summary>
    private void OnPanelStartOpen(object param)
    {
        PetMgr petMgr = Singleton<GameManager>.Instance.PetMgr;
        IsShowMax(petMgr.IsPetMaxLvel());
        UpdatePlayerFeedAndExp();
        UpdateNextDes();
        UpdateSkillBoxState();
        ShowFreeAndPayItem();
        // Subscribes OnSelect on every open. OnPanelCloseStart removes it, so each open and close
        // pair leaves one subscription per box.
        if (skillboxList.Count!=0)
        {
            for (int i = 0; i < skillboxList.Count; i++)
            {
                skillboxList[i].SelectEvent += OnSelect;
            }
        }
        // The egg is visible only when PetId is 0.
        eggSprite.gameObject.SetActive(petMgr.PetId==0);
    }
    /// <summary>
    /// Completion callback of the first-poke effect: it spawns the preview at the pet spawn
    /// position.
    /// </summary>
    private void OnPlayOver()
    {
        PetMgr petMgr = Singleton<GameManager>.Instance.PetMgr;
        CharacterPreviewManager characterPreviewManager = SceneSingleton<CharacterPreviewManager>.Instance;
        petMgr.SpawanPreviewPig(petMgr.PetId, characterPreviewManager.GetPetSpawnPos());

    }
    
    /// <summary>
    /// Skipped while closed. Box i shows SkiiBoxInfoList[i], so that list needs at least
    /// skillboxList.Count entries.
    /// </summary>
    private void UpdateSkillBoxState()
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }
        List<SkilBoxInfo> skillboxInfoList = Singleton<GameManager>.Instance.PetMgr.SkiiBoxInfoList;
        for (int i = 0; i < skillboxList.Count; i++)
        {
            skillboxList[i].SetSkillBox(skillboxInfoList[i]);
        }
    }

    /// <summary>
    /// Removes the preview before opening the skill list for this box. OnSpawanKnife brings it back
    /// when the list finishes closing.
    /// </summary>
    private void OnSelect(int boxId)
    {
        ClosePreview();
        _skillListPanel.Open(false, boxId);
      
    }
    /// <summary>
    /// Builds the hint for the next level's upgrade effects. It is not gated on the panel being
    /// open.
    /// </summary>
    private void UpdateNextDes()
    {
        PetMgr Petmgr = Singleton<GameManager>.Instance.PetMgr;
        // The count field of each entry is used as a language string id. Entry 0 formats EffectId
        // 1, and entries 1 and 2 format EffectIds 2 and 3 with a skill name.
        ItemNeed[] itemNeeds= PetMgr.GetPetBoniSettingConfig().UpdateTextId;
        if (Petmgr.PlayerPetDataInfo==null||Petmgr.BoniAll==null)
        {
            return;
        }
        // The hint is also hidden one level early. With PetMaxLevel 10, level 9 gives 9+1 >= 10,
        // so no hint is shown.
        if (Petmgr.PlayerPetDataInfo.PetLevel+1 >= Petmgr.BoniAll.PetMaxLevel)
        {
            hintLabel.SetActive(false);
        }
        else
        {
            // Reads the config of the next level, not the current one.
            List<PetUpgradeEffect> effectList = Petmgr.GetknifeConfig(Petmgr.PlayerPetDataInfo.PetLevel+1).UpgradeEffect;
            if (effectList.Count == 0)
            {
                hintLabel.SetActive(false);
            }
            else
            {
                string att = string.Empty;
                string skill1 = string.Empty;
                string skill2 = string.Empty;
                hintLabel.SetActive(true);
                hintLabel.GetComponent<UILabel>().text = LanUtil.GetLanStr(101332);
                // A later effect with the same EffectId overwrites an earlier one. EffectIds with
                // no match keep an empty string and leave a blank line in the three-line text.
                for (int i = 0; i < effectList.Count;i++)
                {                    
                    // With an empty UpdateTextId array the loop ends at once, and the description
                    // becomes just two line breaks.
                    if (itemNeeds.Length == 0)
                    {
                        break;
                    }
                    if (effectList[i].EffectId==1)
                    {
                        att = string.Format(LanUtil.GetLanStr(itemNeeds[0].count), effectList[i].TypeEffect);
                    }
                    if (effectList[i].EffectId == 2)
                    {
                        SoulAbilityConfig soulAbilityConfig = Singleton<ConfigManager>.Instance.SoulAbility.GetConfigById(effectList[i].TypeEffect);
                        skill1 = string.Format(LanUtil.GetLanStr(itemNeeds[1].count), LanUtil.GetLanStr(soulAbilityConfig.Name));
                    }
                    if (effectList[i].EffectId == 3)
                    {
                        SoulAbilityConfig soulAbilityConfig = Singleton<ConfigManager>.Instance.SoulAbility.GetConfigById(effectList[i].TypeEffect);
                        skill2 = string.Format(LanUtil.GetLanStr(itemNeeds[2].count), LanUtil.GetLanStr(soulAbilityConfig.Name));
                    }
                }
                hintDesLabel.text = string.Format("{0}\n{1}\n{2}", att, skill1, skill2);
            }
        }
    }

    /// <summary>
    /// Repaints the item slots, satiety counters, preview and level section. It returns early,
    /// leaving the previous texts, when PlayerPetDataInfo or BoniAll is null or PetId is -1.
    /// </summary>
    public void UpdatePlayerFeedAndExp()
    {
        ShowFreeAndPayItem();
        PetMgr petMgr = Singleton<GameManager>.Instance.PetMgr;
        if (petMgr.PlayerPetDataInfo == null || petMgr.BoniAll == null||petMgr.PetId==-1)
        {
            return;
        }
        todayAllNumber1.text = petMgr.PlayerPetDataInfo.DailyAllSatiety.ToString();
        todayAllNumber2.text = petMgr.BoniAll.PetSumDailySatiety.ToString();
        // Each bar is current over daily cap. For example, 30 satiety against a cap of 120 gives
        // 30/120 = 0.25.
        dayAllBar.value = (float)petMgr.PlayerPetDataInfo.DailyAllSatiety / (float)petMgr.BoniAll.PetSumDailySatiety;
        freeFeedNumber1.text = petMgr.PlayerPetDataInfo.FreeDailySatiety.ToString();
        freeFeedNumber2.text = petMgr.BoniAll.PetFreeDailySatiety.ToString();
        freeFeedBar.value = (float)petMgr.PlayerPetDataInfo.FreeDailySatiety / (float)petMgr.BoniAll.PetFreeDailySatiety;
        payFeedNumber1.text = petMgr.PlayerPetDataInfo.PayDailySatiety.ToString();
        payFeedNumber2.text = petMgr.BoniAll.PetPayDailySatiety.ToString();
        payFeedBar.value = (float)petMgr.PlayerPetDataInfo.PayDailySatiety / (float)petMgr.BoniAll.PetPayDailySatiety;
        CharacterPreviewManager characterPreviewManager = SceneSingleton<CharacterPreviewManager>.Instance;
        // On the first poke, the preview is removed, the egg hidden and the effect played, and
        // OnPlayOver spawns the preview when the effect ends. Clearing the flag makes later
        // refreshes spawn the preview directly.
        if (petMgr.IsFistPoke)
        {
            petMgr.RemovePreviewPig();
            eggSprite.gameObject.SetActive(false);
            petEffect.PlayEffectEx1(OnPlayOver);
            petMgr.IsFistPoke = false;
        }
        else
        {
            petMgr.SpawanPreviewPig(petMgr.PetId, characterPreviewManager.GetPetSpawnPos());
        }

        // Clearing IsUpDate after running upGrate keeps the delegates from firing again on the
        // next refresh.
        if (petMgr.IsUpDate)
        {
            EventDelegate.Execute(upGrate);
            petMgr.IsUpDate = false;
        }

        // The max layout applies only when PetLevel equals PetMaxLevel exactly. This branch never
        // calls IsShowMax(false), so below max the layout stays as OnPanelStartOpen set it.
        if (petMgr.PlayerPetDataInfo.PetLevel == petMgr.BoniAll.PetMaxLevel)//等級
        {
            IsShowMax(true);
            petLevel.text = petMgr.BoniAll.PetMaxLevel.ToString();
            playerExpNumber1.gameObject.SetActive(false);
            playerExpNumber2.gameObject.SetActive(false);
            operatelabel.SetActive(false);
            // At max level the experience texts are hidden and the bar is forced full.
            petLevelBar.value = 1;

        }
        else
        {
            playerExpNumber1.gameObject.SetActive(true);
            playerExpNumber2.gameObject.SetActive(true);
            operatelabel.SetActive(true);
            playerExpNumber1.text = petMgr.PlayerPetDataInfo.PetExp.ToString();
            playerExpNumber2.text = petMgr.GetknifeConfig(petMgr.PlayerPetDataInfo.PetLevel).PetNeedExprience.ToString();
            // Progress uses the current level's PetNeedExprience. For example, 45 exp with 150
            // needed gives 0.3.
            petLevelBar.value = (float)petMgr.PlayerPetDataInfo.PetExp / (float)petMgr.GetknifeConfig(petMgr.PlayerPetDataInfo.PetLevel).PetNeedExprience;
            petLevel.text = petMgr.PlayerPetDataInfo.PetLevel.ToString();
        }

    }
    /// <summary>
    /// Undoes the OnSelect subscriptions made on open and removes the preview.
    /// </summary>
    private void OnPanelCloseStart()
    {
        if (skillboxList.Count!=0)
        {
            for (int i = 0; i < skillboxList.Count; i++)
            {
                skillboxList[i].SelectEvent -= OnSelect;
            }
        }
        ClosePreview();
    }

    private void ClosePreview()
    {
        Singleton<GameManager>.Instance.PetMgr.RemovePreviewPig();
    }
    /// <summary>
    /// Runs after the skill list finishes closing. It refreshes the boxes, which may have changed
    /// there, and respawns the preview.
    /// </summary>
    private void OnSpawanKnife()
    {
        PetMgr petMgr = Singleton<GameManager>.Instance.PetMgr;
        UpdateSkillBoxState();
        CharacterPreviewManager characterPreviewManager = SceneSingleton<CharacterPreviewManager>.Instance;
        petMgr.SpawanPreviewPig(petMgr.PetId, characterPreviewManager.GetPetSpawnPos());
    }

    private void OnFreeFeedButtonAlle()
    {

        // FeedPet is a local check, and the server request is sent only when that check returns
        // Success. Any other result is shown as a tip by ShowRes.
        FeedPetReult result = Singleton<GameManager>.Instance.PetMgr.FeedPet(FeedPetNum.All, FeedType.Free);
        if (result == FeedPetReult.Success)
        {
            Singleton<GameManager>.Instance.PetMgr.ReqFeedPet(FeedPetNum.All, FeedType.Free);
        }
        ShowRes(result);



    }
    /// <summary>
    /// Same check-then-request pattern as OnFreeFeedButtonAlle, with one free feed.
    /// </summary>
    private void OnFreeFeedButtonOnce()
    {

        FeedPetReult result = Singleton<GameManager>.Instance.PetMgr.FeedPet(FeedPetNum.Once, FeedType.Free);
        if (result == FeedPetReult.Success)
        {
            Singleton<GameManager>.Instance.PetMgr.ReqFeedPet(FeedPetNum.Once, FeedType.Free);
        }
        ShowRes(result);

    }
    /// <summary>
    /// Same pattern with one paid feed.
    /// </summary>
    private void OnPayFeedButtonOnce()
    {

        FeedPetReult result = Singleton<GameManager>.Instance.PetMgr.FeedPet(FeedPetNum.Once, FeedType.Pay);
        if (result == FeedPetReult.Success)
        {
            Singleton<GameManager>.Instance.PetMgr.ReqFeedPet(FeedPetNum.Once, FeedType.Pay);
        }
        ShowRes(result);

    }
    private void OnPayFeedButtonAll()
    {

        // The paid "all" button sends FeedPetNum.Ten, not FeedPetNum.All.
        FeedPetReult result = Singleton<GameManager>.Instance.PetMgr.FeedPet(FeedPetNum.Ten, FeedType.Pay);
        if (result == FeedPetReult.Success)
        {
            Singleton<GameManager>.Instance.PetMgr.ReqFeedPet(FeedPetNum.Ten, FeedType.Pay);
        }
        ShowRes(result);
    }

    /// <summary>
    /// Success and any result not listed here show nothing. PetLevelMax swaps in the max-level layout
    /// instead of showing a tip.
    /// </summary>
    private void ShowRes(FeedPetReult result)
    {
        AlertMgr alertMgr = Singleton<AlertMgr>.Instance;
        {
            if (result == FeedPetReult.FreeItemNotEnough)
            {
                alertMgr.OpenSimpleTips(LanUtil.GetLanStr(101438));
            }
            else if (result == FeedPetReult.FreeMax)
            {
                alertMgr.OpenSimpleTips(LanUtil.GetLanStr(101439));
            }
            else if (result == FeedPetReult.PayItemOnceNotEnough)
            {
                alertMgr.OpenSimpleTips(LanUtil.GetLanStr(101440));
            }
            else if (result == FeedPetReult.PayItemTenNotEnough)
            {
                alertMgr.OpenSimpleTips(LanUtil.GetLanStr(101441));
            }
            else if (result == FeedPetReult.PayMax)
            {
                alertMgr.OpenSimpleTips(LanUtil.GetLanStr(101442));
            }
            else if (result == FeedPetReult.TodayMax)
            {
                alertMgr.OpenSimpleTips(LanUtil.GetLanStr(101443));
            }else if (result == FeedPetReult.PetLevelMax)
            {
                IsShowMax(true);
            }else if (result==FeedPetReult.PetOverMax)
            {
                alertMgr.OpenSimpleTips(LanUtil.GetLanStr(101463));
            }
        }
    }
   
    /// <summary>
    /// PetMgr handlers are removed only while the GameManager singleton still exists.
    /// </summary>
    private void OnDestroy()
    {
        GameManager gameMgr = Singleton<GameManager>.Instance;
        if (gameMgr != null)
        {
            gameMgr.PetMgr.OnUpdatePetDataInfoEvent -= UpdatePetData;
            gameMgr.PetMgr.OnUpdatePetSkillBoxInfoEvent -= UpdateSkillBoxState;
            gameMgr.PetMgr.OnFoodItemChageEvent -= UpdateFreeAndPayCopunt;
            gameMgr.PetMgr.OnUpDatePetDesEvent -= UpdateNextDes;
            gameMgr.PetMgr.OnPigFeedFaildEvent -= OnPigFeedFaild;

        }

        if (_openClosePanel != null)
        {
            _openClosePanel.OnOpenStartEvent -= OnPanelStartOpen;
            _openClosePanel.OnCloseStartEvent -= OnPanelCloseStart;
        }

        if (_skillListPanel != null)
        {
            _skillListPanel.OnCloseFinishedEvent -= OnSpawanKnife;
        }
        // Removes OnSelect again for a panel destroyed while open. Removing a delegate that is not
        // subscribed does nothing in C#.
        if (skillboxList.Count!=0)
        {
            for (int i = 0; i < skillboxList.Count; i++)
            {
                skillboxList[i].SelectEvent -= OnSelect;
            }
        }
        
    }

    /// <summary>
    /// At max, the feed buttons and the daily progress bar are hidden and the highest marker is
    /// shown. Otherwise the reverse.
    /// </summary>
    private void IsShowMax(bool ismax)
    {
        buttonBox.gameObject.SetActive(!ismax);
        highest.gameObject.SetActive(ismax);
        dayProgressBar.gameObject.SetActive(!ismax);
    }
    /// <summary>
    /// Close button handler: it asks MainSceneUIManager, when one exists, to close PetPanel.
    /// </summary>
    public void OpenMainPanel()
    {
        MainSceneUIManager mainUIMgr = SceneSingleton<MainSceneUIManager>.Instance;
        if (mainUIMgr != null)
        {
            mainUIMgr.ClosePanel(PanelType.PetPanel);
        }
    }
    /// <summary>
    /// Fills the help panel with a localized text.
    /// </summary>
    public void OpenHelpPanel()
    {
        helpPanel.SetContent(LanUtil.GetLanStr(101464));
    }


}

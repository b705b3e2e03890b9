/*
 * Awake subscribes the panel to its OpenClosePanel events, its buttons, ChatMgr's chat-changed
 * event and the voice manager's result and volume events. OnDestroy unsubscribes only from ChatMgr
 * and the voice manager, and first checks that each singleton still exists. The shown lines always
 * come from ChatMgr.ChatLines, so a sent line appears only after the server returns it and ChatMgr
 * raises its event.
 */
using UnityEngine;

/// <summary>
/// The chat screen: the chat lines, an input with its send button, a voice button and a close
/// button. Held, the voice button listens and the voice slider shows the volume; the recognised
/// text goes into the input. A whisper chosen for the screen ends when it closes.
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class ChatPanel : MonoBehaviour
{
    public UITextList chatTextList;
    public UIInput chatInput;
    public UIButton sendBtn;
    public UIButton closeBtn;
    public GameObject voiceBtn;
    public VoiceSliderPanel voiceSliderPanel;

    private OpenClosePanel _openClosePanel;

    private void Awake()
    {
        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnOpenStart;
        _openClosePanel.OnCloseStartEvent += OnCloseStart;
        EventDelegate.Add(sendBtn.onClick, OnSend);
        EventDelegate.Add(closeBtn.onClick, OnClose);
        // Assigning onPress replaces any press handler already set on this listener.
        UIEventListener.Get(voiceBtn).onPress = OnVoicePress;

        Singleton<GameManager>.Instance.ChatMgr.OnChatChangedEvent += RefreshChat;
        SogouVoiceManager voiceMgr = Singleton<SogouVoiceManager>.Instance;
        voiceMgr.VoiceResultEvent += OnVoiceResult;
        voiceMgr.VoiceLinstenVolumChangeEvent += voiceSliderPanel.ShowVoiceChange;
    }

    private void OnDestroy()
    {
        GameManager gameMgr = Singleton<GameManager>.Instance;
        if (gameMgr != null && gameMgr.ChatMgr != null)
        {
            gameMgr.ChatMgr.OnChatChangedEvent -= RefreshChat;
        }
        SogouVoiceManager voiceMgr = Singleton<SogouVoiceManager>.Instance;
        if (voiceMgr != null)
        {
            voiceMgr.VoiceResultEvent -= OnVoiceResult;
            voiceMgr.VoiceLinstenVolumChangeEvent -= voiceSliderPanel.ShowVoiceChange;
        }
    }

    private void OnOpenStart(object param)
    {
        voiceSliderPanel.Hide();
        RefreshChat();
    }

    private void OnCloseStart()
    {
        // Passing an empty name makes later SendChat calls send an empty WhisperPlayerName.
        Singleton<GameManager>.Instance.ChatMgr.SelectWhisperPlayer(string.Empty);
    }

    private void OnClose()
    {
        _openClosePanel.Close();
    }

    private void RefreshChat()
    {
        // The whole list is cleared and refilled from ChatMgr on each change, so the panel never
        // keeps lines of its own.
        chatTextList.Clear();
        foreach (string line in Singleton<GameManager>.Instance.ChatMgr.ChatLines)
        {
            chatTextList.Add(line);
        }
    }

    private void OnSend()
    {
        // An empty input sends nothing. After a send the input is cleared, and the line shows only
        // when the server returns it.
        if (string.IsNullOrEmpty(chatInput.value))
        {
            return;
        }
        Singleton<GameManager>.Instance.ChatMgr.SendChat(chatInput.value);
        chatInput.value = string.Empty;
    }

    private void OnVoicePress(GameObject go, bool isPressed)
    {
        SogouVoiceManager voiceMgr = Singleton<SogouVoiceManager>.Instance;
        if (isPressed)
        {
            voiceSliderPanel.Show();
            voiceMgr.StartListen();
        }
        else
        {
            voiceSliderPanel.Hide();
            // Releasing hides the slider and stops listening. The recognised text comes later
            // through OnVoiceResult.
            voiceMgr.StopListen();
        }
    }

    private void OnVoiceResult(string text)
    {
        // The recognised text replaces whatever was already typed.
        chatInput.value = text;
    }
}

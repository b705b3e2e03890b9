/*
 * Runs a scripted login through LoginManager without user input. Start gives blank names random
 * values and subscribes to the manager's events. A server list refresh selects the server named by
 * _server and connects. Each later state change triggers the next step: log in once connected,
 * create a player if the account has none, and log the player's ids at game start.
 */
using UnityEngine;
using System;


public class DebugLoginScript : MonoBehaviour
{
    public string _accountName;
    public string _playerName;
    public string _server = "37";
    private string passWord = "123456";

    void Start()
    {
        // Blank or whitespace-only names get a random suffix from 0 to 9999, such as
        // "account4821", so each run likely uses a new account.
        if (_accountName.Trim().Length == 0)
        {
            _accountName = "account" + UnityEngine.Random.Range(0, 10000);
        }
        if (_playerName.Trim().Length == 0)
        {
            _playerName = "player" + UnityEngine.Random.Range(0, 10000);
        }
        var ins = Singleton<LoginManager>.Instance;
        ins.OnServerListChangeEvent += OnServerListChanged;
        ins.OnLoginStateChangedEvent += OnLoginStateChanged;
    }

    private void OnServerListChanged()
    {
        var ins = Singleton<LoginManager>.Instance;
        // If no server has that name, SelectServerByName returns false and keeps the current
        // server, so the connect below goes there instead.
        ins.SelectServerByName(_server);
        ins.ConnectGameServer();
    }

    void OnDestroy()
    {
        var ins = Singleton<LoginManager>.Instance;
        if (ins != null)
        {
            ins.OnServerListChangeEvent -= OnServerListChanged;
            ins.OnLoginStateChangedEvent -= OnLoginStateChanged;
        }
    }

    void OnLoginStateChanged(LoginState state)
    {
        // 向服务器发起登录
        if (state == LoginState.Connected)
        {
            Login(_accountName, passWord);
        }
        // 登录成功未创建角色
        else if (state == LoginState.LoginSuccessNoPlayer)
        {
            // CreatePlayer sets CreatingPlayer; a failed reply sets LoginSuccessNoPlayer again,
            // which reaches this branch once more with the same name.
            CreatePlayer(_playerName);
        }
        // 进入游戏
        else if (state == LoginState.GameStart)
        {
            PlayerBaseInfo info = Singleton<GameManager>.Instance.MainPlayer.PlayerInfo;

            long _accountId = info.AccountId;
            long _playerId = info.PlayerId;
            string _playerName = info.PlayerName;

            Debug.Log("玩家【" + _playerName + "】 【账号id=" + _accountId.ToString() + ", 玩家id=" + _playerId.ToString() + "】游戏初始化成功!");
        }
        else if (state == LoginState.LoginSuccess)
        {
            Debug.Log("Login success");
        }
    }

    void Login(string nameId, string passWord)
    {
        Debug.Log("Start logining");
        Singleton<LoginManager>.Instance.NormalLogin(nameId, passWord);
    }

    // 创建角色
    void CreatePlayer(string name)
    {
        Debug.Log("Start create player");
        Singleton<LoginManager>.Instance.CreatePlayer(name);
    }
}

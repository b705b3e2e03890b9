using UnityEngine;

/// <summary>
/// The escort's road screen: the carts (EscortScene spawns them while this panel is open), the
/// cart followed (the player's own) and the way to the star/cargo panel.
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class EscortPanel : MonoBehaviour
{
    public UIButton btnEscort;
    public EscortShowTweenPanel showTweenPanel;
    public UILabel labCarts;

    private Transform _selfCargo;

    public Transform SelfCargo
    {
        get { return _selfCargo; }
    }

    void Awake()
    {
        EventDelegate.Add(btnEscort.onClick, OnEscortClick);
        GameManager.Instance.EscortMgr.RefeshPlayersEvent += UpdateCarts;
        GameManager.Instance.EscortMgr.RefeshPlayerEvent += OnRefeshPlayer;
    }

    void OnDestroy()
    {
        GameManager gameMgr = GameManager.Instance;
        if (gameMgr != null)
        {
            gameMgr.EscortMgr.RefeshPlayersEvent -= UpdateCarts;
            gameMgr.EscortMgr.RefeshPlayerEvent -= OnRefeshPlayer;
        }
    }

    void OnEnable()
    {
        UpdateCarts();
    }

    public void SetSelfCargoFollow(Transform cargo)
    {
        _selfCargo = cargo;
    }

    private void OnEscortClick()
    {
        showTweenPanel.GetComponent<OpenClosePanel>().Open();
    }

    private void OnRefeshPlayer(long playerId, EscortMgr.CargoUpdateMode mode, bool checkNear)
    {
        UpdateCarts();
    }

    private void UpdateCarts()
    {
        labCarts.text = GameManager.Instance.EscortMgr.CargoDetailInfo.Count.ToString();
    }
}

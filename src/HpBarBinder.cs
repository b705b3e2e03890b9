/*
 * Creates an HpBar from a prefab under HUDRoot.go for the ActorBasicState on this object, and
 * mirrors this component's enabled state onto that bar. If HUDRoot.go or the prefab is missing, no
 * bar is created and the enable handlers do nothing.
 */
using UnityEngine;

[RequireComponent(typeof(ActorBasicState))]
public class HpBarBinder : MonoBehaviour
{
    public GameObject hpBarPrefab;
    public Transform target;

    private GameObject _hpBarGo;

    void Start()
    {
        if(HUDRoot.go == null)
        {
            if(Global.DEBUG)
            {
                Debug.LogWarning("Failed to find HUDRoot.");
            }

            return;
        }

        if(hpBarPrefab == null)
        {
            Debug.LogWarning("HpBar prefab is invalid!");
            return;
        }

        _hpBarGo = NGUITools.AddChild(HUDRoot.go, hpBarPrefab);

        HpBar hpBar = _hpBarGo.GetComponent<HpBar>();
        hpBar.SetActor(GetComponent<ActorBasicState>());
    }
    /// <summary>
    /// OnEnable runs before Start, so on the first enable the bar does not exist yet and nothing
    /// happens.
    /// </summary>
    void OnEnable()
    {
        if(_hpBarGo != null)
        {
            _hpBarGo.SetActive(true);
        }
    }
    void OnDisable()
    {
        if(_hpBarGo != null)
        {
            _hpBarGo.SetActive(false);
        }
    }
}

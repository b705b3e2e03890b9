using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A shown-only actor (line-ups, previews): it draws but does not fight.
/// </summary>
public class ActorBasicStateLite : ActorState
{
    private string _sortingLayerName = string.Empty;
    private int _sortingOrder;
    private Dictionary<int, Transform> _effectDict = new Dictionary<int, Transform>();

    public string SortingLayerName
    {
        get { return _sortingLayerName; }
    }

    public int SortingOrder
    {
        get { return _sortingOrder; }
    }

    /// <summary>
    /// Puts every renderer of the actor into the camp's sorting layer, in front of the actors
    /// placed before it.
    /// </summary>
    public void InitRendererSortingLayer(Camp camp)
    {
        string layerName = LevelManager.GetSortingLayerByCamp(camp);
        int order = Singleton<LevelManager>.Instance.AdvanceSortingOrder(camp);
        _sortingLayerName = layerName;
        _sortingOrder = order;
        Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < renderers.Length; ++i)
        {
            renderers[i].sortingLayerName = layerName;
            renderers[i].sortingOrder = order;
        }
    }

    /// <summary>
    /// Puts on (Add) or takes off (Remove) the attached effect of the skin id, drawn at the given
    /// sorting layer and order.
    /// </summary>
    public void UpdateActorEffect(int skinId, ActorEffectUpdateMode mode, int sortingOrder, string sortingLayerName)
    {
        Transform effect;
        if (_effectDict.TryGetValue(skinId, out effect))
        {
            _effectDict.Remove(skinId);
            Singleton<EffectManager>.Instance.StopEffect(effect);
        }
        if (mode == ActorEffectUpdateMode.Remove)
        {
            return;
        }
        ActorAttachEffectConfig.Config config = Singleton<ActorAttachEffectConfig>.Instance.GetConfig(skinId);
        effect = Singleton<EffectManager>.Instance.PlayEffect(config.fxPrefab, transform.position, transform.rotation, transform);
        Renderer[] renderers = effect.GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < renderers.Length; ++i)
        {
            renderers[i].sortingLayerName = sortingLayerName;
            renderers[i].sortingOrder = sortingOrder;
        }
        _effectDict.Add(skinId, effect);
    }
}

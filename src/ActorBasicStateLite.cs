using UnityEngine;

/// <summary>
/// A shown-only actor (line-ups, previews): it draws but does not fight.
/// </summary>
public class ActorBasicStateLite : ActorState
{
    /// <summary>
    /// Puts every renderer of the actor into the camp's sorting layer, in front of the actors
    /// placed before it.
    /// </summary>
    public void InitRendererSortingLayer(Camp camp)
    {
        string layerName = LevelManager.GetSortingLayerByCamp(camp);
        int order = Singleton<LevelManager>.Instance.AdvanceSortingOrder(camp);
        Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < renderers.Length; ++i)
        {
            renderers[i].sortingLayerName = layerName;
            renderers[i].sortingOrder = order;
        }
    }
}

/*
 * Pools the main scene's HUD objects (NPC titles, player titles and bubbles), each created from
 * its prefab as a child of this object. Each Get method reuses the oldest released object or
 * instantiates a new one, and activates it before returning; the matching Release method puts it
 * back in its list.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainSceneHUDRoot : SceneSingleton<MainSceneHUDRoot>
{
    public GameObject     npcTittlePrefab;
    public GameObject     playerTittlePrefab;
    public GameObject     bubblePrefab;

    private  List<GameObject>     _npcTittleList = new List<GameObject>();
    private  List<GameObject>     _playerTittleList = new List<GameObject>();
    private  List<GameObject>     _bubbleList = new List<GameObject>();

    private  GameObject           _cachedGo;

    protected override void Awake()
    {
        base.Awake();
        if (npcTittlePrefab == null || playerTittlePrefab == null || bubblePrefab == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogError("MainSceneHUDRoot component not bind!");
            }
        }
        // Cached as the parent for every instantiated HUD object.
        _cachedGo = gameObject;
    }

    public  GameObject  GetBubble()
    {
        GameObject bubble     = null;
        if (_bubbleList.Count > 0)
        {
            // Takes from the front, so released objects come back in release order.
            bubble            = _bubbleList[0];
            _bubbleList.RemoveAt(0);
        }
        else
        {
            bubble = GameObject.Instantiate(bubblePrefab) as GameObject;
            NGUITools.AttachChild(_cachedGo, bubble);
        }
        bubble.SetActive(true);
        return bubble;
    }

    public  void ReleaseBubble(GameObject bubble)
    {
        // This does not deactivate the bubble, unlike ReleasePlayerTittle. The list does not check
        // for duplicates, so each object should be released once per Get.
        _bubbleList.Add(bubble);
    }

    public  GameObject GetPlayerTittle()
    {
        GameObject tittle      = null;
        if (_playerTittleList.Count > 0)
        {
            tittle            = _playerTittleList[0];
            _playerTittleList.RemoveAt(0);
        }
        else
        {
            tittle = GameObject.Instantiate(playerTittlePrefab) as GameObject;
            NGUITools.AttachChild(_cachedGo, tittle);
        }
        tittle.SetActive(true);
        return tittle;
    }

    public  void ReleasePlayerTittle(GameObject tittle)
    {
        // Hidden on release, so pooled player titles stay invisible until fetched again.
        tittle.SetActive(false);
        _playerTittleList.Add(tittle);
    }

    public  GameObject  GetNpcTittle()
    {
        GameObject tittle     = null;
        if (_npcTittleList.Count > 0)
        {
            tittle            = _npcTittleList[0];
            _npcTittleList.RemoveAt(0);
        }
        else
        {
            tittle = GameObject.Instantiate(npcTittlePrefab) as GameObject;
            NGUITools.AttachChild(_cachedGo, tittle);
        }
        tittle.SetActive(true);
        return tittle;
    }

    public  void ReleaseNpcTittle(GameObject tittle)
    {
        _npcTittleList.Add(tittle);
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the pool of the battle scene's player labels under this object, making new instances only
/// when the pool is empty.
/// </summary>
public class BattleSceneHUDRoot : SceneSingleton<BattleSceneHUDRoot>
{
    public GameObject playerTittlePrefab;

    private List<GameObject> _playerTittleList = new List<GameObject>();

    public GameObject GetPlayerTittle()
    {
        GameObject tittle = null;
        if (_playerTittleList.Count > 0)
        {
            tittle = _playerTittleList[0];
            _playerTittleList.RemoveAt(0);
        }
        else
        {
            tittle = GameObject.Instantiate(playerTittlePrefab) as GameObject;
            NGUITools.AttachChild(gameObject, tittle);
        }
        tittle.SetActive(true);
        return tittle;
    }

    public void ReleasePlayerTittle(GameObject tittle)
    {
        tittle.SetActive(false);
        _playerTittleList.Add(tittle);
    }
}

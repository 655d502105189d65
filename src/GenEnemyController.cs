using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level's enemy pools; ObstacleController on the same object picks and spawns from them.
/// </summary>
public class GenEnemyController : MonoBehaviour
{
    public MapType mapType;
    public List<ObjPool> listEnemy;

    void Awake()
    {
        // Enemies read the map in Start to pick their skin.
        Utility.maptype = mapType;
        foreach (var item in listEnemy)
        {
            item.InitObj(null);
        }
    }

    /// <summary>
    /// Picks a random pool id other than idPrevious, when there is more than one pool.
    /// </summary>
    public int RandGetEnemy(int idPrevious)
    {
        if (listEnemy.Count <= 1)
            return 0;
        // Draws among the other ids and skips over idPrevious.
        int id = Random.Range(0, listEnemy.Count - 1);
        if (id >= idPrevious)
            id++;
        return id;
    }

    /// <summary>
    /// Takes an enemy from pool id at its start position and activates it.
    /// </summary>
    public void GenEnemy(int id)
    {
        listEnemy[id].GetObjWithPos().SetActive(true);
    }
}

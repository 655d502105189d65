/*
 * Keeps reusable copies of a prefab, and optionally a parallel list of copies of an effect prefab,
 * so callers can reuse idle instances instead of creating new ones each time. InitObj runs first:
 * it stores the parent, takes the prefab's own position as the default spawn point and pre-creates
 * maxObjPool inactive copies. Each getter scans its list for the first object not active in the
 * hierarchy and returns it; if none is free, it instantiates, parents and appends a new copy, so
 * the list grows on demand. Reused objects come back still inactive, and the caller calls
 * SetActive(true).
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ObjPool
{
    [HideInInspector]
    public List<GameObject> ListObjPool;
    /// <summary>
    /// Number of copies InitObj pre-creates; the getters keep adding copies once all of these are
    /// active.
    /// </summary>
    public int maxObjPool;
    public GameObject preObj;
    /// <summary>
    /// When true, InitObj builds one effect copy per pooled object, and GetEffectObj returns null
    /// when it is false.
    /// </summary>
    public bool haveEffect;
    public GameObject effectObj;
    [HideInInspector]
    public List<GameObject> ListEffectObjPool;
    [HideInInspector]
    public Vector3 startPos;
    Transform tranParent;
    [HideInInspector]
    [Tooltip("Sử dụng khi đã kéo trực tiếp gameObject")]
    public bool isInit;

    public void InitObj(Transform traParent)
    {
        tranParent = traParent;
        ListObjPool = new List<GameObject>();
        // The prefab asset's position becomes the spawn point that GetObjWithPos applies.
        startPos = preObj.transform.position;
        for (int i = 0; i < maxObjPool; i++)
        {
            GameObject go = MonoBehaviour.Instantiate(preObj);
            go.transform.SetParent(traParent);
            go.SetActive(false);
            ListObjPool.Add(go);

            if (haveEffect)
            {
                // The prefab must carry an ObjectEffectPool component; this link lets each pooled
                // object reach this pool's effect copies.
                go.GetComponent<ObjectEffectPool>().objpool = this;
                // go is reused for the effect copy, so only the list still holds the pooled object
                // added above.
                go = MonoBehaviour.Instantiate(effectObj);
                go.transform.SetParent(traParent);
                go.SetActive(false);
                ListEffectObjPool.Add(go);
            }
        }
    }

    public GameObject GetEffectObj()
    {
        if (!haveEffect)
            return null;
        foreach (GameObject obj in ListEffectObjPool)
        {
            // Free means inactive in the hierarchy, so an object under a disabled parent also
            // counts as free.
            if (!obj.activeInHierarchy)
                return obj;
        }

        GameObject go = MonoBehaviour.Instantiate(effectObj);
        if (tranParent)
            go.transform.SetParent(tranParent);

        ListEffectObjPool.Add(go);

        return go;
    }
    /// <summary>
    /// Same search as GetEffectObj, but without the haveEffect check, and a new copy is cloned from
    /// the given object and added to the same list.
    /// </summary>
    public GameObject GetEffectObjWithEffect(GameObject effect)
    {
        foreach (GameObject obj in ListEffectObjPool)
        {
            if (!obj.activeInHierarchy)
                return obj;
        }

        GameObject go = MonoBehaviour.Instantiate(effect);
        if (tranParent)
            go.transform.SetParent(tranParent);
        ListEffectObjPool.Add(go);

        return go;
    }

    public GameObject GetObj()
    {
        foreach (GameObject obj in ListObjPool)
        {
            if (!obj.activeInHierarchy)
                return obj;
        }
        // Unlike the effect getters, this calls SetParent even when no parent was stored; a new
        // copy keeps the prefab's active state.
        GameObject go = MonoBehaviour.Instantiate(preObj);
        go.transform.SetParent(tranParent);
        ListObjPool.Add(go);
        return go;
    }

    public GameObject GetObjWithPos()
    {
        try
        {
            foreach (GameObject obj in ListObjPool)
            {
                if (!obj.activeInHierarchy)
                {
                    // Position is set on every reuse as well as on creation, so an object never
                    // keeps the place it was last used.
                    obj.transform.position = startPos;
                    return obj;
                }
            }
        }
        catch (Exception)
        {
        }
        GameObject go = MonoBehaviour.Instantiate(preObj);
        go.transform.SetParent(tranParent);
        go.transform.position = startPos;
        ListObjPool.Add(go);
        return go;
    }

    public GameObject GetObjWithOtherPos(Vector3 otherPos)
    {
        try
        {
            foreach (GameObject obj in ListObjPool)
            {
                if (!obj.activeInHierarchy)
                {
                    obj.transform.position = otherPos;
                    return obj;
                }
            }
        }
        catch (Exception)
        {
        }
        GameObject go = GameObject.Instantiate(preObj);
        go.transform.SetParent(tranParent);
        go.transform.position = otherPos;
        ListObjPool.Add(go);

        return go;
    }

    public GameObject GetObjWithOtherPosRotate(Vector3 otherPos, Quaternion rotate)
    {
        try
        {
            foreach (GameObject obj in ListObjPool)
            {
                if (!obj.activeInHierarchy)
                {
                    obj.transform.position = otherPos;
                    obj.transform.rotation = rotate;
                    return obj;
                }
            }
        }
        catch (Exception)
        {
        }

        GameObject go = GameObject.Instantiate(preObj);
        go.transform.SetParent(tranParent);
        go.transform.position = otherPos;
        go.transform.rotation = rotate;
        ListObjPool.Add(go);

        return go;
    }
}

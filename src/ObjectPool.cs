/*
 * Keeps inactive GameObjects in lists keyed by name, so Get can reuse one instead of loading and
 * instantiating the prefab again. Return files an object under its current name and hides it. Get
 * looks it up under the prefab name plus the "(Clone)" suffix that Unity gives instantiated
 * copies, so an object is reused only if its name was left unchanged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : Singleton<ObjectPool>
{
    public Dictionary<string, ArrayList> poolDic = new Dictionary<string, ArrayList>();
    public GameObject Get(string path, string prefabName, Transform parentTrans)
    {
        string key = prefabName + "(Clone)";
        GameObject cell;
        if (poolDic.ContainsKey(key) && poolDic[key].Count > 0)
        {
            ArrayList itemCellList = poolDic[key];
            // Reuse takes from the front of the list, so the earliest returned object comes back
            // first.
            cell = itemCellList[0] as GameObject;
            itemCellList.RemoveAt(0);
            cell.SetActive(true);
            cell.transform.SetParent(parentTrans);
            cell.transform.localPosition = Vector3.zero;
            cell.transform.localEulerAngles = Vector3.zero;
        }
        else
        {
            cell = GameObject.Instantiate(Singleton<LocalAssetMgr>.Instance.Load_Prefab(path + prefabName), parentTrans);
            cell.transform.localPosition = Vector3.zero;
            cell.transform.localEulerAngles = Vector3.zero;
        }

        return cell;
    }
    public GameObject Return(GameObject o)
    {
        string prefabName = o.name;
        if (!poolDic.ContainsKey(prefabName))
        {
            poolDic[prefabName] = new ArrayList() { o };
        }
        else
        {
            poolDic[prefabName].Add(o);
        }
        o.SetActive(false);
        return o;
    }
}

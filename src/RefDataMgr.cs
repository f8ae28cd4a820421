/*
 * Loads reference tables. Init runs the button and animation loaders as coroutines, and InitBasic
 * loads the language table directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RefDataMgr : BaseRefDataMgr<RefDataMgr>
{
    public IEnumerator Init()
    {
        Debug.Log("RefDataMgr Init Start!!!");
        List<IEnumerator> co_list = new List<IEnumerator>{
                 Co_LoadGeneric(RefBtn.cacheMap),
                 Co_LoadGeneric(RefAnim.cacheMap),
        };
        for (int i = 0, imax = co_list.Count; i < imax; ++i)
        {
            // Each loader finishes before the next starts, so tables load in list order.
            yield return CoDelegator.Coroutine(co_list[i]);
        }
        Debug.Log("RefDataMgr Init End!!!");
    }

    public void InitBasic()
    {
        LoadGeneric(RefLanguage.cacheMap);
    }
}

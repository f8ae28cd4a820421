/*
 * Static calls that start and stop coroutines on the one CoDelegator component, so plain classes
 * can run coroutines without owning a MonoBehaviour.
 */
using System.Collections;
using UnityEngine;

public class CoDelegator : SingletonMonoBehavior<CoDelegator>
{
    public static Coroutine Coroutine(IEnumerator routine) { return Instance.StartCoroutine(routine); }
    public static void StopCoroutineEx(IEnumerator routine) {  Instance.StopCoroutine(routine); }
    public static void StopCoroutineEx(Coroutine routine) {  Instance.StopCoroutine(routine); }
    public static void StopCoroutineEx(string _routine) { Instance.StopCoroutine(_routine); }
    
}

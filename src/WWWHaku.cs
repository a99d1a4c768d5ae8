using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class WWWHaku : MonoBehaviour{
    public static WWW www;
    public static string url;

    /// <summary>
    /// Must run as a coroutine; www is replaced on each call, so a later call overwrites an
    /// unfinished result.
    /// </summary>
    public static IEnumerator Hae(){
        www = new WWW(url);
        yield return www;
        Debug.Log("WWWHaku " + url);
    }
}

// Stand-in for iTween, a tween library that no package registry serves: only ScaleTo, which scales the object
// to "scale" over "time" seconds, then sends "oncomplete" to "oncompletetarget".
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.StartCoroutine(tween.Scale((Vector3)args["scale"], (float)args["time"], (string)args["oncomplete"], (GameObject)args["oncompletetarget"]));
    }

    IEnumerator Scale(Vector3 to, float time, string oncomplete, GameObject oncompletetarget)
    {
        Vector3 from = transform.localScale;
        for (float elapsed = 0; elapsed < time; elapsed += Time.deltaTime)
        {
            transform.localScale = from + (to - from) * (elapsed / time);
            yield return null;
        }
        transform.localScale = to;
        Destroy(this);
        if (oncomplete != null)
            oncompletetarget.SendMessage(oncomplete);
    }
}

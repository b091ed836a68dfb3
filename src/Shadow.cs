/*
 * Asks ShadowPool for a shadow for this transform once size is nonzero, checking once per physics
 * step while size is still zero.
 */
using UnityEngine;
using System.Collections;

public class Shadow : MonoBehaviour {
    public float size;
    public Transform shadow;

    void OnEnable () {
       if (size == 0) {
           StartCoroutine(checkEnabled());
       }else{
           shadow = ShadowPool.instance.CastShadow (transform, size);
       }
    }

    IEnumerator checkEnabled(){
        while (size == 0) {
            yield return new WaitForFixedUpdate();
        }
        shadow = ShadowPool.instance.CastShadow (transform, size);
    }

}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class marge3D : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    /// <summary>
    /// Destroys the given object two seconds after this coroutine is started.
    /// </summary>
    IEnumerator TestCoroutine(GameObject a )
    {
       yield return new WaitForSeconds(2f);
        Destroy(a);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

using UnityEngine;
using System.Collections;

/// <summary>
/// Destroys the GameObject it is on two seconds after Start.
/// </summary>
public class mergerDelete : MonoBehaviour {

	// Use this for initialization
	void Start () {
        StartCoroutine(TestCoroutine());

    }
    IEnumerator TestCoroutine()
    {
        yield return new WaitForSeconds(2f);

        Destroy(this.gameObject);
    }
    // Update is called once per frame
    void Update () {
	
	}
}

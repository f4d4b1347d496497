/*
 * Logs the curve's keyframe array once at Start; Debug.Log prints the array's type name, not each
 * key.
 */
using UnityEngine;

public class Test : MonoBehaviour {

    public AnimationCurve animatonCurve;
	// Use this for initialization
	void Start ()
    {
        Debug.Log(animatonCurve.keys);

	}

    // Update is called once per frame
    void Update()
    {

    }
}

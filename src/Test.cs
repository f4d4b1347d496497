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
        Keyframe[] abc = animatonCurve.keys;

        Debug.Log(abc);

	}

    // Update is called once per frame
    void Update()
    {

    }
}

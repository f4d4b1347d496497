/*
 * Deactivates its object once time seconds have passed since Awake; the timer is never reset.
 */
using UnityEngine;

public class setActive : MonoBehaviour
{

	float tm;
	public float time=2f;
	bool sa=true;

	void Awake() {
		tm=0f;
		sa=true;

	}

	// Update is called once per frame
	void Update ()
	{
		if (tm>=time){
			if (sa){
				gameObject.SetActive(false);
			}

		}
		else{
			tm+=Time.deltaTime;
		}
	}

}

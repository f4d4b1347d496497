/*
 * Deactivates its object once time seconds have passed since Awake; the timer is never reset.
 */
using UnityEngine;

public class setActive : MonoBehaviour
{

	float elapsedTime;
	public float time=2f;
	bool deactivateWhenDue=true;

	void Awake() {
		elapsedTime=0f;
		deactivateWhenDue=true;

	}

	// Update is called once per frame
	void Update ()
	{
		if (elapsedTime>=time){
			if (deactivateWhenDue){
				gameObject.SetActive(false);
			}

		}
		else{
			elapsedTime+=Time.deltaTime;
		}
	}

}

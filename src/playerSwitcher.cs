/*
 * Picks the player's bike at scene start from the saved playerNum value. Values 1 and 2 share one
 * model, retextured from the texture arrays at that index; 3 and 4 each have their own model. Any
 * other value, including an unset key read as 0, shows bike5.
 */
using UnityEngine;
public class playerSwitcher : MonoBehaviour
{
	public Material bodyMaterial;
	public Material bikeMaterial;
	public Texture[] bodyTextures;
	public Texture[] bikeTextures;
	
	public GameObject bike1_2,bike3,bike4,bike5;
    void Start()
    {
        int _tex = PlayerPrefs.GetInt("playerNum");
        if (_tex == 1 || _tex == 2)
        {
            if (_tex > 0)
            {
                // Index 2 is reached, so both texture arrays need at least three entries.
                bikeMaterial.mainTexture = bikeTextures[_tex];
                bodyMaterial.mainTexture = bodyTextures[_tex];
            }
            else
            {
                bikeMaterial.mainTexture = bikeTextures[1];
                bodyMaterial.mainTexture = bodyTextures[1];
            }
            bike1_2.SetActive(true);
        }
        else if (_tex == 3)
        {
            bike3.SetActive(true);
        }
        else if (_tex == 4)
        {
            bike4.SetActive(true);
        }
        else
        {
            bike5.SetActive(true);
        }
    }
}

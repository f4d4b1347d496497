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
        int playerNum = PlayerPrefs.GetInt("playerNum");
        if (playerNum == 1 || playerNum == 2)
        {
            if (playerNum > 0)
            {
                // Index 2 is reached, so both texture arrays need at least three entries.
                bikeMaterial.mainTexture = bikeTextures[playerNum];
                bodyMaterial.mainTexture = bodyTextures[playerNum];
            }
            else
            {
                bikeMaterial.mainTexture = bikeTextures[1];
                bodyMaterial.mainTexture = bodyTextures[1];
            }
            bike1_2.SetActive(true);
        }
        else if (playerNum == 3)
        {
            bike3.SetActive(true);
        }
        else if (playerNum == 4)
        {
            bike4.SetActive(true);
        }
        else
        {
            bike5.SetActive(true);
        }
    }
}

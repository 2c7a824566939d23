/*
 * Character selection: pickChampion shows only the chosen character and its matching frame, stores
 * the index and plays a click sound; VaoGame saves that index with an "enemy" value of 9 and loads
 * the GamePlay scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class selectPlayer : MonoBehaviour {
    public List<GameObject> player;
    public List<GameObject> khung;
    /// <summary>
    /// Defaults to 0, so VaoGame saves 0 if nothing was picked.
    /// </summary>
    private int _character;
    public AudioClip audi;

	// Use this for initialization
	void Start () {
       
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void pickChampion(int n)
    {
        _character = n;
        // Index n selects the same position in both lists; an n outside a list, such as 5 with
        // three entries, hides all of it.
        for (int i = 0; i < player.Count; i++)
        {
            if(i == n)
            {
                player[i].SetActive(true);
            }
            else
            {
                player[i].SetActive(false);
            }
        }

        for (int j = 0; j < khung.Count; j++)
        {
            if (j == n)
            {
                khung[j].SetActive(true);
            }
            else
            {
                khung[j].SetActive(false);
            }
        }
        // A sound setting of 0 means sound on, as in playerController.
        if(PlayerPrefs.GetInt("sound") == 0)
        {
            AudioSource.PlayClipAtPoint(audi, new Vector3(0, 0, -10));
        }
    }

    public void VaoGame()
    {
        // Both values are saved before the scene load.
        PlayerPrefs.SetInt("character", _character);
        PlayerPrefs.SetInt("enemy", 9);
        Application.LoadLevel("GamePlay");
    }
}

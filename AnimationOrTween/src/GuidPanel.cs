/*
 * Holds the list of guide items. Init deactivates every item and sets Time.timeScale back to 1 so
 * the game runs at normal speed.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using System.Xml.Serialization;

public class GuidPanel : MonoBehaviour {

    public List<GuidItem> guidList = new List<GuidItem>();

    void Start()
    {

    }

    void Update()
    {

    }

    public void Init()
    {
        foreach (GuidItem guid in guidList)
        {
            guid.gameObject.SetActive(false);
        }
        Time.timeScale = 1;
    }
}

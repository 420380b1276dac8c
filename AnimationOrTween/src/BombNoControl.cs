/*
 * A MonoBehaviour holding a public showTime value; its Start and Update do nothing.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Xml.Serialization;
using CommonDll;

public class BombNoControl : MonoBehaviour
{
    public int showTime;
	void Start () {
        
	}

    void Update()
    {
     
    }
}

using UnityEngine;

/// <summary>
/// It holds a player array in the inspector and has no behaviour of its own.
/// </summary>
public class active : MonoBehaviour {
    public GameObject[] player;
	// Use this for initialization
	void Awake ()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}

using UnityEngine;

public class LetterComponent : MonoBehaviour {
	
	/// <summary>
	/// Unity serializes this field, so an Inspector value replaces this default.
	/// </summary>
	public string letter = "";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

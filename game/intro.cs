/*
 * Loads the "Start" scene as soon as this object starts.
 */
using UnityEngine;

[System.Serializable]
public class intro : MonoBehaviour
{
	public virtual void playgame()
	{
		Application.LoadLevel("Start");
	}
	public virtual void Start()
	{
		playgame();
	}
}

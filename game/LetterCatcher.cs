/*
 * Catches one object tagged "letter" that enters this trigger. It parents and retags that object
 * "burning", stops its gravity and motion, makes it a trigger, hides this renderer and destroys
 * the first child; Update then keeps it at this position.
 */
using UnityEngine;

[System.Serializable]
public class LetterCatcher : MonoBehaviour
{
	int holding;
	GameObject heldLetter;
	public AudioClip tSound;
	public virtual void OnTriggerEnter(Collider  other)
	{
		if (other.tag == "letter" && holding == 0)
		{
			heldLetter = other.gameObject;
			heldLetter.transform.parent = transform;
			heldLetter.tag = "burning";
			// holding never goes back to 0, so any later letter passes through.
			holding = 1;
			Object.Destroy(transform.GetChild(0).gameObject);
			AudioSource.PlayClipAtPoint(tSound, GameObject.FindGameObjectWithTag("MainCamera").transform.position, 0.5f);
			other.GetComponent<Rigidbody>().useGravity = false;
			other.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			other.GetComponent<Collider>().isTrigger = true;
			GetComponent<Renderer>().enabled = false;
		}
	}
	public virtual void  Update()
	{
		// The flag is set only after heldLetter is assigned, so heldLetter is never read unset.
		if (holding == 1 && heldLetter.transform.position != transform.position)
		{
			heldLetter.transform.position = transform.position;
		}
	}
}

/*
 * While the primary button is held and allowedToCut is 1, casts a ray from the main camera toward
 * the pointer, up to 20 units. It moves mouse to each hit on a "screen"-tagged collider, and
 * allowCutting and NoallowCutting toggle that flag.
 */
using UnityEngine;

[System.Serializable]
public class Ninja : MonoBehaviour
{
	public GameObject mouse;
	RaycastHit[] hits;
	public RaycastHit hit;
	Ray ray;
	float check;
	public int allowedToCut = 1;
	public virtual void  Update()
	{
		if (Input.GetMouseButton(0) && allowedToCut == 1)
		{
			POS();
		}
	}
	public virtual void POS()
	{
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		hits = Physics.RaycastAll(Camera.main.transform.position, ray.direction, 20);
		for (var i = 0; (i < hits.Length); i++)
		{
			hit = hits[i];
			if (hit.collider.tag == "screen")
			{
				mouse.transform.position = hit.point;
			}
		}
	}
	public virtual void allowCutting()
	{
		allowedToCut = 1;
	}
	public virtual void NoallowCutting()
	{
		allowedToCut = 0;
	}
}

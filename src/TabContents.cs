/*
 * Base class for a shop tab panel: Init is an empty hook, and Enable/Disable toggle the
 * GameObject, which triggers Unity's OnEnable/OnDisable in subclasses.
 */
using UnityEngine;

public class TabContents : MonoBehaviour
{
	public virtual void Init()
	{
		
	}
	
	public virtual void Enable()
	{
		gameObject.SetActive(true);
	}
	
	public virtual void Disable()
	{
		gameObject.SetActive(false);
	}
}

/*
 * Base for tappable scene objects: SwipeCamera calls Action on a hit, and subclasses override the
 * empty virtual hooks.
 */
using UnityEngine;

public class TappedElement : MonoBehaviour {

    protected virtual void Awake()
    {
        
    }

    protected virtual void Start()
    {

    }

	

	protected virtual void Update () {
	    
	}
    public virtual void Action()
    {

    }
}

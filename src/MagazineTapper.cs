/*
 * A tappable object that stays hidden until the boat is unlocked. Once tapped, it switches the
 * shared screen state to Magazine, which halts SwipeCamera's main-menu scrolling.
 */
using UnityEngine;

public class MagazineTapper : TappedElement {

    private Animator _myAnim;    

    protected override void Awake()
    {
        if (ProgressLoader.OpenBoat && StaticVariables.openNewObject && StaticVariables.newObject == Player.empty)
        {
            _myAnim = GetComponentInChildren<Animator>();
            _myAnim.SetBool("open", true);
        }
       
       if(!ProgressLoader.OpenBoat)
       { 
           gameObject.SetActive(false); 
       } 
        base.Awake ();
    }

    public override void Action ()
    {
        StaticVariables.screen = Screen.Magazine;
        base.Action ();
    }
}

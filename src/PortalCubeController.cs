/*
 * Wraps the bottle vertically, moving it from below yDown to yUp and from above yUp to yDown, and
 * keeps _center unrotated.
 */
using UnityEngine;

public class PortalCubeController : PlayerController
{
    [SerializeField]
    private float yUp, yDown;

    bool portals;

    public Transform _center;

    protected override void Update()
    {
        if (alive)
        {
            if(_center != null){
                _center.rotation = Quaternion.Euler(0, 0, 0);    
            }
            if (_tr.position.y < yUp && _tr.position.y > yDown)
            {
                // Clearing portals only once strictly between the bounds stops an instant teleport
                // back, since each jump lands exactly on a bound.
                portals = false;
            }
            else if (_tr.position.y < yDown && !portals)
            {
                _tr.position = new Vector2(_rigid.position.x, yUp);
                portals = true;
            }
            else if (_tr.position.y > yUp && !portals)
            {
                _tr.position = new Vector2(_rigid.position.x, yDown);
                portals = true;
            }
        }
        base.Update();
    }

}

/*
 * Makes the bottle fall slowly above the upper line and restores normal gravity below the lower
 * line.
 */
using UnityEngine;

public class DuckController : PlayerController
{

    float gravityScale = 0.3f;

    protected override void Update()
    {
        if (alive)
        {
            if (_rigid.position.y > StaticVariables.upLine)
            {
                // Gravity is reduced only when the upward speed is below 0.5. Between the lines,
                // the last gravity scale stays in force.
                if (_rigid.velocity.y < 0.5f)
                {
                    _rigid.gravityScale = gravityScale;
                }
            }
            else if (_rigid.position.y < StaticVariables.downLine)
            {
                _rigid.gravityScale = 1f;
            }
        }
        base.Update();
    }

}

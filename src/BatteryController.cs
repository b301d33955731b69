/*
 * Drains the bottle's volume at s units per second while alive, floored at zero, before the shared
 * controller update.
 */
using UnityEngine;

public class BatteryController : PlayerController
{
    [SerializeField]
    float s = 0.2f;

    protected override void Update()
    {

        if (alive)
        {
            if (nowBottleVolume > 0)
            {
                nowBottleVolume -= Time.deltaTime * s;
            }
            else
            {
                nowBottleVolume = 0;
            }
        }
        base.Update();
    }

}

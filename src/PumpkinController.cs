/*
 * Locks the camera's pumpkin tint before the base controller starts its particles.
 */
using UnityEngine;

public class PumpkinController : PlayerController
{
    protected override void Start()
    {
        GameObject.Find("Main Camera").GetComponent<CameraEffects>().SetPumkinEffect();
        base.Start();
    }

}

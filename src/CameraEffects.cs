/*
 * Applies weather particles and a tinted overlay that follow the hat stored in DQLoader.Hat.
 * Update reapplies them whenever that value changes. SetPumkinEffect turns the overlay on
 * permanently for the scene by setting a lock that the reset step respects.
 */
using System;
using UnityEngine.UI;
using UnityEngine;

public class CameraEffects : MonoBehaviour
{
    public SpriteRenderer layer;
    public ParticleSystem snow, rain;
    public Color pilot,yellow,love,pumpkin;
    private String hat = string.Empty;
    private bool applied;

    public bool alwaysSnow,alwaysRain;

    private bool _lock;

    void Start()
    {
        Debug.Log("Start");

    }


    void Update()
    {
        // applied forces one pass on the first frame even when Hat equals the empty starting
        // value, for example when no save data has been loaded.
        if (!applied || hat != DQLoader.Hat)
        {
            applied = true;

            // Clearing the overlay first lets a hat change remove an old tint, unless the pumpkin
            // lock holds it on.
            if (!_lock)
                layer.enabled = false;

            // Both systems stop before replaying, so the alwaysSnow/alwaysRain flags and the hat
            // can each switch one back on.
            snow.Stop();
            rain.Stop();
            Debug.Log("Update");

            if (alwaysSnow)
                snow.Play();

            if (alwaysRain)
                rain.Play();

            // Hats without a case, including "Default", leave only the always-on effects.
            hat = DQLoader.Hat;
            switch (DQLoader.Hat)
            {
                case "Santa":
                case "Ushanka":
                    snow.Play();
                    break;
                case "Hat":
                    rain.Play();
                    break;
                case "Pilot":
                    layer.enabled = true;
                    layer.color = pilot;
                    break;
                case "Love":
                    layer.enabled = true;
                    layer.color = love;
                    break;
                case "Yellow":
                    layer.enabled = true;
                    layer.color = yellow;
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Colour-setting hats still overwrite the pumpkin colour when Update reapplies them.
    /// </summary>
    public void SetPumkinEffect()
    {
        layer.enabled = true;
        _lock = true;
        layer.color = pumpkin;
    }
}

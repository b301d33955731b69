/*
 * Marks a spawned case as opened when the bottle comes close during play. It records the case's
 * bottle type in StaticVariables, which CaseManager later uses to run the carousel at game over.
 */
using UnityEngine;

public class CaseLogic : MonoBehaviour
{
    [HideInInspector]
    public Player myType;

    Animator _anim;
    Transform _tr;

    bool triggerOpen;

    void Awake()
    {
        _anim = GetComponent<Animator>();
        _tr = GetComponent<Transform>();
        // Overwrites the null that CaseManager.Awake stores, because this object is instantiated
        // later in CaseManager.Start.
        StaticVariables.myCase = _tr;
    }

    void Start()
    {

    }

    void Update()
    {
        if (StaticVariables.screen == Screen.Play)
        {
            // Squared distance at most 2 means the bottle is within about 1.41 units; triggerOpen
            // keeps the open to a single time.
            if ((StaticVariables.bottle.position - _tr.position).sqrMagnitude <= 2 && !triggerOpen)
            {
                OpenObject();
                triggerOpen = true;
            }
        }
    }

    void OpenObject()
    {
        // Restarts the cooldown that CaseManager counts down, lowering the spawn chance on later
        // runs.
        StaticVariables.timeRemainingUntilTheNewCase = StaticVariables.cooldownCase;
        StaticVariables.openNewObject = true;
        StaticVariables.newObject = myType;
        if (StaticVariables.gaV3 != null)
            StaticVariables.gaV3.LogEvent("OPEN CASE", StaticVariables.newObject.ToString(), string.Empty, 0);
        _anim.SetBool("play", true);
    }
}

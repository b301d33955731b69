/*
 * Extends the bottle controller with UFO rescues. A spawned UFOBrain is attached to the main
 * camera. On death, the first rescue is guaranteed and later ones are rolled. A rescue holds the
 * bottle alive and still for timerSave seconds, and GameOver is suppressed while it runs.
 */
using UnityEngine;

public class DiscoController : PlayerController
{
    public GameObject prefabUFO;
    UFOBrain _ufo;

    bool useOneSave, saves;
    float _timerSave, timerSave = 1.8f;

    bool saveRolled;

    protected override void Awake()
    {
        base.Awake();

        GameObject go = (GameObject)Instantiate(prefabUFO);
        go.transform.parent = GameObject.Find("Main Camera").transform;
        _ufo = go.GetComponent<UFOBrain>();
    }

    protected override void Update()
    {
        if (saves)
        {
            alive = true;
            if (_timerSave >= timerSave)
            {
                saves = false;
            }
            else
            {
                _timerSave += Time.deltaTime;
                // Zeroing velocity each frame holds the bottle in place until the timer reaches
                // 1.8 seconds.
                _rigid.velocity = Vector2.zero;
                saveRolled = false;
            }
        }
        // saveRolled stops a repeated save roll on every frame of the same death; it is cleared
        // during a rescue.
        if (!alive && !saves && !saveRolled)
        {
            bool save = false;
            saveRolled = true;
            if (useOneSave)
            {
                // Range(0, 100) gives 0 to 99, and rolls 0 through 10 succeed, 11 of 100.
                save = Random.Range(0, 100) <= 10;
            }
            else
            {
                // The first death of the run is always rescued.
                useOneSave = true;
                save = true;
            }
            if (save)
            {
                Debug.Log("SAVE");
                alive = true;
                _timerSave = 0f;
                saves = true;
                _ufo.Save();
            }
        }
        
        base.Update();
    }

    protected override void GameOver()
    {
        // A call made during a rescue is ignored.
        if (!saves)
        {
            base.GameOver();
        }
    }

}

/*
 * Shifts a sprite from colour a toward b with each tap, up to count taps, and fades it back over
 * time seconds. For example, 2 of 5 taps halfway through gives a lerp factor of 0.2. When the
 * timer runs out, the tap count resets.
 */
using UnityEngine;

public class Lamp : TappedElement {

    SpriteRenderer _sr;
    [SerializeField]
    Color a, b;
    [SerializeField]
    float count = 5f, time , nowC, k, nowTime;

    protected override void Awake(){
        _sr = GetComponent<SpriteRenderer>();
        _sr.color = a;
        base.Awake();
    }
    public override void Action()
    {
        if (nowC < count)
        {
            nowC++;
            nowTime = time;
        }
        base.Action();
    }
    protected override void Update(){
        if (nowTime >= 0)
        {
            nowTime -= Time.deltaTime;
            _sr.color = Color.Lerp(a, b, nowC / count * nowTime / time);
        }
        else
        {
            _sr.color = a;
            nowC = 0;
        }
        base.Update();
    }
}

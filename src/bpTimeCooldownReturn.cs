/*
 * A one-shot timer. StartTime arms it, and Update adds scaled frame time until Timerun reaches
 * Timerun_max, then runs the delegate and destroys its own GameObject; a timeScale of 0 stalls it.
 */
using UnityEngine;

public class bpTimeCooldownReturn : MonoBehaviour
{

    bool usetime;
    public float Timerun;
    public float Timerun_max;
    public EventDelegate _goto;
    public void StartTime(float Timelimit, EventDelegate func)
    {
        _goto = func;
        Timerun = 0;
        Timerun_max = Timelimit;
        usetime = true;
    }

    void Update()
    {
        if (usetime)
        {
            name = Timerun.ToString() + " :Go>" + (_goto != null ? _goto.methodName : "");
            if (Timerun < Timerun_max)
            {
                Timerun += Time.deltaTime;
            }
            else
            {
                if (_goto != null) { _goto.Execute(); }
                Destroy(gameObject);
            }
        }
    }

}

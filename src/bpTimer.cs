/*
 * CoolDown builds a new GameObject on each call, adds and arms a bpTimeCooldownReturn, and returns
 * it. Each timer runs on its own and removes its object when it fires.
 */
using UnityEngine;

public class bpTimer : MonoBehaviour
{
    public class GameTime
    {
        public static bpTimeCooldownReturn CoolDown(float Timelimit, EventDelegate funcNext)
        {
            GameObject TimeCoolDown = new GameObject("TimeCoolDown");
            TimeCoolDown.gameObject.AddComponent<bpTimeCooldownReturn>();
            TimeCoolDown.GetComponent<bpTimeCooldownReturn>().StartTime(Timelimit, funcNext);
            return TimeCoolDown.GetComponent<bpTimeCooldownReturn>();
        }
    }
}

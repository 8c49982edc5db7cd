/*
 * Static helpers that each wrap their arguments in a matching event object and raise it on the
 * shared Events instance, so callers need no reference to the listeners. Nothing is stored, and
 * each call raises exactly one event.
 */
using UnityEngine;

public static class WorldEvents
{
    public static void ShowRateUs()
    {
        Events.instance.Raise(new EventShowRateUs());
    }

    public static void SystemMsg(string msg)
    {
        Events.instance.Raise(new EventSystemMsg(msg));
    }

    public static void NewSkill(SkillsEnum skill)
    {
        Events.instance.Raise(new EventNewSkill(skill));
    }

    public static void AttackObject(string name, int hp, int maxHp)
    {
        Events.instance.Raise(new EventAttackObject(name, hp, maxHp));
    }

    public static void UpdateBalance(int difference)
    {
        Events.instance.Raise(new EventUpdateBalance(difference));
    }

    public static void UpdateWorldCell(Transform cell, bool loaded)
    {
        Events.instance.Raise(new EventUpdateWorldCell(cell, loaded));
    }

    public static void VideoNotLoad()
    {
        Events.instance.Raise(new EventVideoNotLoad());
    }
}

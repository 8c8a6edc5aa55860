/*
 * Drives a staged progress display from AMEvents callbacks. Initialisation subscribes the handlers
 * and sends the state names, each status change sets the stage and bar speed, and the end event
 * starts a countdown that OnUpdate, called each frame, runs down before setting stage 4; stage -1
 * means the popup check returned false.
 */
using UnityEngine;

using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;
using AMEvents;

public static class MFakeUpdateWrap
{
    private static float timer;
    private static float _barSpeed = 1f, _delayTimer = 2f;
    private static int _stage = 0;
    public static bool ListenerReady = false;
    private static bool delayBeforeHide = false;
    private static string[] states = { "check", "download", "install" };

    public static float barSpeed {get { return _barSpeed; }}
    public static float delayTimer {get { return _delayTimer; }}
    public static int stage {get { return _stage; }}


    /// <summary>
    /// Sets the stage to the name's index in states; a name that matches none changes only the bar
    /// speed.
    /// </summary>
    private static void statusChanging(string name, float speed)
    {
        _barSpeed = speed;

        if (name.Equals(states[0]))
        { _stage = 0; return; }

        if (name.Equals(states[1]))
        { _stage = 1; return; }

        if (name.Equals(states[2]))
        { _stage = 2; return; }
    }

    private static void endShowStatus()
    {
        _stage = 3;
        // Adding 1 offsets OnUpdate's "< 1" test, so stage 4 comes after about delayTimer seconds
        // (2 by default).
        timer = delayTimer + 1;
        delayBeforeHide = true;
    }

    public static void Initialisation() { Initialisation(new string[1] { string.Empty }); }

    public static void Initialisation(string[] initStates)
    {
        _stage = 0;

        ListenerReady = AMEvents.AMEvents.isShowStartPopup();
        if (!ListenerReady) { _stage = -1; return; }
        // An empty first entry keeps the default names; initStates needs at least one element.
        if (!initStates[0].Equals(string.Empty)) { states = initStates; }

        AMEvents.AMEvents.ChangeStatus += statusChanging;
        AMEvents.AMEvents.EndShowStatus += endShowStatus;
        AMEvents.AMEvents.SetStatus(states, true);
    }

    public static void OnUpdate()
    {
        if (delayBeforeHide)
            if (timer - Time.deltaTime < 1)
            {
                _stage = 4; delayBeforeHide = false;
            }
            else { timer -= Time.deltaTime; }
    }
}

/*
 * Tracks real time passed across sessions for the pinata timer, the double-money countdown and
 * flash sales. Each timestamp is stored in the saved Times object as seconds since DateTime's zero
 * point, read from UnbiasedTime. Initialize creates a hidden, persistent object whose Awake starts
 * a session and a coroutine that calls UpdateTimeInside each second; a pause also calls it. Each
 * update measures the time since times.now, then advances the pinata tick, the double-money
 * countdown and the sale countdowns, in that order. The static times and prog are reloaded
 * whenever SaveUpdated is heard.
 */
using System;
using System.Collections;

using CodeStage.AntiCheat.ObscuredTypes;

using UnityEngine;

using Assets.SimpleAndroidNotifications;


public class RealTimeClock : MonoBehaviour
{
    private static RealTimeClock _instance;

    /// <summary>
    /// Creates the clock on first access.
    /// </summary>
    public static RealTimeClock instance
    {
        get
        {
            if (_instance == null)
                RealTimeClock.Initialize();

            return _instance;
        }
    }

    private static Times times;
    private static Progress prog;

    private static bool initialized = false;

    private bool canCancelNotification = true;

    private bool initialUpdate;

    public bool doNotNewSession = false;

    public bool fartherThanFirstScreen = false;

    public static bool stopDoublemoneyDecrease;

    private static float lastChestUpdate = 0f;

    /// <summary>
    /// Indexed directly by Progress.chestLevel in chestMax, so the level has to stay between 0 and
    /// 10.
    /// </summary>
    private static int[] chestMaxStats = new int[] { 0, 0, 5000, 30000, 200000, 1000000, 4500000, 20000000, 100000000, 350000000, 1000000000 };

    public static float hoursToFillChest = 6f;
    public static int hoursToFillPinatas = 3;

    public static void Initialize()
    {
        if (initialized)
            return;

        initialized = true;

        GameObject me = new GameObject();
        me.name = "RTClock";

        Master.caller.Listen("SaveUpdated", UpdateLinkToSaveObject);

        times = SaveObject.Get<Times>();
        prog = SaveObject.Get<Progress>();

        double now = (UnbiasedTime.Now - default(DateTime)).TotalMilliseconds * 0.001;
        // When the saved pinata tick is more than 7200000 seconds from now in either direction,
        // every timestamp is reset to now, and the tick is set one full period back so the pinata
        // is ready.
        if (Mathf.Abs((float)(times.lastPinataTick - now)) > 7200000f)
        {
            times.now = (UnbiasedTime.Now - default(DateTime)).TotalMilliseconds * 0.001;
            times.lastPinataTick = times.now - hoursToFillPinatas * 60 * 60;
            times.pinataReady = true;
            times.lastDoubleMoneyUpdate = times.now;
            times.lastNextSaleUpdate = times.now;
            times.lastSaleFinishUpdate = times.now;
            times.lastTotalTimeUpdate = times.now;
            times.lastNextSaleUpdate = times.now;
        }
        me.hideFlags = HideFlags.HideInHierarchy | HideFlags.HideInInspector;
        
        // AddComponent runs Awake at once, so the session starts inside Initialize after times and
        // prog are loaded.
        _instance = me.AddComponent<RealTimeClock>();
    }

    private void newSession()
    {

        // initialUpdate is true only during this first pass, so a sale that ran out while away is
        // closed with FinishSaleForReal instead of FPI.FinishSale.
        initialUpdate = true;
        times.now = (UnbiasedTime.Now - default(DateTime)).TotalMilliseconds * 0.001;

        times.lastTotalTimeUpdate = times.now;
        InitialCheckTimeForNextSale();
        UpdateTimeInside();

        Master.caller.Call("TimeHasPassed");
        initialUpdate = false;
    }

    private static void UpdateLinkToSaveObject()
    {
        times = SaveObject.Get<Times>();
        prog = SaveObject.Get<Progress>();
    }

    private void Awake()
    {

        newSession();

        StartCoroutine(UpdateTime());

        DontDestroyOnLoad(this.gameObject);

        // A sale that had already expired at start-up while wasInSale is still set is closed right
        // away.
        if (times.saleFinish <= 0f && SaveObject.Get<Progress>().wasInSale)
        {
            FlashSale.FinishSaleForReal();
        }

    }

    private void InitialCheckTimeForNextSale()
    {
        if (!prog.flashUnlocked)
            return;

        var prev = times.nextSale;
        // While away, the countdown runs at 2.5% speed and cannot fall below the smaller of its
        // old value and 180: nextSale 1000 after 20000 s away becomes max(500, 180) = 500.
        times.nextSale -= Mathf.Max(0f, (float)(times.now - times.lastNextSaleUpdate)) * 0.025f;
        times.nextSale = Mathf.Max(times.nextSale, Mathf.Min(prev, 180f));
        times.lastNextSaleUpdate = times.now;
    }

    private void CheckTimeForNextSale()
    {
        if (!prog.flashUnlocked)
            return;

        if (times.lastNextSaleUpdate > 0)
        {
            times.nextSale -= Mathf.Max(0f, (float)(times.now - times.lastNextSaleUpdate));
        }

        times.lastNextSaleUpdate = times.now;
        if (times.nextSale <= 0f)
        {
            // When the countdown ends, a new one of 50 to 69 minutes is drawn and a flash sale
            // starts.
            times.nextSale = 60 * UnityEngine.Random.Range(50, 70);
            FPI.EnterFlashSale();
        }

        if (SaveObject.Get<Progress>().wasInSale)
        {
            if (times.lastSaleFinishUpdate > 0)
            {
                times.saleFinish -= (Mathf.Max(0f, (float)(times.now - times.lastSaleFinishUpdate)));
            }

            times.lastSaleFinishUpdate = times.now;
            if (times.saleFinish <= 0f)
            {
                if (initialUpdate)
                {
                    FlashSale.FinishSaleForReal();
                }
                else
                {
                    FPI.FinishSale();
                }
            }
        }
    }

    private IEnumerator UpdateTime()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            
            try {
                // Any exception from an update is swallowed, so the loop keeps ticking each
                // second.
                UpdateTimeInside();
            } catch {}

        }
    }

    public void UpdateTimeInside()
    {
        double now = (UnbiasedTime.Now - default(DateTime)).TotalMilliseconds * 0.001;
        // delta is the seconds since the last update; adBias drops 0.0015 per second, so 1000 s
        // lowers it by 1.5.
        float delta = (float)(now - times.now);
        doNotNewSession = false;
        times.now = now;
        times.adBias -= delta * 0.0015f;


        UpdatePinataTick();
        UpdateDoubleMoneyTime();
        CheckTimeForNextSale();

        times.lastTotalTimeUpdate = times.now;
    }

    private void UpdatePinataTick()
    {
        if (SaveObject.Get<Progress>().chestLevel < 2)
            return;

        // A tick below 100 is treated as unset and placed 5 seconds short of a full period, so the
        // first pinata is due in 5 seconds.
        if (times.lastPinataTick < 100)
            times.lastPinataTick = times.now - hoursToFillPinatas * 60 * 60 + 5;

        var tillNext = times.lastPinataTick + hoursToFillPinatas * 60 * 60;
        var timeLeft = tillNext - times.now;
        // Counts the whole periods missed past the due time: with a 3-hour period, being 7 hours
        // late gives 2.
        long tickOver = (long)((times.now - tillNext) / (hoursToFillPinatas * 60 * 60));
        if (tickOver < 0)
            tickOver = 0;

        // Notifications are cancelled once the pinata is less than 5 seconds from ready;
        // NewPinataTime turns this back on.
        if (canCancelNotification && timeLeft < 5)
        {
            canCancelNotification = false;
            NotificationManager.CancelAll();
        }

        if (timeLeft < 0)
        {
            NewPinataTime();

            // The new tick stays on the period grid rather than moving to now: being 7 hours late
            // puts it 2 periods after tillNext, which leaves 2 hours to the next pinata.
            times.lastPinataTick = tillNext + tickOver * hoursToFillPinatas * 60 * 60;
        }
        else
        {
            timeLeft -= tickOver * hoursToFillPinatas * 60 * 60;
            Master.caller.Call("UpdatePinataTime", (float)timeLeft);
        }
    }

    private void NewPinataTime()
    {
        times.pinataReady = true;
        canCancelNotification = true;
    }

    private void UpdateDoubleMoneyTime()
    {
        if (times.doubleMoneyTimeLeft <= 0f)
            return;

        // stopDoublemoneyDecrease pauses the countdown but still moves lastDoubleMoneyUpdate
        // forward, so paused time is never charged later.
        if (times.lastDoubleMoneyUpdate > 0 && !stopDoublemoneyDecrease)
        {
            var delta = (float)(times.now - times.lastDoubleMoneyUpdate);
            times.doubleMoneyTimeLeft -= Mathf.Max(0, delta);
        }

        if (FPI.shopShown)
            FPI.UpdateConsumableDisplay();

        times.lastDoubleMoneyUpdate = times.now;

        if (times.doubleMoneyTimeLeft <= 0)
        {
            // Raised on the update that reaches zero; the next update returns at the top, so it is
            // raised only once per countdown.
            Master.caller.Call("DoubleMoneyFinished");
        }
    }

    public static int chestMax
    {
        get
        {
            return chestMaxStats[SaveObject.Get<Progress>().chestLevel];
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // True when the app pauses, so the clock is updated then.
        if (pauseStatus)
        {
            UpdateTimeInside();
        }
    }

}

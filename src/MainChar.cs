using DG.Tweening;
using UnityEngine;

/// <summary>
/// The hero: his current state moves him each update, he lands on the ground (y 0, raised by
/// groundHeightMod), and the player's taps reach the state. Boosts go through the state too.
/// </summary>
public class MainChar : MonoBehaviour {
    public static MainChar instance;

    public MainCharState currentState;
    public Puppet pup;
    public FakeCollider col;
    public float vY;
    public float generalSpeed = 20;
    public float groundHeightMod;
    public float gravity = 1;
    public float gold;
    public int stomps = 3;
    public int maxStomps = 3;
    public int timeAttackBonuses;
    public bool immune, inNormalState = true, stomping, doNotDie, inRift, stoppedByStopwatch;
    public bool isPollo, isPineapple, isBeast;
    public bool canControl = true;
    public bool afterBurn;
    int verticalStop;

    public FakeCollider myColl { get { return col; } }
    public float y { get { return transform.position.y; } }

    void Awake() {
        instance = this;
        pup = GetComponent<Puppet>();
        col = GetComponent<FakeCollider>();
        MainCharState.myChar = this;
        MainCharState.pup = pup;
        currentState = new MainCharState();
    }

    public void ChangeState(MainCharState state) {
        currentState.OnFinish();
        currentState = state;
        state.OnStart();
    }

    public void QuitSpecial() {
        ChangeState(new MainCharState());
    }

    // Like his puppet's updates, only while the game is in its state: a frozen game holds him.
    void Update() {
        if (PuppetMaster.gameState != pup.gameState)
            return;
        if (canControl && Input.GetMouseButtonUp(0))
            currentState.OnClick();
        currentState.OnUpdate();
        if (verticalStop > 0) {
            verticalStop--;
            return;
        }
        if (y + vY <= groundHeightMod && vY <= 0) {
            transform.position = new Vector3(transform.position.x, groundHeightMod, transform.position.z);
            currentState.OnLand();
        }
        else
            transform.Translate(0, vY, 0, null);
    }

    void OnFakeCollision(BasicEnemy enemy) {
        currentState.OnLandOnGummy(enemy);
    }

    public void receiveVerticalBoost(float boost, float minBounce = 18, bool isBigBoost = false, bool forceBoost = false, float bounceAbsorb = 0) {
        currentState.receiveVerticalBoost(boost, minBounce, isBigBoost, forceBoost, bounceAbsorb);
    }

    public void receiveHorizontalBoost(float horizontalBoost, float strugglHelpPercent = 0.5f, bool forceBoost = false) {
        currentState.receiveHorizontalBoost(horizontalBoost, strugglHelpPercent, forceBoost);
    }

    /// <summary>
    /// Gold earned in the run goes to the player's money, twice as much while double money runs.
    /// </summary>
    public void receiveGolds(float amount, Transform from, bool silent = false) {
        if (SaveObject.Get<Times>().doubleMoneyTimeLeft > 0)
            amount *= 2;
        gold += amount;
        SaveObject.Get<Progress>().money += amount;
        if (!silent)
            AudioController.Play("BB3_SFX_Coin");
    }

    public void updateGravity() {
        vY -= gravity;
    }

    /// <summary>
    /// Bounces back up with half the fall speed; a small bounce stops on the ground.
    /// </summary>
    public void CalculateReboundOnGround() {
        vY = -vY * 0.5f;
        if (vY < 3)
            vY = 0;
    }

    public void EndBounce() {
        stomping = false;
    }

    /// <summary>
    /// Holds the hero at his height for ticks updates; a negative count ends a hold.
    /// </summary>
    public void stopVerticalFor(int ticks) {
        verticalStop = ticks;
    }

    public void playAnim(string anim) {
        if (currentState.IsAnimOk(anim))
            GetComponent<tk2dSpriteAnimator>().Play(anim);
    }

    void Explode(float power) {
        GameObject go = Puppet.instantiate("MainCharEffects/ExplosionFirework", transform.position);
        go.GetComponent<Explosion>().init2(power);
    }

    public void midExplosion() {
        Explode(0.75f);
    }

    public void bigExplosion() {
        Explode(1.5f);
    }

    /// <summary>
    /// Zooms the game camera to zoom times closer over duration, and back after hold seconds.
    /// </summary>
    public void ZoomTo(float zoom, float duration, float hold, Ease ease) {
        Camera cam = Cameraman.inst.cam;
        float size = Cameraman.inst.baseSize;
        pup.Tween("zoom", DOTween.To(() => cam.orthographicSize, x => cam.orthographicSize = x, size / zoom, duration).SetEase(ease),
            DOTween.To(() => cam.orthographicSize, x => cam.orthographicSize = x, size, duration).SetDelay(duration + hold).SetEase(ease));
    }

    public void FocusOnBurrito(float zoom, float duration) {
        ZoomTo(zoom, duration, 0, Ease.OutQuad);
    }

    public void UnFocusOnBurrito(float zoom, float duration, float hold) {
        ZoomTo(zoom, duration, hold, Ease.OutQuad);
    }

    public void GetStar(string star) {
        if (!SaveObject.Get<Progress>().stars.Contains(star))
            SaveObject.Get<Progress>().stars.Add(star);
    }

    /// <summary>
    /// The after-burn smoke trails the hero for a second.
    /// </summary>
    public void activateBoucaneAfterBurn() {
        afterBurn = true;
        pup.WaitToDo(() => { afterBurn = false; }, 60, "afterBurn");
    }

    public void ReceiveTimeAttack(Vector3 position) {
        timeAttackBonuses++;
    }

    public void SpawnPinataLikeCashbag(Vector3 position) {
        Puppet.instantiate("MainCharEffects/pinataCashBag", position).GetComponent<CashBag>().money = 100;
    }

    public void EndChili() {
        bigExplosion();
        receiveVerticalBoost(60, 40, true, true);
    }

    /// <summary>
    /// Stomps refilled, with two more for the bonus.
    /// </summary>
    public void UpdateStompsWithBonus() {
        stomps = maxStomps + 2;
    }

    public void BombExplode() {
        bigExplosion();
        receiveVerticalBoost(50, 30, true, true);
    }

    public void DoStompInDoorExplode() {
        midExplosion();
        currentState.OnDoor();
        receiveHorizontalBoost(20, 0.5f, true);
    }
}

/*
 * Declares a base for pooled animated entities, plus two game enums listing special enemy kinds
 * and special events. BasicSimpleEntity caches its tk2dSpriteAnimator in Awake. Subclasses that
 * override Awake without calling the base leave anim unassigned.
 */
using UnityEngine;

/// <summary>
/// A simple animated entity spawned from a pool.
/// </summary>
public class BasicSimpleEntity : Base
{
  protected tk2dSpriteAnimator anim;

  protected virtual void Awake()
  {
    anim = GetComponent<tk2dSpriteAnimator>();
  }

  /// <summary>
  /// A reused entity starts again at normal speed.
  /// </summary>
  protected virtual void OnInstantiate()
  {
    time.FinishTimeScale();
  }
}



/// <summary>
/// Kinds of special enemy; none comes first, so it is the default value 0.
/// </summary>
public enum SpecialEnemyType 
{
  none, 
  pogo, 
  barrel, 
  explosive, 
  airExplosive, 
  cash, 
  airCash, 
  police, 
  goodPolice,
  
  infiniteStomp, 
 
  glide, 
  balloon,

  drill,
  mole,
  goldenMole,
  flappyGate,
  flappyGateLast,
  flappyGoal,
  flappy,

  stompGoal,
  
  honeyPot,
  
  
  advertisement,
  candyWrapped,
  nyan,
  genie,
  genieCard
}

/// <summary>
/// Milestone and unlock events; values are implicit, so inserting a member renumbers every later
/// one.
/// </summary>
public enum SpecialEvent
{
  OpponentDefeated, 
  FirstRealOpponentDefeated, 
  Opponent2Defeated, 
  Opponent3Defeated, 
  Opponent4Defeated, 
  FirstLuckyGummyHit, 
  FirstPogoHit, 
  FirstBarrelHit, 
  FirstFlappyHit, 
  FirstDrillHit, 
  FirstCactusHit, 
  UnlockPinata, 
  Ad, 
  UnlockLuck, 
  Pineapple, 
  Pollo, 
  ThirdDoorPassed, 
  UnlockCakeCarver, 
  FirstCorruptedCopHit, 
  UnlockLuckyGummy, 
  UnlockCopControl, 
  UnlockStrength, 
  UnlockLuchadorSwap, 
  RewardPinata, 
  RewardChest, 
  UnlockPepper, 
  NewChest,   NewRift, 
  FinishedGame, 
  UnlockPinata2, 
  CakeCarver, 
  RatingFlowBeginning, 
  RatingFlowBeginning2, 
  NewRift2, 
  GlitchUnlocked, 
  RecipesUnlocked, 
  TimeTravelUnlocked, 
  UnlockTimeAttack,

  
}

using UnityEngine;




/// <summary>
/// Mission states; notInitialized is the default value 0.
/// </summary>
public enum Mission2State{ 
  notInitialized,
  achievement, 
  selected, 
  available, 
  locked, 
  accomplished, 
  finished 
}



/// <summary>
/// Rewards a lottery can give.
/// </summary>
public enum LotoRewards{ 
  discount, 
  chest, 
  twiceMoney, 
  chiliBomb, 
  fuelFajita, 
  paparazziPepper, 
  drill
}  

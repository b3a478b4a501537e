using UnityEngine;

/**
*
*      Pick mode of Sub items in Audio Event
*                 
*****************************************************/

public enum AudioPickSubItemMode{
  /// <summary>
  /// How an audio event picks its sub items; Disabled is 0, the default.
  /// </summary>
  Disabled,
  Random,
  RandomNotSameTwice,
  Sequence,
  SequenceWithRandomStart,
  AllSimultaneously,
  TwoSimultaneously,
  StartLoopSequenceWithFirst,
  RandomNotSameTwiceOddsEvens
}

/**
*
*      Type of Sub Items
*                 
*****************************************************/
public enum AudioSubItemType
{
  /// <summary>
  /// Whether a sub item is a clip or another item.
  /// </summary>
  Clip,
  Item
}

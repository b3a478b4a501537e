/*
 * Banner placement, top or bottom, numbered from 1.
 */
using UnityEngine;

public enum IronSourceBannerPosition {
  TOP   = 1,
  BOTTOM = 2 
}

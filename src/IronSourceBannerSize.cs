/*
 * Four banner sizes, explicitly numbered 1 through 4.
 */
using UnityEngine;

public enum IronSourceBannerSize {
  BANNER = 1,
  LARGE_BANNER = 2,
  RECTANGLE_BANNER = 3,
  TABLET_BANNER = 4
}

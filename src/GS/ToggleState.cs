/*
 * Three-state toggle value, with Partial between Unchecked and Checked.
 */
using UnityEngine;

namespace GS {
  public enum ToggleState {
    Unchecked, Partial, Checked
  }
}

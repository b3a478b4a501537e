/*
 * Keeps FacebookEntry.shown in step with the enabled objects linked to that entry, changing it on
 * reassignment, disable and enable.
 */
using UnityEngine;

public class FacebookEntryLink : MonoBehaviour {

    FacebookEntry _entry;
    public FacebookEntry entry {
        get => _entry;
        set {
            if(_entry != null && entry.shown > 0) {
                _entry.shown--;
            }
            _entry = value;
            if(value != null) {
                value.shown++;
            }
        }
    }

    /// <summary>
    /// The disabled flag lets OnEnable restore only counts that OnDisable removed.
    /// </summary>
    void OnDisable() {
        if (entry != null) {
            entry.disabled = true;
            if (entry.shown > 0) {
                entry.shown--;
            }
        }
    }
    void OnEnable() {
        if (entry != null && entry.disabled) {
            entry.disabled = false;
            entry.shown++;
        }
    }
}

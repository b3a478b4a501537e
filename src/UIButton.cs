using UnityEngine;

/// <summary>
/// A button: a touch on an available one sends OnClick to its own object and selects it. Selected,
/// it sends OnSelect and runs the FPI method named by function (its own name when empty) with
/// itself; when FPI has none, the method of that name on its object or a parent (a popup's Yes).
/// </summary>
public class UIButton : UIItem {
    public bool available = true;
    public string function;

    void OnMouseDown() {
        if (!available || !UIControl.canControl)
            return;
        SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Select(false);
    }

    public void Select(bool instant) {
        SendMessage("OnSelect", SendMessageOptions.DontRequireReceiver);
        string method = string.IsNullOrEmpty(function) ? name : function;
        if (UI.FPI != null && UI.FPI.GetType().GetMethod(method) != null)
            UI.FPI.GetType().GetMethod(method).Invoke(UI.FPI, new object[] { this });
        else
            for (Transform t = transform; t != null; t = t.parent)
                t.SendMessage(method, this, SendMessageOptions.DontRequireReceiver);
    }
}

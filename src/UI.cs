using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The interface: its camera, every page and button by name (made from the prefab UI/&lt;name&gt; when
/// asked for and not there yet), and how numbers and times are written.
/// </summary>
public static class UI {
    public static Camera camera;

    static Dictionary<string, UIItem> items = new Dictionary<string, UIItem>();

    public static FPI FPI { get { return global::FPI.inst; } }

    /// <summary>
    /// The interface camera, and the pages the game shows without loading them.
    /// </summary>
    public static void Initialize() {
        GameObject go = new GameObject("uiCamera");
        Object.DontDestroyOnLoad(go);
        camera = go.AddComponent<Camera>();
        PreloadPage("WhiteFlash2");
        PreloadPage("pop_tutoPunchGlove");
    }

    /// <summary>
    /// Of several items on one object, the first keeps the name.
    /// </summary>
    public static void Register(UIItem item) {
        UIItem known;
        if (items.TryGetValue(item.name, out known) && known && known.gameObject == item.gameObject)
            return;
        items[item.name] = item;
    }

    /// <summary>
    /// The item of that name; with load, made hidden from its prefab when there is none yet.
    /// </summary>
    public static T Get<T>(string name, bool load = false) where T : UIItem {
        UIItem item;
        if ((!items.TryGetValue(name, out item) || !item) && load) {
            GameObject go = (GameObject)Object.Instantiate(Resources.Load("UI/" + name));
            go.name = name;
            item = go.GetComponent<UIItem>();
            Register(item);
            go.SetActive(false);
        }
        return item as T;
    }

    public static UIPage GetPage(string name, bool load = false) {
        return Get<UIPage>(name, load);
    }

    public static UIButton GetButton(string name, bool load = false) {
        return Get<UIButton>(name, load);
    }

    public static void PreloadPage(string name) {
        Get<UIPage>(name, true);
    }

    /// <summary>
    /// 1234567 gives "1 234 567".
    /// </summary>
    public static string spacify(int number) {
        string digits = Mathf.Abs(number).ToString();
        string spaced = "";
        for (int i = 0; i < digits.Length; i++) {
            if (i > 0 && (digits.Length - i) % 3 == 0)
                spaced += " ";
            spaced += digits[i];
        }
        return number < 0 ? "-" + spaced : spaced;
    }

    /// <summary>
    /// Seconds as minutes and seconds: 75 gives "1:15".
    /// </summary>
    public static string Timify(int seconds) {
        return seconds / 60 + ":" + (seconds % 60).ToString("00");
    }

    /// <summary>
    /// Tenths of a second as seconds and tenths: 30 gives "3.0".
    /// </summary>
    public static string TimifyTenths(int tenths) {
        return tenths / 10 + "." + tenths % 10;
    }
}

// Stand-in for the Facebook SDK example scene: the menu base whose buttons the host presses, and the log view.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity.Example
{
    public abstract class MenuBase : MonoBehaviour
    {
        // The label of the button the host pressed; taken by the Button that has it in the next GUI
        // pass, and gone after that pass.
        public static string pressed;
        // Text the host typed; taken by the next text field.
        public static string typed;

        public string LastResponse { get; protected set; }

        protected string Status { get; set; }

        protected abstract void GetGui();

        static MenuBase()
        {
            Engine.guiPassEnded += EndPress;
        }

        static void EndPress()
        {
            pressed = null;
        }

        protected void OnGUI()
        {
            GetGui();
        }

        protected bool Button(string label)
        {
            if (pressed != label)
                return false;
            pressed = null;
            return true;
        }

        protected void LabelAndTextField(string label, ref string text)
        {
            if (typed == null)
                return;
            text = typed;
            typed = null;
        }

        protected void HandleResult(IResult result)
        {
            if (!string.IsNullOrEmpty(result.Error))
            {
                Status = "Error";
                LastResponse = "Error Response: " + result.Error;
            }
            else if (result.Cancelled)
            {
                Status = "Cancelled";
                LastResponse = "Cancelled Response: " + result.RawResult;
            }
            else if (!string.IsNullOrEmpty(result.RawResult))
            {
                Status = "Success";
                LastResponse = "Success Response: " + result.RawResult;
            }
            else
            {
                Status = "Empty";
                LastResponse = "Empty Response";
            }
            LogView.AddLog(LastResponse);
        }
    }

    public static class LogView
    {
        public static List<string> lines = new List<string>();

        public static void AddLog(string log)
        {
            lines.Add(log);
        }
    }
}

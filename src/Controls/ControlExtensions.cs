using System;
using System.Windows.Forms;
using CefSharp;

namespace FacebookChatExport.Controls
{
    public static class ControlExtensions
    {
        public static void InvokeOnUiThreadIfRequired(this Control control, Action action)
        {
            //If you call BeginInvoke then it will be run on the UI thread.
            if (control.InvokeRequired)
            {
                control.BeginInvoke(action);
            }
            else
            {
                action();
            }
        }
    }
}

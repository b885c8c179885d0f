// Stand-in for Windows' GetScrollPos (user32.c calls it): the positions of the scroll bars that Mono's
// list view keeps itself, reported as Windows does for a list in Details view: across in pixels, down
// in rows.
using System;
using System.Reflection;
using System.Windows.Forms;

namespace Branevik.Stubs.User32
{
    public static class ScrollBars
    {
        public static int GetPosition(IntPtr window, int bar)
        {
            ListView list = Control.FromHandle(window) as ListView;
            if (list == null)
                return 0;
            FieldInfo field = typeof(ListView).GetField(bar == 0 ? "h_scroll" : "v_scroll", BindingFlags.NonPublic | BindingFlags.Instance);
            int position = ((ScrollBar)field.GetValue(list)).Value;
            return bar == 0 || list.Items.Count == 0 ? position : position / list.Items[0].Bounds.Height;
        }
    }
}

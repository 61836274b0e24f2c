// Stand-in for Windows 10's virtual-desktop manager, which these machines lack: the virtual
// desktops are those of the X display, read from the EWMH root-window properties
// _NET_NUMBER_OF_DESKTOPS and _NET_CURRENT_DESKTOP (set by the window manager) through libX11.
using System;
using System.Runtime.InteropServices;

namespace MultiVirtualDesktop
{
    public class Desktop
    {
        static IntPtr _display;
        readonly int _index;

        Desktop(int index)
        {
            _index = index;
        }

        public static int Count
        {
            get { return ReadRootCardinal("_NET_NUMBER_OF_DESKTOPS"); }
        }

        public static Desktop Current
        {
            get { return new Desktop(ReadRootCardinal("_NET_CURRENT_DESKTOP")); }
        }

        public static Desktop FromIndex(int index)
        {
            return new Desktop(index);
        }

        public override bool Equals(object obj)
        {
            return obj is Desktop && ((Desktop)obj)._index == _index;
        }

        public override int GetHashCode()
        {
            return _index;
        }

        // Throws where there is no display, or the display has no such property (no virtual desktops)
        static int ReadRootCardinal(string name)
        {
            if (_display == IntPtr.Zero)
                _display = XOpenDisplay(null);
            if (_display == IntPtr.Zero)
                throw new InvalidOperationException("Cannot open the X display");
            IntPtr type, items, after, data;
            int format;
            XGetWindowProperty(_display, XDefaultRootWindow(_display), XInternAtom(_display, name, false),
                IntPtr.Zero, (IntPtr)1, false, (IntPtr)XA_CARDINAL, out type, out format, out items, out after, out data);
            try
            {
                if (data == IntPtr.Zero || items == IntPtr.Zero)
                    throw new InvalidOperationException("The X display has no " + name);
                return Marshal.ReadInt32(data);
            }
            finally
            {
                if (data != IntPtr.Zero)
                    XFree(data);
            }
        }

        const int XA_CARDINAL = 6;

        [DllImport("libX11")]
        static extern IntPtr XOpenDisplay(string name);

        [DllImport("libX11")]
        static extern IntPtr XDefaultRootWindow(IntPtr display);

        [DllImport("libX11")]
        static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);

        [DllImport("libX11")]
        static extern int XGetWindowProperty(IntPtr display, IntPtr window, IntPtr property, IntPtr offset, IntPtr length,
            bool delete, IntPtr reqType, out IntPtr actualType, out int actualFormat, out IntPtr items, out IntPtr bytesAfter, out IntPtr data);

        [DllImport("libX11")]
        static extern int XFree(IntPtr data);
    }
}

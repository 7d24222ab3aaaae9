/*
 * Loads cursor files once and caches the Cursor objects by file name in a static dictionary, so
 * the same path always returns the same instance; entries are never removed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MelleLin.Misc
{
    public static class CursorLoader
    {
        /// <summary>
        /// 加载游标
        /// </summary>
        public static Cursor LoadCursor(string fileName)
        {
            if (_loadedCursors.ContainsKey(fileName))
                return _loadedCursors[fileName];
            else
            {
                if (Cursor.Current == null) return null;
                // Starts from a Cursor built on the current cursor's handle, then uses reflection
                // to overwrite its non-public handle field with the handle loaded from the file.
                Cursor cursor = new Cursor(Cursor.Current.Handle);
                IntPtr hCursor = Win32APIs.LoadCursorFromFile(fileName);
                cursor.GetType().InvokeMember(
                   "handle",
                   System.Reflection.BindingFlags.SetField | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance,
                   null,
                   cursor,
                   new object[] { hCursor });
                _loadedCursors[fileName] = cursor;
                return cursor;
            }
        }
        private static Dictionary<string, Cursor> _loadedCursors = new Dictionary<string, Cursor>();
    }
}

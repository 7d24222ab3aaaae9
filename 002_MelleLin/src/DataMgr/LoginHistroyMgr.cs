/*
 * Keeps the accounts that logged in successfully, most recent first. The list is loaded from an
 * encrypted file in the startup folder by the static constructor and written back by Save.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using MelleLin.Data;
using MelleLin.Misc;

namespace MelleLin.DataMgr
{
    public static class LoginHistroyMgr
    {
        private static readonly string _filePath;

        private static List<string> _loginSuccessAccountHistroy;
        /// <summary>
        /// Returns an array copy of the list.
        /// </summary>
        public static string[] LoginSuccessAccountHistroy { get { return _loginSuccessAccountHistroy.ToArray(); } }

        public static void Add(string account)
        {
            // Removing first keeps each account once and moves it to the front. For example, [b,
            // a] after Add("a") becomes [a, b].
            Remove(account);
            _loginSuccessAccountHistroy.Insert(0, account);
        }

        public static void Remove(string account)
        {
            // List.Remove drops only the first match, so it loops until none remain.
            while (_loginSuccessAccountHistroy.Contains(account))
                _loginSuccessAccountHistroy.Remove(account);
        }

        public static void Clear()
        {
            _loginSuccessAccountHistroy.Clear();
        }

        static LoginHistroyMgr()
        {
            _filePath = Application.StartupPath + "\\LoginHistroy";
            _loginSuccessAccountHistroy = new List<string>();

            // With no file, the history starts empty.
            if (!File.Exists(_filePath))
            {
                _loginSuccessAccountHistroy = new List<string>();
                return;
            }

            try
            {
                NetworkPackage package = new NetworkPackage(File.ReadAllBytes(_filePath));
                package.Decrypt();
                package.Read(out _loginSuccessAccountHistroy);
            }
            catch (Exception e)
            {
                Logger.Write(e);
            }
        }

        public static void Save()
        {
            try
            {
                NetworkPackage package = new NetworkPackage();
                package.Write(_loginSuccessAccountHistroy);
                package.Encrypt();
                File.WriteAllBytes(_filePath, package.Data);
            }
            catch (Exception e)
            {
                Logger.Write(e);
            }
        }
    }
}

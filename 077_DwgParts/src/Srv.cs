/*
 * Host services subclass that turns the library's password callback into a .NET event and reports
 * its product name as DwgParts.
 */
using System;

using Teigha.TD;

namespace DwgParts
{
    class Srv : ExHostAppServices
    {
        public class PasswordRequestArgs : EventArgs
        {
            public string DwgName { get; set; }
            public bool IsXRef { get; set; }
            public string Password { get; set; }

            public bool Handled { get; set; }
        }
        public delegate void PasswordRequestHandler(Srv m, PasswordRequestArgs e);
        public event PasswordRequestHandler PasswordRequest;

        public override bool getPassword(string dwgName, bool isXref, ref string password)
        {
            // With no subscriber, the password is left unchanged and false is returned.
            if (PasswordRequest == null) return false;
            PasswordRequestArgs e = new PasswordRequestArgs() { DwgName = dwgName, IsXRef = isXref, Password = password };
            PasswordRequest(this, e);
            // A handler must set Handled; otherwise any password it wrote is ignored and false is
            // returned.
            if (!e.Handled) return false;

            password = e.Password;
            return true;
        }

        public override string product()
        {
            return string.Format("DwgParts");
        }
    }
}

using System;
using System.Security;
using System.Web;

namespace CatChecker.Library
{
    public class Identity
    {
        /// <summary>
        /// When false, loginUser accepts any non-empty user and password without asking Windows.
        /// </summary>
        public Boolean ENABLE_SYS_LOGIN = true;

        private IntPtr logonTokenValue;
        public IntPtr logonToken
        {
            get { return logonTokenValue; }
        }

        private string userValue;
        public string user {
            get { return userValue; }
        }

        private string passwdValue;
        public string password
        {
            get { return passwdValue; }
        }

        private string domainValue;
        private Boolean isLoggedInValue;
        public Boolean isLoggedIn
        {
            get { return isLoggedInValue; }
        }

        public Identity()
        {

        }

        public Identity(string user, string password)
        {
            userValue = user;
            passwdValue = password;
        }

        /// <summary>
        /// Empty arguments keep the values stored earlier, so calling loginUser() after the
        /// two-argument constructor uses the constructor's credentials.
        /// </summary>
        public Boolean loginUser(string user = "", string password = "")
        {
            if (!string.IsNullOrEmpty(user))
            {
                userValue = user;
            }

            if (!string.IsNullOrEmpty(password))
            {
                passwdValue = password;
            }

            #region domainuser erkennen
            if (!string.IsNullOrEmpty(userValue) && userValue.Contains("\\"))
            {
                string[] items = userValue.Split('\\');
                domainValue = items[0];
                userValue = items[1];
            }
            #endregion domainuser erkennen

            // wurden zugangsdaten angegeben?
            if (!string.IsNullOrEmpty(userValue) && !string.IsNullOrEmpty(passwdValue))
            {
                // systemlogin aktiv?
                if (ENABLE_SYS_LOGIN)
                {
                    // versuch, der angabe vertrauen zu schenken, ueber windows-login
                    IntPtr intPtrLogon = new IntPtr();
                    // A nonzero result means Windows accepted the credentials. Only then is the
                    // token stored, so a failed attempt leaves any earlier token in logonToken.
                    int res = Functions.LogonUser(userValue, domainValue, passwdValue, LogonType.LOGON32_LOGON_INTERACTIVE, LogonProvider.LOGON32_PROVIDER_WINNT50, ref intPtrLogon);

                    // wurde anmeldung gefunden?
                    if (res != 0)
                    {
                        // token speichern
                        logonTokenValue = intPtrLogon;

                        // windows-login akzeptiert
                        isLoggedInValue = true;
                    }
                    else
                    {
                        // nicht gefunden
                        isLoggedInValue = false;
                    }
                }
                else
                {
                    // wenn kein systemlogin erlaubt ist, muss angabe angenommen werden
                    isLoggedInValue = true;
                }
            }
            else
            {
                // ohne zugangsdaten keine anmeldung
                isLoggedInValue = false;
            }

            return (isLoggedInValue);
        }

        public LoginItem getLoginItem()
        {
            LoginItem loginObj = new LoginItem();

            // When not logged in, the LoginItem is returned as constructed, without credentials.
            if (isLoggedInValue)
            {
                loginObj.user = userValue;
                loginObj.pass = passwdValue;
                loginObj.domain = domainValue;
            }

            return (loginObj);
        }


    }
}

// Stand-in for Logo Objects (UnityObjects), the Logo ERP's COM library, which can't be had here.
// Login accepts any non-empty user; LoginEx (module licence) always refuses.
using System;

namespace UnityObjects
{
    public class UnityApplication : IUnityApplication
    {
        private int _lastError;
        private string _lastErrorString = "";
        private bool _loggedIn;

        public int CurrentFirm { get; private set; }

        public bool Login(string UserName, string Password, int FirmNr, int PeriodNr = 0)
        {
            _loggedIn = !string.IsNullOrEmpty(UserName);
            SetError(_loggedIn ? 0 : 1, _loggedIn ? "" : "User name is empty");
            if (_loggedIn)
                CurrentFirm = FirmNr;
            return _loggedIn;
        }

        public bool LoginEx(string UserName, string Password, int FirmNr, string key)
        {
            SetError(2, "Licence not found: " + key);
            return false;
        }

        public bool CompanyLogin(int FirmNr, int PeriodNr = 0)
        {
            if (_loggedIn)
                CurrentFirm = FirmNr;
            SetError(_loggedIn ? 0 : 3, _loggedIn ? "" : "Not logged in");
            return _loggedIn;
        }

        public void CompanyLogout() => CurrentFirm = 0;

        public void Disconnect()
        {
            _loggedIn = false;
            CurrentFirm = 0;
        }

        public string Version() => "Logo Objects 26000 stand-in";

        public int GetLastError() => _lastError;

        public string GetLastErrorString() => _lastErrorString;

        public Data NewDataObject(DataObjectType DataObject) => new Data(DataObject);

        public int GetPID() => 0;

        public int GetMemUsageKB() => (int)(GC.GetTotalMemory(false) / 1024);

        private void SetError(int code, string text)
        {
            _lastError = code;
            _lastErrorString = text;
        }
    }
}

/*
 * Keeps one process-wide connection to a UnityObjects UnityApplication and answers lookups against
 * the LG_ tables in the database. Connection settings live in static fields; SetLogoSettings and
 * GetLogoSettings copy them to and from the registry through Helper, so GetLogoSettings must run
 * before Connect. Connect stores the logged-in object in _UnityApp and sets IsConnected.
 * DisConnect and CheckObjectMemorySize then read that shared state. When Connect or DisConnect
 * throws and Helper.LogoPath is set, the program at that path is launched elevated, then
 * VelvaLix.exe is started with a restart argument. The remaining helpers either map display labels
 * to codes or run parameterized single-row queries through DbModel.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using NLog;
using UnityObjects;

namespace AgentLib
{
    public class LogoHelper
    {

        /// <summary>
        /// Connect sets this to false before each attempt and to true only after a successful
        /// login. DisConnect returns at once while it is false.
        /// </summary>
        public static bool IsConnected = false;
        public static string LogoUser = "";
        public static string LogoPass = "";
        /// <summary>
        /// These defaults (firm 17, period 1) hold only until GetLogoSettings overwrites them from
        /// the registry.
        /// </summary>
        public static int FirmNr = 17;
        public static int PeriodNr = 1;
        /// <summary>
        /// Holds the last object that logged in successfully. DisConnect does not set it back to
        /// null, so after a disconnect UnityApp can still point at a closed object.
        /// </summary>
        public static UnityApplication _UnityApp;
        // Lisans Tipi
        public static LisansType LisansType = LisansType.Lobject;

        #region Ayarlar

        /// <summary>
        /// The license type is stored as its integer value, and GetLogoSettings casts it back. The
        /// password goes through Helper.EncryptString here and Helper.DecryptString on reading, so
        /// the two must stay paired.
        /// </summary>
        public static void SetLogoSettings()
        {
            Helper.SaveRegedit("LogoUser", LogoUser);
            Helper.SaveRegedit("LogoPass", Helper.EncryptString(LogoPass));
            Helper.SaveRegedit("FirmNr", FirmNr);
            Helper.SaveRegedit("PeriodNr", PeriodNr);
            Helper.SaveRegedit("Lisans_Type", (int)LisansType);
        }

        public static void GetLogoSettings()
        {
            LogoUser = Helper.ReadRegedit("LogoUser", "").ToString();
            LogoPass = Helper.DecryptString(Helper.ReadRegedit("LogoPass", "").ToString());
            FirmNr = Helper.ObjToInt(Helper.ReadRegedit("FirmNr", "").ToString());
            PeriodNr = Helper.ObjToInt(Helper.ReadRegedit("PeriodNr", "").ToString());
            LisansType = (LisansType)Helper.ObjToInt(Helper.ReadRegedit("Lisans_Type", "Lobject").ToString());
        }

        #endregion

        #region Logo Bağlantısı

        public static UnityApplication UnityApp => _UnityApp;

        /// <summary>
        /// Disconnects when GetMemUsageKB reports more than 180 * 1024 = 184,320 KB. Returns early
        /// while no object was ever connected.
        /// </summary>
        public static void CheckObjectMemorySize()
        {
            if (UnityApp == null)
                return;

            try
            {
                // 180mb sınırı aşılırsa objeyi kapat
                if (UnityApp.GetMemUsageKB() > 180 * 1024)
                {
                    DisConnect();
                }
            }
            catch (Exception ex)
            {
                // A failed memory query is treated like an oversize object: the error is logged
                // and the connection is closed.
                Helper.AddLogger.Debug("CheckObjectMemorySize() - " + ex.Message);
                DisConnect();
            }
        }

        /// <summary>
        /// Creates a new UnityApplication on every call and picks the login call from LisansType.
        /// Returns true only when that login succeeds. Any previously stored object is replaced
        /// without being disconnected here.
        /// </summary>
        public static bool Connect(ref string errorMessage)
        {
            try
            {
                var app = new UnityApplication();

                string file = string.Empty;
                string module = string.Empty;

                IsConnected = false;
                // Logo Plus Lisansları
                switch (LisansType)
                {
                    // Lobject and Database leave file and module empty, so they take the plain
                    // Login path with firm and period.
                    case LisansType.Lobject:
                        {
                            break;
                        }
                    // The module DLL name and the module string are joined for LoginEx, e.g.
                    // "WOMMOBILE.DLL" + ";IMGE1003;WOMMOBILE_MODULE_KEY".
                    case LisansType.WomMobile: // Mobil Satış
                        {
                            file = "WOMMOBILE.DLL";
                            module = ";IMGE1003;WOMMOBILE_MODULE_KEY";
                            break;
                        }
                    case LisansType.SanalMagaza: // Sanal Mağaza
                        {
                            file = "WOMVIRTUAL.DLL";
                            module = ";IMGE1002;WOMVIRTUAL_MODULE_KEY";
                            break;
                        }
                    case LisansType.WomTech: // Teknik Servis Modülü
                        {
                            file = "WOMTECH.DLL";
                            module = ";IMGE1001;WOMTECH_MODULE_KEY";
                            break;
                        }
                    case LisansType.Database:
                        {
                            break;
                        }
                    default:
                        // An unknown license value lands in the catch block below, which returns
                        // false and runs the same restart sequence as any other exception.
                        throw new ArgumentOutOfRangeException();
                }

                if (string.IsNullOrEmpty(file) && string.IsNullOrEmpty(module))
                {
                    if (app.Login(LogoUser, LogoPass, Helper.ObjToInt(FirmNr), Helper.ObjToInt(PeriodNr)))
                    {
                        _UnityApp = app;
                        IsConnected = true;
                    }
                    else
                    {
                        // errorMessage is written only on failure. On success the caller's value
                        // is left as it was.
                        errorMessage = string.Format("Logo baglanti olusturma hatasi. Hata numarasi:{0}, Hata Açıklamasi:{1}", app.GetLastError(), app.GetLastErrorString());
                        IsConnected = false;
                    }
                }
                else
                {
                    // LoginEx is given the firm but no period number, unlike the plain Login path.
                    if (app.LoginEx(LogoUser, LogoPass, Helper.ObjToInt(FirmNr), file + module))
                    {
                        _UnityApp = app;
                        IsConnected = true;
                    }
                    else
                    {
                        errorMessage = string.Format("Logo baglanti olusturma hatasi. Hata numarasi:{0}, Hata Açıklamasi:{1}", app.GetLastError(), app.GetLastErrorString());
                        IsConnected = false;
                    }
                }


                return IsConnected;
            }
            catch (Exception ex)
            {
                // The recovery only runs when Helper.LogoPath is set. Either way the exception
                // message is returned through errorMessage and the result is false.
                if (!string.IsNullOrEmpty(Helper.LogoPath))
                {
                    var p = new Process();
                    // run elevated, the output is not redirected
                    p.StartInfo.FileName = Helper.LogoPath;
                    // The "runas" verb needs UseShellExecute set to true. With shell execution,
                    // output redirection stays off.
                    p.StartInfo.UseShellExecute = true;
                    p.StartInfo.Verb = "runas";
                    p.StartInfo.CreateNoWindow = true;
                    p.StartInfo.RedirectStandardOutput = false;
                    p.StartInfo.RedirectStandardError = false;
                    p.Start();

                    // Blocks the calling thread for 3 seconds before the restart command is
                    // issued. Neither started process is awaited.
                    System.Threading.Thread.Sleep(3000);

                    //Servisi Ayağa Kaldırma
                    var p2 = new Process();
                    // VelvaLix.exe is resolved from the application base directory and given
                    // Helper.VelvaLix followed by " restart".
                    p2.StartInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + "\\VelvaLix.exe";
                    p2.StartInfo.Arguments = Helper.VelvaLix + " restart";
                    p2.StartInfo.CreateNoWindow = true;
                    p2.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    p2.StartInfo.UseShellExecute = true;
                    p2.StartInfo.Verb = "runas";
                    p2.Start();
                }
                errorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Clears IsConnected first, so a repeated call returns early even if the steps after it
        /// throw. The PID is read before Disconnect, and the process is then killed when the PID is
        /// positive.
        /// </summary>
        public static void DisConnect()
        {
            try
            {
                if (!IsConnected)
                    return;

                IsConnected = false;
                var pid = UnityApp.GetPID();
                UnityApp.Disconnect();

                // Process.GetProcessById throws when no process has that ID, for example if it
                // already exited. The catch block below then handles it.
                if (pid > 0)
                    Process.GetProcessById(pid).Kill();
            }
            catch (Exception e)
            {
                // Runs the same elevated launch and restart as Connect's failure path, then logs
                // the exception at Fatal level.
                if (!string.IsNullOrEmpty(Helper.LogoPath))
                {
                    var p = new Process();
                    // run elevated, the output is not redirected
                    p.StartInfo.FileName = Helper.LogoPath;
                    p.StartInfo.UseShellExecute = true;
                    p.StartInfo.Verb = "runas";
                    p.StartInfo.CreateNoWindow = true;
                    p.StartInfo.RedirectStandardOutput = false;
                    p.StartInfo.RedirectStandardError = false;
                    p.Start();

                    System.Threading.Thread.Sleep(3000);

                    //Servisi Ayağa Kaldırma
                    var p2 = new Process();
                    p2.StartInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + "\\VelvaLix.exe";
                    p2.StartInfo.Arguments = Helper.VelvaLix + " restart";
                    p2.StartInfo.CreateNoWindow = true;
                    p2.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    p2.StartInfo.UseShellExecute = true;
                    p2.StartInfo.Verb = "runas";
                    p2.Start();
                }
                Helper.AddLogger.Fatal("DisConnect" + e);
            }
        }

        #endregion

        #region Logo Bağlantı testi için
        /// <summary>
        /// Bu fonksiyon servisi ayağa kaldırma ve bağlantı testi için
        /// </summary>
        public static int GetLobjectVersiyon()
        {
            // Uses a fresh, unconnected object and reads the third space-separated token of
            // Version(). For "A B 12345" the result is 12345.
            var app = new UnityApplication();
            var sVersion = app.Version().Split(' ');
            var iVersion = 22900;
            // TryParse sets iVersion to 0 when parsing fails, so it is reset to 22900. Fewer than
            // three tokens also gives 22900.
            if (sVersion.Length < 3 || !Int32.TryParse(sVersion[2], out iVersion))
                iVersion = 22900;
            return iVersion;
        }

        #endregion

        #region Diğer Alanlar
        /// <summary>
        /// Unlike DisConnect, this neither checks UnityApp for null nor resets IsConnected, nor
        /// kills the process.
        /// </summary>
        public static void Close() => UnityApp.Disconnect();


        /// <summary>
        /// Left-pads to three characters: "7" becomes "007" and "17" becomes "017". Empty input or
        /// input longer than three characters gives "".
        /// </summary>
        public static string FirmNoStr(string companyNr)
        {
            if (companyNr == null)
                throw new ArgumentNullException(nameof(companyNr));

            switch (companyNr.Length)
            {
                case 1:
                    return "00" + companyNr;
                case 2:
                    return "0" + companyNr;
                case 3:
                    return companyNr;
                default:
                    return "";

            }
        }

        /// <summary>
        /// Pads only to two characters: "1" becomes "01", "12" stays as it is, and "" becomes "0".
        /// The argument must not be null.
        /// </summary>
        public static string PeriodStr(string periodNr)
        {
            string sPeriodNr = periodNr;
            if (sPeriodNr.Length < 2)
            {
                sPeriodNr = "0" + sPeriodNr;
            }

            return sPeriodNr;
        }

        /// <summary>
        /// Row shape for GetUnitCode. The property names match the column aliases in its SQL, so
        /// SqlQuery can fill them.
        /// </summary>
        public class LogoProductUnit
        {
            public string PRODUCT_CODE { get; set; }
            public string CODE { get; set; }
            public double CONVFACT1 { get; set; }
            public double CONVFACT2 { get; set; }
        }

        /// <summary>
        /// The header-level mapping has no local-currency case. "Raporlama Dövizi" and any
        /// unrecognised label both map to 1.
        /// </summary>
        public static int GetParaBirimiGenel(string parameter)
        {
            switch (parameter)
            {
                case "Raporlama Dövizi":
                    return 1;
                case "İşlem Dövizi":
                    return 2;
                case "EURO":
                    return 3;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// The line-level mapping adds 0 for local currency and 4 for pricing currency. Unknown
        /// labels still map to 1.
        /// </summary>
        public static int GetParaBirimiSatir(string parameter)
        {
            switch (parameter)
            {
                case "Yerel Para Birimi":
                    return 0;
                case "Raporlama Dövizi":
                    return 1;
                case "İşlem Dövizi":
                    return 2;
                case "EURO":
                    return 3;
                case "Fiyatlandırma Dövizi":
                    return 4;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// The recognised labels map to 1, 2 or 4, and anything else maps to 0.
        /// </summary>
        public static int GetStatus(string onayBilgisi)
        {
            switch (onayBilgisi)
            {
                case "Öneri":
                    return 1;
                case "Sevkedilemez":
                    return 2;
                case "Sevkedilebilir":
                    return 4;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Returns the main unit (MAINUNIT = 1) of an item, or null when no row matches. A
        /// productErp of "0" or empty means a lookup by ITEMS.CODE; any other value means a lookup
        /// by LOGICALREF.
        /// </summary>
        public static LogoProductUnit GetUnitCode(int firmNr, string productCode, int type, string productErp)
        {
            if (productErp == "0")
                productErp = string.Empty;

            var whereParameter = string.IsNullOrEmpty(productErp)
                ? new SqlParameter("@productCode", productCode ?? string.Empty)
                : new SqlParameter("@productErp", productErp);

            // Only the filter value is a SQL parameter. Table names come from the firm number
            // padded to three digits, so 17 gives LG_017_ITEMS.
            var sqlText = @"SELECT TOP 1 ITEMS.CODE as PRODUCT_CODE, UNITSETL.CODE ,ITMUNITA.CONVFACT1,ITMUNITA.CONVFACT2 FROM 
LG_" + firmNr.ToString().PadLeft(3, '0') + @"_ITEMS ITEMS  JOIN 
LG_" + firmNr.ToString().PadLeft(3, '0') + @"_ITMUNITA ITMUNITA ON ITEMS.LOGICALREF = ITMUNITA.ITEMREF JOIN
LG_" + firmNr.ToString().PadLeft(3, '0') + @"_UNITSETL UNITSETL ON  ITMUNITA.UNITLINEREF  = UNITSETL.LOGICALREF AND MAINUNIT = 1  
" + (string.IsNullOrEmpty(productErp) ? @"WHERE ITEMS.CODE = @productCode" : @"WHERE ITEMS.LOGICALREF=@productErp");

            // Type 0 switches to the service-card tables (SRVCARD, SRVUNITA) and takes the
            // conversion factors from UNITSETL instead of ITMUNITA. Every other type uses the item
            // query.
            if (type == 0)
                sqlText = @"SELECT TOP 1 ITEMS.CODE as PRODUCT_CODE, UNITSETL.CODE ,UNITSETL.CONVFACT1,UNITSETL.CONVFACT2 FROM 
LG_" + firmNr.ToString().PadLeft(3, '0') + @"_SRVCARD ITEMS  JOIN 
LG_" + firmNr.ToString().PadLeft(3, '0') + @"_SRVUNITA  ITMUNITA ON ITEMS.LOGICALREF = ITMUNITA.SRVREF JOIN 
LG_" + firmNr.ToString().PadLeft(3, '0') + @"_UNITSETL UNITSETL ON ITMUNITA.UNITLINEREF  = UNITSETL.LOGICALREF AND MAINUNIT = 1 
" + (string.IsNullOrEmpty(productErp) ? @"WHERE ITEMS.CODE = @productCode" : @"WHERE ITEMS.LOGICALREF=@productErp");

            using (var dbModel = new DbModel())
            {
                // ToList runs the query before DbModel is disposed at the end of the using block.
                var productList = dbModel.Database
                    .SqlQuery<LogoProductUnit>(sqlText, whereParameter)
                    .ToList();

                // The loop returns the first row, or falls through when the list is empty.
                foreach (var product in productList)
                {
                    return product;
                }
            }

            return null;

        }

        /// <summary>
        /// Always assigns acceptEInv: the value from the first matching CLCARD row with a true
        /// result, or 0 with false when there is no match.
        /// </summary>
        public static bool CheckCustomer(string customerCode, int firmNr, ref int acceptEInv)
        {
            using (var dbModel = new DbModel())
            {
                var sqlText =
                    "SELECT CODE,ACCEPTEINV FROM LG_" + firmNr.ToString().PadLeft(3, '0') + "_CLCARD C WHERE C.CODE = @customerCode";
                var customerList = dbModel.Database.SqlQuery<CheckCustomerQuery>(sqlText, new SqlParameter("@customerCode", customerCode ?? string.Empty))
                    .ToList();

                foreach (var customer in customerList)
                {
                    acceptEInv = customer.ACCEPTEINV;
                    return true;
                }

                acceptEInv = 0;

                return false;
            }
        }

        /// <summary>
        /// Returns the DEFINITION_ of the first customer with the code, or "" when none matches. A
        /// null code is sent as an empty string.
        /// </summary>
        public static string GetCustomerTitle(string customerCode, int logoCompanyNr)
        {
            using (var dbModel = new DbModel())
            {
                var sqlText = "SELECT DEFINITION_ FROM LG_" + logoCompanyNr.ToString().PadLeft(3, '0') + "_CLCARD WHERE CODE =@customerCode";
                var clCards = dbModel.Database.SqlQuery<string>(sqlText, new SqlParameter("@customerCode", customerCode ?? string.Empty)).ToList();
                foreach (var title in clCards)
                {
                    return title;
                }

                return "";
            }
        }

        /// <summary>
        /// Because the join is inner, a customer whose PAYMENTREF matches no payment plan gives "",
        /// the same result as an unknown customer.
        /// </summary>
        public static string GetCustomerPayPlan(string customerCode, int logoCompanyNr)
        {
            using (var dbModel = new DbModel())
            {
                var sqlText = "SELECT P.CODE FROM LG_" + logoCompanyNr.ToString().PadLeft(3, '0') + "_CLCARD C JOIN LG_" + logoCompanyNr.ToString().PadLeft(3, '0') +
                              "_PAYPLANS P ON C.PAYMENTREF = P.LOGICALREF WHERE C.CODE = @customerCode ";
                var clCards = dbModel.Database.SqlQuery<string>(sqlText, new SqlParameter("@customerCode", customerCode ?? string.Empty)).ToList();
                foreach (var code in clCards)
                {
                    return code;
                }

                return "";
            }
        }

        /// <summary>
        /// The short column is widened to int. A missing customer returns 0, which cannot be told
        /// apart from a stored 0.
        /// </summary>
        public static int GetCustomerEInvoceStatus(string customerCode, int logoCompanyNr)
        {
            using (var dbModel = new DbModel())
            {
                var sqlText = "SELECT ACCEPTEINV FROM LG_" + logoCompanyNr.ToString().PadLeft(3, '0') + "_CLCARD WHERE CODE =@customerCode";
                var clCards = dbModel.Database.SqlQuery<short>(sqlText, new SqlParameter("@customerCode", customerCode ?? string.Empty)).ToList();
                foreach (var acceptEINV in clCards)
                {
                    return acceptEINV;
                }

                return 0;
            }
        }

        /// <summary>
        /// PROFILEID follows the same pattern: the first match, or 0 when none exists.
        /// </summary>
        public static int GetCustomerProfileId(string customerCode, int logoCompanyNr)
        {
            using (var dbModel = new DbModel())
            {
                var sqlText = "SELECT PROFILEID FROM LG_" + logoCompanyNr.ToString().PadLeft(3, '0') + "_CLCARD WHERE CODE =@customerCode";
                var clCards = dbModel.Database.SqlQuery<short>(sqlText, new SqlParameter("@customerCode", customerCode ?? string.Empty)).ToList();
                foreach (var profileId in clCards)
                {
                    return profileId;
                }

                return 0;
            }
        }

        /// <summary>
        /// Reads ACCEPTEDESP with the same first-match-or-0 rule as the e-invoice status.
        /// </summary>
        public static int GetCustomerEDESPATCHStatus(string customerCode, int logoCompanyNr)
        {
            using (var dbModel = new DbModel())
            {
                var sqlText = "SELECT ACCEPTEDESP FROM LG_" + logoCompanyNr.ToString().PadLeft(3, '0') + "_CLCARD WHERE CODE =@customerCode";
                var clCards = dbModel.Database.SqlQuery<short>(sqlText, new SqlParameter("@customerCode", customerCode ?? string.Empty)).ToList();
                foreach (var acceptEINV in clCards)
                {
                    return acceptEINV;
                }

                return 0;
            }
        }

        /// <summary>
        /// Splits on single spaces. Every token except the last goes into val[0] with a trailing
        /// space, and the last goes into val[1]. "Ali Veli Can" gives ["Ali Veli ", "Can"]. A
        /// single word leaves val[0] null, and blank input gives [null, "."].
        /// </summary>
        public static string[] ParsNameAndSurName(string NameSurname)
        {

            var nameSurnameSplite = NameSurname.Trim().Split(' ');
            string[] val = new string[2];

            for (var i = 0; i < nameSurnameSplite.Length; i++)
            {
                if (i != nameSurnameSplite.Length - 1)
                {
                    val[0] += nameSurnameSplite[i] + " ";
                        
                }
                else
                {
                    val[1] += string.IsNullOrEmpty(nameSurnameSplite[i]) ? "." : nameSurnameSplite[i];
                }
            }

            return val;
        }

        /// <summary>
        /// Row shape for CheckCustomer, whose selected column names these properties match.
        /// </summary>
        public class CheckCustomerQuery
        {
            public string CODE { get; set; }
            public short ACCEPTEINV { get; set; }
        }

        public static string GetDescription(string desc, int lineNr)
        {
            int length = desc.Length;
            switch (lineNr)
            {
                case 1:
                    return desc.Substring(0, length > 240 ? 240 : length);
                case 2:
                    return "";
                case 3:
                    return "";
                case 4:
                    return "";


                default:
                    return "";
            }
        }

        #endregion
    }
}

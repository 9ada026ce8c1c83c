/*
 * Static configuration, data-access and conversion helpers for an agent process. Settings are kept
 * in static properties and copied to and from one 64-bit HKLM registry key through SaveRegedit and
 * ReadRegedit; the SQL password alone is stored encrypted with a TripleDES round trip. A
 * Get*Settings call must run before GetConnectionString, since the connection string is built from
 * whatever the static SQL properties hold at that moment. Query helpers open SQL Server
 * connections, turn result rows into lists of column-to-value dictionaries, and either serialize
 * them as JSON or post them page by page. The remaining helpers convert loosely typed values,
 * falling back to defaults when parsing fails.
 */
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Migrations;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace AgentLib
{
    public class Helper
    {
        /// <summary>
        /// Service settings held in memory; GetServiceSettings fills them from the registry and
        /// SetServiceSettings writes them back.
        /// </summary>
        public static string ServicePort { get; set; }
        public static string ServiceSecretKey { get; set; }
        public static string ServiceTimer { get; set; }
        public static string CrmFirmNr { get; set; }
        public static string LogoPath { get; set; }


        /// <summary>
        /// NLog logger named after this class; the helpers log failures through it instead of
        /// rethrowing them.
        /// </summary>
        public static Logger AddLogger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Subkey path under HKEY_LOCAL_MACHINE (64-bit view) that holds every setting read or
        /// written here.
        /// </summary>
        public static string RegPath = @"Software\Microsoft\VelvaLix\";
        /// <summary>
        /// Base task-scheduler name; AddTaskScheduler appends VelvaLix to it to form the registered
        /// task name.
        /// </summary>
        protected static readonly string AppName = "ObdaRen Agent";

        public static void AddTaskScheduler()
        {
            try
            {
                // Görev Zamanlayıcı yalnız Windows'ta var (Mono'da TaskService'in kendisi süreci düşürür)
                if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                    throw new PlatformNotSupportedException("Windows Görev Zamanlayıcı bu sistemde yok.");
                // Create a new task definition and assign properties
                using (TaskService service = new TaskService())
                {
                    //Eski versiyonda bulunan task shcedule kaldırıyoruz (3.3.5.7)
                    if (service.GetTask(AppName) != null)
                        service.RootFolder.DeleteTask(AppName);

                    // With VelvaLix empty the combined name equals AppName, so the earlier delete
                    // has already removed it and this check finds nothing. Deleting both names
                    // first means repeated calls replace the task instead of failing on an
                    // existing one.
                    if (service.GetTask(AppName + VelvaLix) != null)
                        service.RootFolder.DeleteTask(AppName + VelvaLix);

                    // The action runs the update-checker executable in the application base
                    // directory and passes VelvaLix as its argument.
                    TaskDefinition td = service.NewTask();

                    // Create an action that will launch the update checker whenever the trigger fires
                    td.Actions.Add(AppDomain.CurrentDomain.BaseDirectory + @"\FixideskUpdateChecker.exe", VelvaLix, null);

                    // Description
                    td.RegistrationInfo.Description = "ObdaRen Agent Tarafından Otomatik Olarak Oluşturulmuştur.";

                    // Create a daily trigger that repeats the task every minute
                    td.Triggers.Clear();
                    // A repetition with a one-minute interval and a zero duration repeats without
                    // end, so the daily trigger effectively fires every minute, all day.
                    td.Triggers.Add(new DailyTrigger
                    {
                        DaysInterval = 1,
                        Repetition = new RepetitionPattern(TimeSpan.FromMinutes(1), TimeSpan.Zero),

                    });

                    td.Settings.Compatibility = TaskCompatibility.V2;
                    td.Settings.Priority = System.Diagnostics.ProcessPriorityClass.High;

                    // Highest run level runs the checker elevated; registration itself then needs
                    // administrative rights.
                    td.Principal.RunLevel = TaskRunLevel.Highest;


                    // Register the task in the root folder
                    service.RootFolder.RegisterTaskDefinition(AppName + VelvaLix, td);

                }

            }
            catch (Exception ex)
            {
                // Every failure ends here, including the non-Windows case thrown above, so callers
                // never see an exception from this method.
                AddLogger.Fatal($"AddTaskScheduler Error:{ex}");
            }
        }

        public static bool UpdateDb(ref string errorMessage)
        {
            try
            {
                // Applies all pending Entity Framework migrations from the migrations
                // configuration to the target database.
                var migrator = new DbMigrator(new AgentLib.Migrations.Configuration());
                migrator.Update();
                return true;
            }
            catch (Exception ex)
            {
                // On failure the caller gets false, plus a message holding the caption, the
                // exception message and the full inner exception.
                errorMessage = Helper.GetErrorMessage("DBModel Güncelleme Hatası:", ex);
                return false;
            }
        }

        public static void SaveRegedit(string keyname, object value)
        {
            try
            {
                // The 64-bit view is forced so the same key is used whatever the process bitness.
                // The subkey is opened writable or created when missing, so writing needs rights
                // to HKLM.
                using (var localMachineKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                using (var localKeyValue = localMachineKey.OpenSubKey(RegPath, true) ?? localMachineKey.CreateSubKey(RegPath))
                    localKeyValue?.SetValue(keyname, value);
            }
            catch (Exception ex)
            {
                // Write errors are only logged; the in-memory value and the registry can then
                // differ without the caller knowing.
                AddLogger.Fatal(GetErrorMessage("SaveRegedit", ex));
            }
        }


        /// <summary>
        /// Returns defVal when the value is missing or on any error. Like the save path, this opens
        /// the key writable and creates it if absent, so even a read needs write access to HKLM.
        /// </summary>
        public static object ReadRegedit(string keyname, object defVal)
        {
            try
            {
                using (var localMachineKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                using (var localKeyValue = localMachineKey.OpenSubKey(RegPath, true) ?? localMachineKey.CreateSubKey(RegPath))
                    return localKeyValue?.GetValue(keyname, defVal);
            }
            catch (Exception ex)
            {
                AddLogger.Fatal(GetErrorMessage("ReadRegedit", ex));
                return defVal;
            }
        }

        /// <summary>
        /// access some secret string 
        /// </summary>
        public static string EncryptString(string message)
        {
            byte[] results;
            var utf8 = new UTF8Encoding();

            var hashProvider = new MD5CryptoServiceProvider();
            // The 16-byte MD5 digest of a fixed passphrase becomes the TripleDES key, so
            // DecryptString can rebuild the same key without storing it.
            var tdesKey = hashProvider.ComputeHash(utf8.GetBytes("CHANGE_ME_ENCRYPTION_KEY"));

            // ECB mode needs no IV, so the Base64 output alone is enough to decrypt; equal
            // plaintexts always give equal ciphertexts.
            var tdesAlgorithm = new TripleDESCryptoServiceProvider
            {
                Key = tdesKey,
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };

            var data = utf8.GetBytes(message);

            try
            {
                var encryptor = tdesAlgorithm.CreateEncryptor();
                results = encryptor.TransformFinalBlock(data, 0, data.Length);
            }
            finally
            {
                // Clear releases the algorithm and hash objects even if the transform throws; the
                // exception still reaches the caller.
                tdesAlgorithm.Clear();
                hashProvider.Clear();
            }
            return Convert.ToBase64String(results);
        }

        /// <summary>
        /// get back some secret string
        /// </summary>
        public static string DecryptString(string message)
        {
            // An empty or null input returns "" without decryption, so a missing registry value
            // reads back as an empty password.
            if (string.IsNullOrEmpty(message))
            {
                return "";
            }

            byte[] results;
            var utf8 = new UTF8Encoding();

            var hashProvider = new MD5CryptoServiceProvider();
            var tdesKey = hashProvider.ComputeHash(utf8.GetBytes("CHANGE_ME_ENCRYPTION_KEY"));

            var tdesAlgorithm = new TripleDESCryptoServiceProvider
            {
                Key = tdesKey,
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };

            // Input that isn't valid Base64, or that was encrypted under another key, throws here
            // or in TransformFinalBlock; nothing in this method catches it.
            var dataToDecrypt = Convert.FromBase64String(message);
            try
            {
                var decryptor = tdesAlgorithm.CreateDecryptor();
                results = decryptor.TransformFinalBlock(dataToDecrypt, 0, dataToDecrypt.Length);
            }
            finally
            {
                tdesAlgorithm.Clear();
                hashProvider.Clear();
            }
            return utf8.GetString(results);

        }

        /// <summary>
        /// Initial values used only until GetSqlSettings replaces them; that call overwrites all
        /// four, with "" for any missing registry value.
        /// </summary>
        public static string ServerName { get; set; } = "dbserver01";
        public static string UserName { get; set; } = "sa";
        public static string Password { get; set; } = "CHANGE_ME_PASSWORD";
        public static string DbName { get; set; } = "master";

        public static void SetSqlSettings()
        {
            // Only the password is encrypted before storing; GetSqlSettings must decrypt it on the
            // way back.
            SaveRegedit("ServerName", ServerName);
            SaveRegedit("UserName", UserName);
            SaveRegedit("Password", EncryptString(Password));
            SaveRegedit("DBName", DbName);
        }

        public static void GetSqlSettings()
        {
            ServerName = ReadRegedit("ServerName", "").ToString();
            UserName = ReadRegedit("UserName", "").ToString();
            Password = DecryptString(ReadRegedit("Password", "").ToString());
            DbName = ReadRegedit("DBName", "").ToString();
        }


        /// <summary>
        /// ServiceLink keeps this initial value unless the registry holds one, because
        /// GetServiceSettings passes the current value as the default.
        /// </summary>
        public static string ServiceLink { get; set; } = "https://app.obdaren.example";
        public static string VelvaLix { get; set; } = "";

        public static void SetServiceSettings()
        {
            // SetValue on a null string throws inside SaveRegedit and is only logged, so unset
            // properties are silently skipped.
            SaveRegedit("ServicePort", ServicePort);
            SaveRegedit("ServiceSecretKey", ServiceSecretKey);
            SaveRegedit("ServiceTimer", ServiceTimer);
            SaveRegedit("CRMFirmNr", CrmFirmNr);
            SaveRegedit("ServiceLink", ServiceLink);
            SaveRegedit("VelvaLix", VelvaLix);
        }

        public static void GetServiceSettings()
        {
            // Registry defaults when values are absent: port "1995", timer "1", firm number "1",
            // empty secret key and VelvaLix.
            ServicePort = ReadRegedit("ServicePort", "1995").ToString();
            ServiceSecretKey = ReadRegedit("ServiceSecretKey", "").ToString();
            ServiceTimer = ReadRegedit("ServiceTimer", "1").ToString();
            CrmFirmNr = ReadRegedit("CRMFirmNr", "1").ToString();
            ServiceLink = ReadRegedit("ServiceLink", ServiceLink).ToString();
            VelvaLix = ReadRegedit("VelvaLix", "").ToString();
        }


        public static string GetConnectionString(bool isTest = false)
        {
            try
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
                // Empty values are left off the builder, so it keeps its own defaults for those
                // keys instead of storing empty strings.
                if (!string.IsNullOrEmpty(DbName))
                {
                    builder.InitialCatalog = DbName;
                }

                if (!string.IsNullOrEmpty(ServerName))
                {
                    builder.DataSource = ServerName;
                }

                if (!string.IsNullOrEmpty(UserName))
                {
                    builder.UserID = UserName;
                }

                if (!string.IsNullOrEmpty(Password))
                {
                    builder.Password = Password;
                }

                builder.ApplicationName = "VelvaLix";
                // SQL authentication with the stored user and password is always used; Windows
                // authentication is never requested.
                builder.IntegratedSecurity = false;

                if (isTest == true)
                {
                    builder.ConnectTimeout = 30;
                }
                else
                {
                    // A timeout of 0 means the connection attempt waits without a limit; test
                    // connections use 30 seconds so a bad server fails fast.
                    builder.ConnectTimeout = 0; // 0: süre sınırı yok (int.MaxValue Mono'da taşıyor)
                }
                return builder.ConnectionString;
            }
            catch
            {
                // Builder errors such as an invalid value give an empty string, which makes a
                // later SqlConnection fail on Open rather than here.
                return "";
            }
        }

        /// <summary>
        /// Captures the column names once, then reads every row into memory; the result is a fully
        /// built list, not a lazy stream.
        /// </summary>
        public static IEnumerable<Dictionary<string, object>> ReaderToJson(SqlDataReader reader)
        {

            List<Dictionary<string, object>> returnResult = new List<Dictionary<string, object>>();
            List<string> columnNames = new List<string>();
            for (int i = 0; i < reader.FieldCount; i++)
            {
                columnNames.Add(reader.GetName(i));
            }
            while (reader.Read())
            {
                returnResult.Add(SerializeRow(columnNames, reader));
            }
            return returnResult;
        }

        /// <summary>
        /// Decimal and float values become decimals and doubles stay doubles; every other value,
        /// including integers, dates and DBNull, becomes a filtered string.
        /// </summary>
        private static Dictionary<string, object> SerializeRow(IEnumerable<string> cols, SqlDataReader reader)
        {
            var result = new Dictionary<string, object>();
            foreach (string col in cols)
            {
                if (reader[col] is decimal)
                {
                    result.Add(col, ObjToDecimal(reader[col]));
                }
                else if (reader[col] is double)
                {
                    result.Add(col, ObjToDouble(reader[col]));
                }
                else if (reader[col] is float)
                {
                    result.Add(col, ObjToDecimal(reader[col]));
                }
                else
                {
                    // Removes every character outside the allowed set of ASCII letters, digits,
                    // Turkish letters and listed punctuation; for example, "abc#1" becomes "abc1"
                    // and DBNull becomes "".
                    Regex rgx = new Regex("[^a-zA-Z0-9- .,:;&'ŞşÜüĞğÖöİiIıÇç()@/\\e]");
                    string str = rgx.Replace(reader[col].ToString(), "");
                    result.Add(col, str);
                }
            }

            return result;
        }

        private static string ReplaceErrorMessage(string errorMessage)
        {
            // Strips single quotes so the message can be embedded in quoted text, for example
            // "can't" becomes "cant".
            return errorMessage.Replace("'", "");
        }

        public static string GetErrorJson(string errorMessage)
        {
            // Produces an indented JSON object with one ErrorMessage property.
            JObject result = new JObject { { "ErrorMessage", ReplaceErrorMessage(errorMessage) } };

            return result.ToString();
        }

        public static string GetErrorMessage(string caption, Exception ex)
        {
            StringBuilder sb = new StringBuilder();
            // Caption, message and, when present, the full inner exception text (type, message and
            // stack trace) each go on their own line.
            sb.AppendLine(caption);
            sb.AppendLine(ex.Message);
            if (ex.InnerException != null)
            {
                sb.AppendLine(ex.InnerException.ToString());
            }

            return sb.ToString();
        }

        public static string GetJson(string sqlString, ref string errorMessage)
        {

            try
            {

                // Uses the current static SQL settings with the unlimited connect timeout.
                using (SqlConnection cn = new SqlConnection(Helper.GetConnectionString()))
                {
                    cn.Open();
                    using (SqlCommand cm = new SqlCommand())
                    {
                        cm.Connection = cn;
                        cm.CommandText = sqlString;
                        AddLogger.Debug("Sorgu:" + sqlString);
                        // All rows are read into memory by ReaderToJson before serialization; the
                        // reader closes when the connection is disposed.
                        SqlDataReader reader = cm.ExecuteReader();
                        return JsonConvert.SerializeObject(Helper.ReaderToJson(reader), Formatting.Indented);
                    }



                }
            }
            catch (Exception ex)
            {
                // On failure the result is "" and errorMessage holds the message, then "---", then
                // the inner exception text if there is one.
                errorMessage = ex.Message + "---" + ex.InnerException?.ToString();
                return "";
            }
        }

        public static string GetAndPostQuery(string sqlString, string type, string endpoint, string limit, string timeLimit, string app, ref string errorMessage)
        {

            try
            {

                AddLogger.Info("Request => type:" + type + " / endpoint:" + endpoint + " / limit:" + limit + " / interval:" + timeLimit);
                using (SqlConnection cn = new SqlConnection(Helper.GetConnectionString()))
                {
                    int rowCount = 0;
                    cn.Open();
                    using (SqlCommand cm = new SqlCommand())
                    {
                        // Finds the first "from" that is not inside an open parenthesis, so a
                        // subquery's FROM is skipped. In "SELECT a,(SELECT x FROM t2) FROM t1",
                        // the first FROM is followed by "t2)" and rejected, so the count query
                        // becomes "SELECT count(*) FROM t1".
                        int index = Regex.Match(sqlString, @"\bfrom\b(?![^(]*\))", RegexOptions.IgnoreCase).Index;
                        cm.Connection = cn;
                        cm.CommandText = "SELECT count(*) " + sqlString.Substring(index, sqlString.Length - index);
                        SqlDataReader reader = cm.ExecuteReader();
                        reader.Read();
                        rowCount = reader.GetInt32(0);
                    }
                    // Closing the connection also ends the unread count reader, so the next Open
                    // starts with no active reader.
                    cn.Close();

                    int limitInt = Convert.ToInt32(limit);
                    // Page count is (rowCount-1)/limit+1 with integer division. For 250 rows and a
                    // limit of 100 that is 249/100=2, giving pages 0,1,2. Zero rows gives
                    // -1/100=0, so one empty page is still fetched and posted. A limit of 0 throws
                    // a divide-by-zero error, which is caught below.
                    for (int page = 0; page <= (rowCount - 1) / limitInt; page++)
                    {
                        cn.Open();
                        IEnumerable<Dictionary<string, object>> jsonObject = null;
                        using (SqlCommand cm = new SqlCommand())
                        {
                            cm.Connection = cn;
                            // OFFSET/FETCH requires an ORDER BY, so the first column is used to
                            // give pages a stable order. The incoming query must therefore not end
                            // with its own ORDER BY.
                            cm.CommandText = sqlString + " ORDER BY 1 ASC OFFSET (" + page + "*" + limitInt + ") ROWS FETCH NEXT " + limitInt + " ROWS ONLY";
                            SqlDataReader reader = cm.ExecuteReader();
                            jsonObject = Helper.ReaderToJson(reader);

                            // Each page is posted with its zero-based page number as a string
                            // before the next page is read.
                            ObdarenApi.PostRawDataToEndpoint(jsonObject, type, page.ToString(), endpoint, app);

                            timeLimit = String.IsNullOrEmpty(timeLimit) ? "60000" : timeLimit;
                            // The wait, in milliseconds and 60000 when timeLimit is empty, also
                            // runs after the last page, so the call blocks that long before
                            // returning.
                            Thread.Sleep(Convert.ToInt32(timeLimit));
                        }
                        cn.Close();

                    }
                }
                // Failure also returns a non-empty string (the message itself), so callers must
                // check errorMessage rather than the return value.
                return "Başarılı!";
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return errorMessage;
            }
        }


        /// <summary>
        /// Parameters persisted through SetParameters and GetParameters; HurdaGirisFisi is kept as
        /// a string with a default of "15".
        /// </summary>
        public static string HurdaGirisFisi { get; set; } = "15";
        public static bool XmlLoglari { get; set; } = false;
        public static bool TasiyiciKodu { get; set; } = false;



        public static void SetParameters()
        {

            SaveRegedit("HurdaGirisFisi", HurdaGirisFisi);
            // SetValue stores a bool as its string form, "True" or "False", which
            // Convert.ToBoolean reads back in GetParameters.
            SaveRegedit("XmlLoglari", XmlLoglari);
            SaveRegedit("TasiyiciKodu", TasiyiciKodu);
            SaveRegedit("LogoPath", LogoPath);

        }
        public static void GetParameters()
        {
            HurdaGirisFisi = ReadRegedit("HurdaGirisFisi", "15").ToString();
            XmlLoglari = Convert.ToBoolean(ReadRegedit("XmlLoglari", false));
            TasiyiciKodu = Convert.ToBoolean(ReadRegedit("TasiyiciKodu", false));
            LogoPath = ReadRegedit("LogoPath", "").ToString();
        }

        public static void JsonSave(string FileName, string jsonText)
        {
            try
            {
                // Writing is opt-in: when no json folder exists under the base directory the
                // method does nothing.
                String segmentJsonPath = AppDomain.CurrentDomain.BaseDirectory + "\\json";
                if (!Directory.Exists(segmentJsonPath))
                    return;

                String fullJsonPath = AppDomain.CurrentDomain.BaseDirectory + "\\json\\" + FileName + ".txt";

                // Deleting first makes the Append mode below create a new file, so each call
                // leaves only the latest text plus a newline.
                if (File.Exists(fullJsonPath))
                    File.Delete(fullJsonPath);

                FileStream jsonFile = new FileStream(fullJsonPath, FileMode.Append, FileAccess.Write);
                StreamWriter writerJson = new StreamWriter(jsonFile);
                writerJson.WriteLine(jsonText);
                writerJson.Close();
                jsonFile.Close();
            }
            catch
            {
            }
        }


        /// <summary>
        /// Maps null or empty to "." and returns any other value unchanged.
        /// </summary>
        public static string BosveNullIseNoktaYaz(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return ".";
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// Parses with the current culture; any failure, including null or overflow, gives 0.
        /// </summary>
        public static int StrToInt(string value)
        {
            int rtn;
            if (!int.TryParse(value, out rtn))
            {
                rtn = 0;
            }
            return rtn;
        }

        public static DateTime StrToDateTime(string value)
        {
            DateTime rtn;
            // Accepts only a one- or two-digit day, a two-digit month, a four-digit year and a
            // 24-hour time with seconds, dot-separated; any other input gives DateTime.MinValue.
            if (!DateTime.TryParseExact(value, "d.MM.yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out rtn))
            {
                rtn = DateTime.MinValue;
            }
            return rtn;
        }

        public static double StrToDouble(string value)
        {
            // Uses the current culture, unlike ObjToDouble, so the same text can parse differently
            // in the two methods.
            double rtn;
            if (!double.TryParse(value, out rtn))
            {
                rtn = 0f;
            }
            return rtn;
        }

        public static double ObjToDouble(object value)
        {
            double rtn;

            if (value != null)
            {
                // Commas become dots before an invariant parse, so "3,5" gives 3.5, but "1,234.5"
                // becomes "1.234.5", fails and gives 0.
                if (!double.TryParse(value.ToString().Replace(",", "."), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out rtn))
                    rtn = 0f;
            }
            else
            {
                rtn = 0f;
            }

            return rtn;
        }

        public static decimal ObjToDecimal(object value)
        {
            decimal rtn;

            if (value != null)
            {
                // Same comma handling as ObjToDouble: "12,75" gives 12.75 and text that doesn't
                // parse gives 0.
                if (!decimal.TryParse(value.ToString().Replace(",", "."), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out rtn))
                    rtn = 0m;
            }
            else
            {
                rtn = 0m;
            }
            return rtn;
        }

        public static int ObjToInt(object value)
        {
            int rtn;
            if (value != null)
            {
                // Culture-dependent integer parse; text with a fraction, such as "3.0", fails and
                // gives 0.
                if (!int.TryParse(value.ToString(), out rtn))
                {
                    rtn = 0;
                }
            }
            else
            {
                rtn = 0;
            }
            return rtn;
        }

        public static DateTime ObjToDateTime(object value)
        {
            // DateTime.Now survives only when value is null: ToString throws before parsing and
            // the catch returns it. A failed TryParseExact sets rtn to DateTime.MinValue, so an
            // unmatched string returns MinValue.
            var rtn = DateTime.Now;
            string[] dateFormats = { "yyyy-MM-dd HH:mm:ss", "dd-MM-yyyy HH:mm:ss", "dd.MM.yyyy HH:mm:ss", "yyyy.MM.dd HH:mm:ss" };
            try
            {
                // The string must match one of the four patterns exactly, for example a year-first
                // pattern with dashes or a day-first pattern with dots, each with a 24-hour time
                // and seconds.
                DateTime.TryParseExact(value.ToString(), dateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out rtn);
                return rtn;
            }
            catch (Exception)
            {
                return rtn;
            }
        }

        public static bool ObjToBoolean(object value)
        {
            bool rtn;
            if (value != null)
            {
                // Only "true" or "false" in any case, with optional surrounding spaces, parse; "1"
                // or "yes" give false.
                if (!bool.TryParse(value.ToString(), out rtn))
                {
                    rtn = false;
                }
            }
            else
            {
                rtn = false;
            }
            return rtn;
        }

        public static string ObjToStr(object value)
        {
            if (value != null)
            {
                // DBNull also yields an empty string here, because its ToString returns "".
                return value.ToString();
            }
            else
            {
                return string.Empty;
            }
        }


    }
}

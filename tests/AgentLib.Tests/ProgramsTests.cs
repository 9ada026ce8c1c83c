/*
 * Drives the two programs around AgentLib, the settings form VelvaLix.FMainForm and the Windows
 * service VelvaLixService, each pointed at its own registry path. The form test writes values with
 * the Set* methods of Helper and LogoHelper, checks the form shows them, edits and saves, then
 * reads them back with the Get* methods. The service test calls the protected OnStart and OnStop
 * by reflection and talks to its HTTP port in between. StandIns.RestoreSettings runs in each
 * finally.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AgentLib.Tests
{
    [Collection("StandIns")]
    public class ProgramsTests
    {
        /// <summary>
        /// Find searches nested containers too, and Single demands exactly one control with the
        /// name.
        /// </summary>
        private static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        [Fact]
        public void MainFormShowsTheInstanceSettingsAndSaveWritesTheEditedOnesBack()
        {
            try
            {
                Helper.RegPath = @"Software\Microsoft\VelvaLixFormTest\";
                Helper.ServerName = "sql01,1433";
                Helper.Password = "Eski.Sifre";
                Helper.SetSqlSettings();
                LogoHelper.FirmNr = 17;
                LogoHelper.LisansType = LisansType.WomTech;
                LogoHelper.SetLogoSettings();
                Helper.ServicePort = "2001";
                Helper.SetServiceSettings();
                Helper.HurdaGirisFisi = "50";
                Helper.SetParameters();

                using (var form = new VelvaLix.FMainForm())
                {
                    // Show makes the form load before its fields are read.
                    form.Show();
                    Assert.Equal("sql01,1433", Find<TextBox>(form, "txtServerName").Text);
                    Assert.Equal("Eski.Sifre", Find<TextBox>(form, "txtPassword").Text);
                    Assert.Equal("17", Find<TextBox>(form, "txtFirmNr").Text);
                    Assert.Equal("WomTech", Find<ComboBox>(form, "cmbLisansType").SelectedItem);
                    Assert.Equal("2001", Find<TextBox>(form, "txtServicePort").Text);
                    Assert.Equal("50", Find<TextBox>(form, "txtHurdaGirisFisi").Text);

                    Find<TextBox>(form, "txtServerName").Text = "sql02,1533";
                    Find<TextBox>(form, "txtPassword").Text = "Yeni.Sifre";
                    Find<TextBox>(form, "txtPeriodNr").Text = "3";
                    Find<TextBox>(form, "txtServiceLink").Text = "http://obdaren.local";
                    Find<CheckBox>(form, "chkXmlLoglari").Checked = true;
                    // PerformClick runs the same handler as a user's click on Save, over both the
                    // edited and the untouched fields.
                    Find<Button>(form, "btnSave").PerformClick();
                }

                // The static fields are blanked first so the values asserted next can only come
                // from what Save wrote to the registry.
                Helper.ServerName = Helper.Password = Helper.ServiceLink = "";
                LogoHelper.PeriodNr = 0;
                Helper.XmlLoglari = false;
                Helper.GetSqlSettings();
                LogoHelper.GetLogoSettings();
                Helper.GetServiceSettings();
                Helper.GetParameters();
                Assert.Equal(("sql02,1533", "Yeni.Sifre", 3, "http://obdaren.local", true),
                    (Helper.ServerName, Helper.Password, LogoHelper.PeriodNr, Helper.ServiceLink, Helper.XmlLoglari));
                // The licence type was not edited, so it must come through the save unchanged.
                Assert.Equal(LisansType.WomTech, LogoHelper.LisansType);
            }
            finally
            {
                StandIns.RestoreSettings();
            }
        }

        [Fact]
        public void ServiceStartedWithInstanceTwoAnswersOnItsPortUntilStopped()
        {
            var port = StandIns.FreePort();
            var service = new VelvaLixService.VelvaLixService();
            try
            {
                // SQL and service settings, including the free port, are written under the second
                // instance's key; RegPath is then set back to the default so that only OnStart can
                // move it.
                Helper.RegPath = @"Software\Microsoft\VelvaLix2\";
                Helper.ServicePort = port.ToString();
                Helper.SetSqlSettings();
                Helper.SetServiceSettings();
                Helper.RegPath = @"Software\Microsoft\VelvaLix\";

                // The "/2" argument makes OnStart switch RegPath to the VelvaLix2 key, as the next
                // assert checks, and so serve on the port stored there.
                typeof(VelvaLixService.VelvaLixService).GetMethod("OnStart", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(service, new object[] { new[] { "/2" } });
                Assert.Equal(@"Software\Microsoft\VelvaLix2\", Helper.RegPath);

                using (var client = new WebClient())
                {
                    client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                    // A form post with query and api runs the query and answers with the rows as a
                    // JSON array, here the two payment plan codes.
                    var rows = JArray.Parse(client.UploadString($"http://127.0.0.1:{port}/", "query=SELECT CODE FROM LG_017_PAYPLANS&api=1"));
                    Assert.Equal(new[] { "30GUN", "PESIN" }, rows.Select(r => (string)r["CODE"]));
                }

                typeof(VelvaLixService.VelvaLixService).GetMethod("OnStop", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(service, null);
                // After OnStop nothing listens on the port, so opening a TCP connection throws.
                Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", port));
            }
            finally
            {
                StandIns.RestoreSettings();
            }
        }
    }
}

/*
 * Settings window for one agent instance. It builds a two-column form in code, fills it from the
 * stored settings on Load, and copies the edited values into the static Helper and LogoHelper
 * settings before each action. Save persists them and registers a scheduled task; the test buttons
 * try SQL and Logo connections. Start and Stop drive the agent and refresh a status line, and
 * every result message is both shown and logged.
 */
using AgentLib;
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace VelvaLix
{
    public class FMainForm : Form
    {
        /// <summary>
        /// Captions go in the first column and editors in the second; AddRow relies on this to pair
        /// them, while titles, buttons and the status and result labels span both columns.
        /// </summary>
        private readonly TableLayoutPanel _panel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
        /// <summary>
        /// Width is capped at 560 so long error text wraps instead of widening the form; a height
        /// of 0 leaves it unbounded.
        /// </summary>
        private readonly Label _lblResult = new Label { Name = "lblResult", AutoSize = true, MaximumSize = new Size(560, 0) };
        private readonly Label _lblStatus = new Label { Name = "lblStatus", AutoSize = true };

        private TextBox txtServerName, txtUserName, txtPassword, txtDbName;
        private TextBox txtLogoUser, txtLogoPass, txtFirmNr, txtPeriodNr;
        private ComboBox cmbLisansType;
        private TextBox txtServicePort, txtServiceSecretKey, txtServiceTimer, txtCrmFirmNr, txtServiceLink;
        private TextBox txtHurdaGirisFisi, txtLogoPath;
        private CheckBox chkXmlLoglari, chkTasiyiciKodu;

        public FMainForm()
        {
            Text = "ObdaRen Agent " + Helper.VelvaLix;
            ClientSize = new Size(600, 720);
            StartPosition = FormStartPosition.CenterScreen;

            AddTitle("SQL Ayarları");
            txtServerName = AddText("txtServerName", "Sunucu");
            txtUserName = AddText("txtUserName", "Kullanıcı");
            txtPassword = AddText("txtPassword", "Şifre", true);
            txtDbName = AddText("txtDbName", "Veritabanı");

            AddTitle("Logo Ayarları");
            txtLogoUser = AddText("txtLogoUser", "Logo Kullanıcı");
            txtLogoPass = AddText("txtLogoPass", "Logo Şifre", true);
            txtFirmNr = AddText("txtFirmNr", "Firma No");
            txtPeriodNr = AddText("txtPeriodNr", "Dönem No");
            // The items are the enum member names, so the selected item parses straight back in
            // ApplySettings.
            cmbLisansType = new ComboBox { Name = "cmbLisansType", DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
            cmbLisansType.Items.AddRange(Enum.GetNames(typeof(LisansType)));
            AddRow("Lisans Tipi", cmbLisansType);

            AddTitle("Servis Ayarları");
            txtServicePort = AddText("txtServicePort", "Servis Portu");
            txtServiceSecretKey = AddText("txtServiceSecretKey", "Gizli Anahtar");
            txtServiceTimer = AddText("txtServiceTimer", "Zamanlayıcı (sn)");
            txtCrmFirmNr = AddText("txtCrmFirmNr", "CRM Firma No");
            txtServiceLink = AddText("txtServiceLink", "Servis Linki");

            AddTitle("Parametreler");
            txtHurdaGirisFisi = AddText("txtHurdaGirisFisi", "Hurda Giriş Fişi");
            chkXmlLoglari = new CheckBox { Name = "chkXmlLoglari", Text = "XML Logları", AutoSize = true };
            // An empty caption keeps the checkbox in the second column, beside a blank label.
            AddRow("", chkXmlLoglari);
            chkTasiyiciKodu = new CheckBox { Name = "chkTasiyiciKodu", Text = "Taşıyıcı Kodu", AutoSize = true };
            AddRow("", chkTasiyiciKodu);
            txtLogoPath = AddText("txtLogoPath", "Logo Yolu");

            var buttons = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill };
            buttons.Controls.Add(AddButton("btnSave", "Kaydet", Save));
            buttons.Controls.Add(AddButton("btnTestSql", "SQL Test", TestSql));
            buttons.Controls.Add(AddButton("btnUpdateDb", "DB Güncelle", UpdateDb));
            buttons.Controls.Add(AddButton("btnTestLogo", "Logo Test", TestLogo));
            buttons.Controls.Add(AddButton("btnStart", "Başlat", StartAgent));
            buttons.Controls.Add(AddButton("btnStop", "Durdur", StopAgent));
            // Added after all input rows so it lands below them; spanning both columns keeps the
            // caption/editor pairing aligned.
            _panel.Controls.Add(buttons);
            _panel.SetColumnSpan(buttons, 2);
            _panel.Controls.Add(_lblStatus);
            _panel.SetColumnSpan(_lblStatus, 2);
            _panel.Controls.Add(_lblResult);
            _panel.SetColumnSpan(_lblResult, 2);
            Controls.Add(_panel);

            // Values are filled in on Load; the constructor only builds the layout.
            Load += FMainForm_Load;
        }

        private void AddTitle(string text)
        {
            // The larger top margin separates each section from the one above.
            var title = new Label { Text = text, AutoSize = true, Font = new Font(Font, FontStyle.Bold), Margin = new Padding(3, 10, 3, 3) };
            _panel.Controls.Add(title);
            _panel.SetColumnSpan(title, 2);
        }

        /// <summary>
        /// The caption is added first, then the control, because the panel places each into the
        /// next free cell, left and then right.
        /// </summary>
        private void AddRow(string caption, Control control)
        {
            _panel.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            _panel.Controls.Add(control);
        }

        private TextBox AddText(string name, string caption, bool password = false)
        {
            // When password is true, input is masked with the system password character; the box
            // is returned so the caller keeps a typed reference.
            var textBox = new TextBox { Name = name, Width = 300, UseSystemPasswordChar = password };
            AddRow(caption, textBox);
            return textBox;
        }

        private Button AddButton(string name, string text, Action action)
        {
            var button = new Button { Name = name, Text = text, AutoSize = true };
            // Wraps the Action so handlers need no sender or event arguments.
            button.Click += (s, e) => action();
            return button;
        }

        private void FMainForm_Load(object sender, EventArgs e)
        {
            // All four setting groups are loaded before any property is read, because the boxes
            // below are filled from what these calls populate.
            Helper.GetSqlSettings();
            LogoHelper.GetLogoSettings();
            Helper.GetServiceSettings();
            Helper.GetParameters();

            txtServerName.Text = Helper.ServerName;
            txtUserName.Text = Helper.UserName;
            txtPassword.Text = Helper.Password;
            txtDbName.Text = Helper.DbName;
            txtLogoUser.Text = LogoHelper.LogoUser;
            txtLogoPass.Text = LogoHelper.LogoPass;
            txtFirmNr.Text = LogoHelper.FirmNr.ToString();
            txtPeriodNr.Text = LogoHelper.PeriodNr.ToString();
            // If the stored name is not in the list, the selection stays empty and ApplySettings
            // later falls back to Lobject.
            cmbLisansType.SelectedItem = LogoHelper.LisansType.ToString();
            txtServicePort.Text = Helper.ServicePort;
            txtServiceSecretKey.Text = Helper.ServiceSecretKey;
            txtServiceTimer.Text = Helper.ServiceTimer;
            txtCrmFirmNr.Text = Helper.CrmFirmNr;
            txtServiceLink.Text = Helper.ServiceLink;
            txtHurdaGirisFisi.Text = Helper.HurdaGirisFisi;
            chkXmlLoglari.Checked = Helper.XmlLoglari;
            chkTasiyiciKodu.Checked = Helper.TasiyiciKodu;
            txtLogoPath.Text = Helper.LogoPath;
            // The status is shown once here; after that only Start and Stop refresh it.
            ShowStatus();
        }

        /// <summary>Ekrandaki değerleri ayarlara aktarır</summary>
        private void ApplySettings()
        {
            // Every action except Stop calls this first, so tests and starts use what is on
            // screen, not what was last saved.
            Helper.ServerName = txtServerName.Text;
            Helper.UserName = txtUserName.Text;
            Helper.Password = txtPassword.Text;
            Helper.DbName = txtDbName.Text;
            LogoHelper.LogoUser = txtLogoUser.Text;
            LogoHelper.LogoPass = txtLogoPass.Text;
            LogoHelper.FirmNr = Helper.StrToInt(txtFirmNr.Text);
            LogoHelper.PeriodNr = Helper.StrToInt(txtPeriodNr.Text);
            // With no selection this falls back to Lobject; otherwise the item is one of the enum
            // names, so Enum.Parse succeeds.
            LogoHelper.LisansType = (LisansType)Enum.Parse(typeof(LisansType), Helper.ObjToStr(cmbLisansType.SelectedItem ?? nameof(LisansType.Lobject)));
            Helper.ServicePort = txtServicePort.Text;
            Helper.ServiceSecretKey = txtServiceSecretKey.Text;
            Helper.ServiceTimer = txtServiceTimer.Text;
            Helper.CrmFirmNr = txtCrmFirmNr.Text;
            Helper.ServiceLink = txtServiceLink.Text;
            Helper.HurdaGirisFisi = txtHurdaGirisFisi.Text;
            Helper.XmlLoglari = chkXmlLoglari.Checked;
            Helper.TasiyiciKodu = chkTasiyiciKodu.Checked;
            Helper.LogoPath = txtLogoPath.Text;
        }

        private void Save()
        {
            // Values go into memory first, then each group is written out, then the scheduled task
            // is registered.
            ApplySettings();
            Helper.SetSqlSettings();
            LogoHelper.SetLogoSettings();
            Helper.SetServiceSettings();
            Helper.SetParameters();
            Helper.AddTaskScheduler();
            ShowResult("Ayarlar kaydedildi.");
        }

        private void TestSql()
        {
            ApplySettings();
            try
            {
                // Opening and disposing a connection is the whole test; any failure, including one
                // while building the connection string, is reported through the catch.
                using (var cn = new SqlConnection(Helper.GetConnectionString(true)))
                {
                    cn.Open();
                }
                ShowResult("SQL bağlantısı başarılı.");
            }
            catch (Exception ex)
            {
                ShowResult("SQL bağlantı hatası: " + ex.Message);
            }
        }

        private void UpdateDb()
        {
            ApplySettings();
            // Helper.UpdateDb reports failures through this ref string, which is shown only when
            // the call returns false.
            var errorMessage = string.Empty;
            ShowResult(Helper.UpdateDb(ref errorMessage) ? "Veritabanı güncellendi." : errorMessage);
        }

        private void TestLogo()
        {
            ApplySettings();
            var errorMessage = string.Empty;
            // The Logo Objects version is read only after a successful connect.
            ShowResult(LogoHelper.Connect(ref errorMessage)
                ? "Logo bağlantısı başarılı. Logo Objects versiyon: " + LogoHelper.GetLobjectVersiyon()
                : errorMessage);
        }

        private void StartAgent()
        {
            ApplySettings();
            // The on-screen values are applied before starting but are not saved.
            Agent.StartService();
            ShowStatus();
        }

        private void StopAgent()
        {
            // On-screen edits are not applied before stopping.
            Agent.StopService();
            ShowStatus();
        }

        private void ShowResult(string text)
        {
            _lblResult.Text = text;
            // Success and error messages alike also go to the info log.
            Helper.AddLogger.Info(text);
        }

        private void ShowStatus()
        {
            // Combines the Windows service status for this instance's suffix with the agent's own
            // state; CheckStatus returning 1 means running, and any other value is shown as
            // stopped.
            _lblStatus.Text = "Servis: " + Agent.GetServiceStatus(Helper.VelvaLix) + " / Ajan: "
                + (Agent.CheckStatus() == 1 ? "Çalışıyor (port " + Helper.ServicePort + ")" : "Durduruldu");
        }
    }
}

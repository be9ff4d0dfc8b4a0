using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using BINParser;
using BrariNo;
using DataLoader;
using DevExpress.XtraEditors;
using Tests.BINParser;
using Xunit;
using ZalreZo;
using ZalreZo.UC;

namespace ZalreZoTests
{
    [Collection("ZalreZo")]
    public class WindowsTests
    {
        public WindowsTests()
        {
            Assert.NotNull(AppFolder.Path);
            CarGRParams.CreateTable();
            // the parts Program.Main creates, which the windows call
            if (Program.core == null) Program.core = new Core();
            if (Program.photoLoader == null) Program.photoLoader = new PhotoLoader();
            if (Program.MainMessengerForm == null) Program.MainMessengerForm = new TZalreZoForm();
            Core.CarsList = CarGRParams.Load();
            NotifyDB.CommitAll();
        }

        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        static CarGRParams AddCar(long parentId, string name, int devNum)
        {
            Assert.True(CarGRParams.AddNewCar(parentId, name, devNum, devNum < 0, ""));
            return Core.CarsList[CarGRParams.GetMaxID()];
        }

        [Fact]
        public void ZoneFromChpSetForGroupRaisesNotificationForItsVehicle()
        {
            var group = AddCar(-1, "Зона-группа", -1);
            var car = AddCar(group.ID, "ЗИЛ", 5550011);
            string chp = Path.Combine(AppFolder.Path, "zones.chp");
            File.WriteAllText(chp, "Name=Склад\r\nPExt=(55.76 37.60,55.76 37.62,55.77 37.62,55.77 37.60)\r\n", Encoding.GetEncoding(1251));

            using (var form = new SetSettingsForm())
            {
                form.Show();
                var cars = Field<ListBox>(form, "lstCars");
                cars.SelectedIndex = cars.Items.Cast<object>().ToList().FindIndex(p => p.ToString() == "[Зона-группа]");
                var types = Field<ListBox>(form, "lstTypes");
                types.SelectedIndex = CS.NotifiesEnum.NT_Zone - CS.NotifiesEnum.NT_Priem;
                var uc = Field<NotifyUC>(form, "notifyUC");
                Field<CheckEdit>(uc, "chbEnabled").Checked = true;
                Field<SpinEdit>(uc, "spnCondID").Value = 0;
                Field<TextEdit>(uc, "txtKTFileName").Text = chp;
                Field<TextEdit>(uc, "txtParams").Text = "0";
                Field<SimpleButton>(form, "btnSave").PerformClick();
                form.CanClose = true;
            }

            string bin = BinFiles.Write(BinFiles.TempDir(), "5550011-261207.bin",
                BinFiles.Main(new DateTime(2026, 12, 11, 10, 0, 0), 55.75, 37.61), BinFiles.Main(new DateTime(2026, 12, 11, 10, 1, 0), 55.765, 37.61));
            Program.core.CheckEvents(car, AbstractLoader.LoaderByFileName(bin, 2).Items);

            Assert.Equal(chp, CarGRParams.Load()[group.ID].GetNotifyItemByType(CS.NotifiesEnum.NT_Zone).KTFileName);
            Assert.Equal("Вход в зону: Склад", NotifyDB.GetDataBySernum(5550011).Rows.Cast<System.Data.DataRow>().Single()["Message"]);
        }

        [Fact]
        public void DeleteOnNotifySettingsPageShowsTheNotificationGoneAtOnce()
        {
            var car = AddCar(-1, "КАМАЗ", 5550015);
            car.SetParams("NT_Sens1", CS.NotifiesEnum.NT_Priem, 2, 0, 0, 0, 0, 0, "", 4, "", true);
            car.SetSettingsName("NT_Sens1", "Дверь", true);
            using (var form = new SetSettingsForm())
            {
                form.Show();
                var cars = Field<ListBox>(form, "lstCars");
                cars.SelectedIndex = cars.Items.Cast<object>().ToList().FindIndex(p => p.ToString() == "КАМАЗ (5550015)");
                Field<ListBox>(form, "lstTypes").SelectedIndex = CS.NotifiesEnum.NT_Sens1 - CS.NotifiesEnum.NT_Priem;
                var uc = Field<NotifyUC>(form, "notifyUC");
                Assert.Equal(2m, Field<SpinEdit>(uc, "spnCondID").Value);
                Field<SimpleButton>(form, "btnDelete").PerformClick();
                Assert.Equal(0m, Field<SpinEdit>(uc, "spnCondID").Value);
                Assert.Equal("", Field<TextEdit>(uc, "txtSettingsName").Text);
                Assert.Equal(0, uc.Redirect);
                form.CanClose = true;
            }
        }

        [Fact]
        public void DialogsAddAndEditAndCancelChangesNothing()
        {
            var car = AddCar(-1, "Урал", 5550013);
            using (var dlg = new AddNewDevice(car))
            {
                dlg.Show();
                Field<TextEdit>(dlg, "txtName").Text = "Урал 2";
                Field<TextEdit>(dlg, "txtDevNum").Text = "5550014";
                Field<SimpleButton>(dlg, "btnCancel").PerformClick();
                Assert.False(dlg.IsOK);
            }
            using (var dlg = new AddNewGroup(Core.CarsList[AddCar(-1, "Колонна Ц", -1).ID]))
            {
                dlg.Show();
                Field<TextEdit>(dlg, "txtName").Text = "Колонна Щ";
                Field<SimpleButton>(dlg, "btnCancel").PerformClick();
                Assert.False(dlg.IsOK);
            }
            var loaded = CarGRParams.Load();
            Assert.Equal("Урал", loaded[car.ID].Name);
            Assert.Equal(5550013, loaded[car.ID].CarDevice);
            Assert.Contains(loaded.Values, p => p.Name == "Колонна Ц");

            using (var dlg = new AddNewDevice(car))
            {
                dlg.Show();
                Field<TextEdit>(dlg, "txtName").Text = "Урал 2";
                Field<TextEdit>(dlg, "txtDevNum").Text = "5550014";
                Field<TextEdit>(dlg, "txtTelNum").Text = "+79001112233";
                Field<SimpleButton>(dlg, "btnOK").PerformClick();
                Assert.True(dlg.IsOK);
            }
            var back = CarGRParams.Load()[car.ID];
            Assert.Equal("Урал 2", back.Name);
            Assert.Equal(5550014, back.CarDevice);
            Assert.Equal("+79001112233", back.TelNum);
        }

        [Fact]
        public void SettingsSaveWithEmptyOrWrongPortsStoresTheDefaults()
        {
            using (var form = new MainSettingForm())
            {
                form.Show();
                Field<TextEdit>(form, "txtJBServ").Text = "jabber.local";
                Field<TextEdit>(form, "txtJBPort").Text = "";
                Field<TextEdit>(form, "txtMailPort").Text = "порт";
                Field<TextEdit>(form, "txtServerPort").Text = "";
                Field<SimpleButton>(form, "btnSave").PerformClick();
                Assert.Equal("25", Field<TextEdit>(form, "txtMailPort").Text);
                form.CanClose = true;
            }
            CS.LoadSettings();
            Assert.Equal("jabber.local", CS.JServ);
            Assert.Equal(0, CS.JPort);
            Assert.Equal(25, CS.MailPort);
            Assert.Equal(2230, CS.ServerPort);
        }

        [Fact]
        public void WindowsHideInsteadOfClosingWhileCanCloseIsFalse()
        {
            var form = new HistoryForm();
            form.Show();
            form.Close();
            Assert.False(form.Visible);
            Assert.False(form.IsDisposed);
            form.CanClose = true;
            form.Show();
            form.Close();
            Assert.True(form.IsDisposed);
        }
    }
}

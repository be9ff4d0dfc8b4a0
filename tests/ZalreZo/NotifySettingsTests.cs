using Xunit;
using ZalreZo;

namespace ZalreZoTests
{
    [Collection("ZalreZo")]
    public class NotifySettingsTests
    {
        public NotifySettingsTests()
        {
            Assert.NotNull(AppFolder.Path);
            CarGRParams.CreateTable();
            Core.CarsList = CarGRParams.Load();
        }

        [Fact]
        public void VehicleAndGroupNotificationsComeBackAfterRestart()
        {
            Assert.True(CarGRParams.AddNewCar(-1, "Рейс 7", -1, true, ""));
            long groupId = CarGRParams.GetMaxID();
            Assert.True(CarGRParams.AddNewCar(groupId, "ПАЗ", 5550002, false, ""));
            long carId = CarGRParams.GetMaxID();
            var car = Core.CarsList[carId];
            car.SetParams("NT_Speed", CS.NotifiesEnum.NT_Priem, 0, 90, 200, 100, 0, 0, "", 1, "", true);
            car.SetSettingsName("NT_Speed", "Лимит 90", true);
            car.speed = true;
            car.SetParams("NT_Extra1", CS.NotifiesEnum.NT_Priem, 0, 1, 0, 0, 0, 0, "Стоит с мотором", 0, "", true);
            car.SetParams("NT_Speed", CS.NotifiesEnum.NT_Extra1, 0, 5, 200, 100, 0, 0, "", 0, "", true);
            Core.CarsList[groupId].SetParams("NT_Place", CS.NotifiesEnum.NT_Priem, 2, 15, 0, 0, 0, 0, "", 4, "", true);

            var loaded = CarGRParams.Load()[carId];

            var speed = loaded.GetNotifyItemByType(CS.NotifiesEnum.NT_Speed);
            Assert.Equal(90, speed.Period);
            Assert.Equal(1, speed.Redirect);
            Assert.Equal("Лимит 90", loaded.GetSettingName(CS.NotifiesEnum.NT_Speed));
            Assert.True(loaded.speed);
            Assert.Equal(5, loaded.GetNotifyItemByType(CS.NotifiesEnum.NT_Speed, CS.NotifiesEnum.NT_Extra1).Period);
            var place = loaded.GetNotifyItemByType(CS.NotifiesEnum.NT_Place);
            Assert.Equal(15, place.Period);
            Assert.Equal(4, place.Redirect);

            car.DeleteNotifyByIDAndType("NT_Speed");
            Assert.Null(CarGRParams.Load()[carId].GetNotifyItemByType(CS.NotifiesEnum.NT_Speed));
        }

        [Fact]
        public void NotificationIsInHistoryAndNoLongerNewAfterViewing()
        {
            Assert.True(CarGRParams.AddNewCar(-1, "МАЗ", 5550003, false, ""));
            var car = Core.CarsList[CarGRParams.GetMaxID()];
            NotifyDB.CommitAll();

            Core.InsertNewNotify(car, CS.NotifiesEnum.NT_Speed, System.DateTime.UtcNow, "Превышение скорости", CS.MessageType.MT_NotifyMessage, 0);

            Assert.Equal("Превышение скорости", NotifyDB.GetDataBySernum(5550003).Rows[0]["Message"]);
            Assert.Equal(1, NotifyDB.GetNewDataBySernum(5550003).Count);
            using (var viewer = new MessageViewer())
            {
                viewer.ShowTabPage(car);
            }
            Assert.Equal(0, NotifyDB.GetNewDataBySernum(5550003).Count);
            Assert.Equal(1, NotifyDB.GetDataBySernum(5550003).Count);
        }
    }
}

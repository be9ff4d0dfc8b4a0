using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZalreZo;

namespace ZalreZoTests
{
    [Collection("ZalreZo")]
    public class CarListTests
    {
        public CarListTests()
        {
            Assert.NotNull(AppFolder.Path);
            CarGRParams.CreateTable();
            Core.CarsList = CarGRParams.Load();
        }

        [Fact]
        public void GroupAndVehicleAreInCarListTableAfterRestart()
        {
            Assert.True(CarGRParams.AddNewCar(-1, "Колонна 1", -1, true, ""));
            long groupId = CarGRParams.GetMaxID();
            Assert.True(CarGRParams.AddNewCar(groupId, "Газель", 1234567, false, "+79001112233;+79004445566"));
            long carId = CarGRParams.GetMaxID();
            var car = Core.CarsList[carId];
            car.Name = "Газель А123";
            car.priem = true;
            CarGRParams.UpdateParentIDByID(-1, carId);

            Dictionary<long, CarGRParams> loaded = CarGRParams.Load();

            Assert.True(loaded[groupId].IsGroup);
            Assert.Equal("Колонна 1", loaded[groupId].Name);
            var back = loaded[carId];
            Assert.Equal("Газель А123", back.Name);
            Assert.Equal(1234567, back.CarDevice);
            Assert.Equal("+79001112233;+79004445566", back.TelNum);
            Assert.Equal(-1, back.ParentID);
            Assert.True(back.priem);
            Assert.False(back.place);
        }

        [Fact]
        public void SecondGroupNameOrDeviceNumberIsRefused()
        {
            Assert.True(CarGRParams.AddNewCar(-1, "Склад", -1, true, ""));
            Assert.True(CarGRParams.AddNewCar(-1, "Камаз", 7654321, false, ""));
            int count = Core.CarsList.Count;

            string message;
            Assert.False(CarGRParams.AddNewCar(-1, "Склад", -1, true, "", out message));
            Assert.Equal("Группа с таким названием уже внесена в список", message);
            Assert.False(CarGRParams.AddNewCar(-1, "Другой", 7654321, false, "", out message));
            Assert.Equal("Прибор с таким номером уже внесен в список", message);
            Assert.Equal(count, Core.CarsList.Count);
            Assert.Equal(count, CarGRParams.Load().Count);
        }
    }
}

using System.Windows.Forms;
using GTA;
using GTA.Math;
using GTA.Native;
using Xunit;

// The stand-in has one world, so no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DriverTests
{
    readonly Ped player;
    readonly Vehicle car;

    /// <summary>
    /// The player at the wheel of a four-seat car, and the script created as the script hook would.
    /// </summary>
    public DriverTests()
    {
        Host.Reset();
        player = Game.Player.Character;
        car = Host.CreateVehicle(4, new Vector3(0, 0, 0));
        Function.Call(Hash.TASK_WARP_PED_INTO_VEHICLE, player, car, -1);
        new chaospersonal_driver();
    }

    /// <summary>
    /// One key press as the script hook gives it (KeyDown, KeyUp), then one frame.
    /// </summary>
    static void Press(params Keys[] keys)
    {
        foreach (Keys key in keys)
        {
            Host.PressKey(key);
            Host.NextFrame();
        }
    }

    [Fact]
    public void SetDriverFirstPressGivesADriverAtTheFirstLevel()
    {
        Press(Keys.T);
        Ped driver = car.GetPedOnSeat(-1);
        Assert.Equal(car, player.CurrentVehicle);
        Assert.Equal(player, car.GetPedOnSeat(0));
        Assert.Equal(8.3f, driver.DrivingSpeed);
        Assert.Equal(319, driver.DrivingStyle);
        Assert.Contains("1 / 5", Host.Notifications);
    }

    [Fact]
    public void SetDriverFindsTheLastPassengerSeat()
    {
        Vehicle twoSeats = Host.CreateVehicle(2, new Vector3(0, 0, 0));
        Function.Call(Hash.TASK_WARP_PED_INTO_VEHICLE, player, twoSeats, -1);
        Press(Keys.T);
        Assert.Equal(player, twoSeats.GetPedOnSeat(0));
        Assert.Equal("DriveWander", twoSeats.GetPedOnSeat(-1).CurrentTask);
    }

    [Fact]
    public void ChangeDriverModelKeepsTheLevelInUse()
    {
        Press(Keys.T, Keys.T, Keys.T, Keys.T);
        Ped old = car.GetPedOnSeat(-1);
        Press(Keys.D2);
        Ped driver = car.GetPedOnSeat(-1);
        Assert.True(old.IsDeleted);
        Assert.Equal(33.3f, driver.DrivingSpeed);
        Assert.Equal(319, driver.DrivingStyle);
        Assert.DoesNotContain(" Crazy Mode ", Host.Notifications);
    }

    [Fact]
    public void ChangeSeatHandsTheWheelToSeatZeroAtTheLevelInUse()
    {
        Press(Keys.T, Keys.T, Keys.T, Keys.T, Keys.U);
        Ped chauffeur = car.GetPedOnSeat(-1), first = car.GetPedOnSeat(1);
        // Around the seats to the wheel: each companion moves one seat back, the chauffeur to the last.
        Press(Keys.Z, Keys.Z, Keys.Z);
        Assert.Equal(player, car.GetPedOnSeat(-1));
        Assert.Equal(chauffeur, car.GetPedOnSeat(2));
        Press(Keys.Z);
        Assert.Equal(first, car.GetPedOnSeat(-1));
        Assert.Equal(33.3f, first.DrivingSpeed);
        Assert.Equal(319, first.DrivingStyle);
        Assert.Null(chauffeur.CurrentTask);
        Assert.True(chauffeur.NeverLeavesGroup);
    }

    [Fact]
    public void ChangeSeatWithoutAChauffeurHandsTheWheelToSeatZero()
    {
        Press(Keys.U);
        Ped companion = car.GetPedOnSeat(0);
        Press(Keys.Z);
        Assert.Equal(player, car.GetPedOnSeat(0));
        Assert.Equal(companion, car.GetPedOnSeat(-1));
        Assert.Equal("DriveWander", companion.CurrentTask);
        Assert.Equal(8.3f, companion.DrivingSpeed);
        Assert.Equal("seat 1", Host.Notifications[Host.Notifications.Count - 1]);
    }
}

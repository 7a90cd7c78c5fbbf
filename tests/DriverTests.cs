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
}

using System.IO;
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
        // Reset empties Host.Scripts, so the previous test's script receives no more keys or
        // frames and only the script created below reacts.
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
    public void KeyBindingsComeFromTheIniOnTheFirstPress()
    {
        // The ini sits in a scripts folder under the test's startup path, and its shipped text is
        // saved so that finally can restore it for later tests.
        string ini = Path.Combine(Application.StartupPath, "scripts", "personal_driver.ini");
        string shipped = File.ReadAllText(ini);
        try
        {
            File.Delete(ini);
            // With no ini, the first press fails to read the bindings and throws.
            Assert.Throws<FileNotFoundException>(() => Press(Keys.T));
            File.WriteAllText(ini, "[keys]\nset _driver = K\n");
            // T now does nothing, because the new ini binds only set _driver, and to K, so the
            // player stays at the wheel until K is pressed.
            Press(Keys.T);
            Assert.Equal(player, car.GetPedOnSeat(-1));
            Press(Keys.K);
            Assert.Equal(player, car.GetPedOnSeat(0));
        }
        finally
        {
            File.WriteAllText(ini, shipped);
        }
    }

    [Fact]
    public void SetDriverRaisesTheLevelThenGivesTheWheelBack()
    {
        Press(Keys.T);
        Ped driver = car.GetPedOnSeat(-1);
        Assert.Equal(player, car.GetPedOnSeat(0));
        Assert.Equal(319, driver.DrivingStyle);
        Assert.Equal(Host.PlayerGroup, driver.Group);
        Assert.Single(driver.Weapons.Held);
        // Expected cruise speed per level: index level - 1, so level 3 expects 27.7.
        float[] speeds = { 8.3f, 13.9f, 27.7f, 33.3f, 50.0f };
        for (int level = 1; level <= 5; level++)
        {
            // The press at the start of the test gives level 1, and each further T raises the
            // level by one.
            if (level > 1) { Press(Keys.T); }
            Assert.Contains(level + " / 5", Host.Notifications);
            Assert.Equal(speeds[level - 1], driver.DrivingSpeed);
        }
        // At level 5 the drive style changes from 319 to 262444.
        Assert.Equal(262444, driver.DrivingStyle);
        Assert.Contains(" Crazy Mode ", Host.Notifications);
        // A press past level 5 swaps the two: the player returns to the wheel and the chauffeur
        // moves to seat 0.
        Press(Keys.T);
        Assert.Equal(" Players turn ", Host.Notifications[Host.Notifications.Count - 1]);
        Assert.Equal(player, car.GetPedOnSeat(-1));
        Assert.Equal(driver, car.GetPedOnSeat(0));
        player.Task.LeaveVehicle();
        // With the player on foot, T does not put him back in the car.
        Press(Keys.T);
        Assert.False(player.IsInVehicle());
    }

    [Fact]
    public void ResetPlayerTakesTheWheelOnlyWhileDriven()
    {
        // With no chauffeur, W does nothing and shows nothing.
        Press(Keys.W);
        Assert.Empty(Host.Notifications);
        Press(Keys.T);
        Ped driver = car.GetPedOnSeat(-1);
        Press(Keys.W);
        Assert.Equal(" Players turn ", Host.Notifications[Host.Notifications.Count - 1]);
        Assert.Equal(player, car.GetPedOnSeat(-1));
        Assert.Equal(driver, car.GetPedOnSeat(0));
        Host.Notifications.Clear();
        // After W, the level count starts over at 1.
        Press(Keys.T);
        Assert.Contains("1 / 5", Host.Notifications);
        // On foot, as when W walks forward.
        player.Task.LeaveVehicle();
        // The test passes as long as W on foot does not throw.
        Press(Keys.W);
    }

    [Fact]
    public void ChangeSeatGoesRoundTheSeatsOfAnEmptyCar()
    {
        Press(Keys.Z, Keys.Z, Keys.Z);
        // The notifications count seats from the wheel, so "seat 3" means native seat 2, and "seat
        // 0" after the fourth press means the wheel.
        Assert.Equal(new[] { "seat 1", "seat 2", "seat 3" }, Host.Notifications);
        Assert.Equal(player, car.GetPedOnSeat(2));
        Press(Keys.Z);
        Assert.Equal("seat 0", Host.Notifications[3]);
        Assert.Equal(player, car.GetPedOnSeat(-1));
        player.Task.LeaveVehicle();
        Press(Keys.Z);
        Assert.Equal(4, Host.Notifications.Count);
    }

    [Fact]
    public void CallGirlsFillsTheFreePassengerSeatsWithArmedCompanions()
    {
        // T puts the player in seat 0, so U fills only passenger seats 1 and 2.
        Press(Keys.T, Keys.U);
        Assert.Equal(player, car.GetPedOnSeat(0));
        foreach (Ped companion in new[] { car.GetPedOnSeat(1), car.GetPedOnSeat(2) })
        {
            Assert.Equal(Host.PlayerGroup, companion.Group);
            Assert.True(companion.NeverLeavesGroup);
            Assert.Equal(500, companion.Armor);
            Assert.Equal(500, companion.Health);
            Assert.Single(companion.Weapons.Held);
        }
        player.Task.LeaveVehicle();
        int entities = Host.Entities.Count;
        Press(Keys.U);
        // On foot, U creates no peds.
        Assert.Equal(entities, Host.Entities.Count);
    }

    [Fact]
    public void GoAwayReleasesTheDriverAndTheCompanions()
    {
        Press(Keys.T, Keys.U);
        Ped[] released = { car.GetPedOnSeat(-1), car.GetPedOnSeat(1), car.GetPedOnSeat(2) };
        Press(Keys.G);
        Assert.Contains(" bodyguards are now free! ", Host.Notifications);
        foreach (Ped ped in released)
        {
            Assert.False(ped.IsInVehicle());
            Assert.Equal("WanderAround", ped.CurrentTask);
            Assert.True(ped.IsNoLongerNeeded);
            // Zeroing the look lets the D1 press show that released peds are no longer changed.
            ped.Variation = 0;
        }
        Press(Keys.D1);
        Assert.All(released, ped => Assert.Equal(0, ped.Variation));
    }

    [Fact]
    public void ChangePedOpticDrawsNewLooksForTheDriverAndTheCompanions()
    {
        Press(Keys.T, Keys.U);
        Ped[] group = { car.GetPedOnSeat(-1), car.GetPedOnSeat(1), car.GetPedOnSeat(2) };
        foreach (Ped ped in group)
        {
            // The stub's random look is never 0, so zeroing first proves that D1 reached every
            // ped.
            ped.Variation = 0;
            ped.Props = 0;
        }
        Press(Keys.D1);
        Assert.All(group, ped => Assert.True(ped.Variation > 0 && ped.Props > 0));
    }

    [Fact]
    public void SetDriverFindsTheLastPassengerSeat()
    {
        Vehicle twoSeats = Host.CreateVehicle(2, new Vector3(0, 0, 0));
        Function.Call(Hash.TASK_WARP_PED_INTO_VEHICLE, player, twoSeats, -1);
        // A two-seat car has one passenger seat, 0, so the player moves there and the new driver
        // takes the wheel.
        Press(Keys.T);
        Assert.Equal(player, twoSeats.GetPedOnSeat(0));
        Assert.Equal("DriveWander", twoSeats.GetPedOnSeat(-1).CurrentTask);
        // With no free passenger seat, the player already in seat 0 keeps it.
        player.Task.LeaveVehicle();
        // This frame lets the script see the player on foot, which takes the driver out and leaves
        // the wheel free, as in GettingOutWhileDrivenEndsTheLevels.
        Host.NextFrame();
        Function.Call(Hash.TASK_WARP_PED_INTO_VEHICLE, player, twoSeats, 0);
        Press(Keys.T);
        Assert.False(player.IsDeleted);
        Assert.Equal(player, twoSeats.GetPedOnSeat(0));
    }

    [Fact]
    public void ChangeDriverModelKeepsTheLevelInUse()
    {
        // With no chauffeur, D2 leaves the player at the wheel.
        Press(Keys.D2);
        Assert.Equal(player, car.GetPedOnSeat(-1));
        Press(Keys.T, Keys.T, Keys.T, Keys.T);
        Ped old = car.GetPedOnSeat(-1);
        Press(Keys.D2);
        Ped driver = car.GetPedOnSeat(-1);
        Assert.True(old.IsDeleted);
        // Four presses reached level 4, and the replacement driver keeps that level's speed (33.3)
        // and the 319 style.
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
        // With the wheel now taken by the player, the next Z hands it to the companion who was in
        // seat 1, at level 4.
        Press(Keys.Z);
        Assert.Equal(first, car.GetPedOnSeat(-1));
        Assert.Equal(33.3f, first.DrivingSpeed);
        Assert.Equal(319, first.DrivingStyle);
        // The old chauffeur loses its drive task but stays in the player's group.
        Assert.Null(chauffeur.CurrentTask);
        Assert.True(chauffeur.NeverLeavesGroup);
    }

    [Fact]
    public void ChangeSeatWithoutAChauffeurHandsTheWheelToSeatZero()
    {
        // Without a chauffeur, U fills passenger seats 0, 1 and 2.
        Press(Keys.U);
        Ped companion = car.GetPedOnSeat(0);
        Press(Keys.Z);
        Assert.Equal(player, car.GetPedOnSeat(0));
        Assert.Equal(companion, car.GetPedOnSeat(-1));
        Assert.Equal("DriveWander", companion.CurrentTask);
        // The new driver starts at level 1, speed 8.3.
        Assert.Equal(8.3f, companion.DrivingSpeed);
        Assert.Equal("seat 1", Host.Notifications[Host.Notifications.Count - 1]);
    }

    [Fact]
    public void GettingOutWhileDrivenEndsTheLevels()
    {
        // The driver chosen here is taken out of the car by the frame after the player leaves.
        Press(Keys.T);
        Ped driver = car.GetPedOnSeat(-1);
        player.Task.LeaveVehicle();
        Host.NextFrame();
        Assert.False(driver.IsInVehicle());
        Function.Call(Hash.TASK_WARP_PED_INTO_VEHICLE, player, car, -1);
        Host.Notifications.Clear();
        Press(Keys.T);
        Assert.Contains("1 / 5", Host.Notifications);
    }

    [Fact]
    public void FramesDropDeadCompanionsAndReleaseLostOnes()
    {
        Press(Keys.U);
        Ped dead = car.GetPedOnSeat(0), far = car.GetPedOnSeat(1), hurt = car.GetPedOnSeat(2);
        dead.Health = 0;
        dead.Variation = 0;
        // Setting Position takes the ped out of its seat and puts it 600 units away.
        far.Position = new Vector3(600, 0, 0);
        hurt.Health = 5;
        Host.NextFrame();
        Assert.True(far.IsNoLongerNeeded);
        Assert.True(hurt.IsNoLongerNeeded);
        Press(Keys.D1);
        // The dead companion was dropped by the frame, so D1 leaves its look at 0.
        Assert.Equal(0, dead.Variation);
    }
}

// The start: does the script hook's part for chaospersonal_driver on the stand-in world. The player
// sits at the wheel of a four-seat car; the script is created as the script hook would create it.
// Each line of standard input names a key, as the ini writes it: one key press, then one frame.
// F is the game's own enter/exit key. After each line the car's seats and the peds outside it are printed.
using System;
using System.Linq;
using System.Windows.Forms;
using GTA;
using GTA.Math;
using GTA.Native;

static class Program
{
    static void Main()
    {
        Ped player = Game.Player.Character;
        Vehicle car = Host.CreateVehicle(4, new Vector3(0, 0, 0));
        Function.Call(Hash.TASK_WARP_PED_INTO_VEHICLE, player, car, -1);
        new chaospersonal_driver();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Keys key;
            if (!Enum.TryParse(line.Trim(), true, out key) || !Enum.IsDefined(typeof(Keys), key))
            {
                Console.WriteLine("unknown key: " + line);
                continue;
            }
            Console.WriteLine("> " + key);
            if (key == Keys.F)
            {
                if (player.IsInVehicle()) { player.Task.LeaveVehicle(); }
                else { Function.Call(Hash.TASK_WARP_PED_INTO_VEHICLE, player, car, -1); }
            }
            try
            {
                Host.PressKey(key);
                Host.NextFrame();
            }
            catch (Exception e)
            {
                // The script hook reports a script's exception and goes on.
                Console.WriteLine("script error: " + e);
            }
            for (int seat = -1; seat < car.PassengerSeats; seat++)
            {
                Console.WriteLine("seat " + seat + ": " + Describe(car.GetPedOnSeat(seat)));
            }
            foreach (Ped ped in Host.Entities.OfType<Ped>().Where(ped => ped.CurrentVehicle != car))
            {
                Console.WriteLine("outside: " + Describe(ped));
            }
        }
    }

    static string Describe(Ped ped)
    {
        if (ped == null) { return "empty"; }
        if (ped == Game.Player.Character) { return "player"; }
        string text = "ped " + ped.Handle + " (model " + ped.Model.Hash + "), task " + (ped.CurrentTask ?? "none");
        if (ped.CurrentTask == "DriveWander") { text += " at speed " + ped.DrivingSpeed + " style " + ped.DrivingStyle; }
        text += ", weapons: " + string.Join(" ", ped.Weapons.Held.Keys) + "; look " + ped.Variation + "/" + ped.Props;
        if (ped.Group == Host.PlayerGroup) { text += ", in the player's group"; }
        return ped.IsNoLongerNeeded ? text + ", no longer needed" : text;
    }
}

/*
 * Runs a chauffeur and armed companions for the player's vehicle in a GTA script: key presses
 * spawn a driver ped that wanders the roads at one of five speed levels while the player rides as
 * a passenger, fill passenger seats with random armed peds, swap seats, restyle or replace the
 * peds, and release them. Key bindings come from scripts\personal_driver.ini, read on demand in
 * onKeyDown, which also handles reset_player; every other key acts in onKeyUp. The handlers share
 * the driver reference fahrer, the companion slots temp_p0 to temp_p20, driver_level (set_driver
 * presses made, 0 to 5) and seat_index (the player's seat, -1 for the driver seat). Several paths
 * copy these 22 references into a local array in the order fahrer, temp_p0 … temp_p20 and write it
 * back, either one to one or shifted one step so the driver becomes the first companion. onTick
 * hands control back when the player is on foot, forgets dead peds, and releases companions that
 * are nearly dead or far away.
 */
using System;
using System.Windows.Forms;
using GTA;
using GTA.Native;
using GTA.Math; // For Vector3
using System.IO;

/// <summary>
/// Every field below is shared by the Tick, KeyDown and KeyUp handlers registered in the
/// constructor.
/// </summary>
public class chaospersonal_driver : Script
{
    /// <summary>
    /// Picks the index into array_ped for each spawned ped; Next(array_ped.Length) returns 0 to
    /// Length - 1, so every entry can be drawn.
    /// </summary>
    Random random_i = new Random();
    /// <summary>
    /// temp_p refers to the companion just created in call_girls. temp_p0 to temp_p20 hold
    /// companions by the passenger seat they were created in (seat 0 goes to temp_p0), though
    /// shifts and seat swaps can later move a ped to another slot. A null slot means empty; dead
    /// peds are set back to null in onTick.
    /// </summary>
    private Ped temp_p, temp_p0, temp_p1, temp_p2, temp_p3, temp_p4, temp_p5, temp_p6, temp_p7, temp_p8, temp_p9, temp_p10, temp_p11, temp_p12, temp_p13, temp_p14, temp_p15, temp_p16, temp_p17, temp_p18, temp_p19, temp_p20;
    /// <summary>
    /// Warp and CreatePedOnSeat calls target this field, while seat checks read
    /// Game.Player.Character.CurrentVehicle directly; the two agree only while the refresh at the
    /// start of onKeyDown is current. onTick never reads it.
    /// </summary>
    Vehicle vehicle = Game.Player.Character.CurrentVehicle;
    // ped model hashes
    int[] array_ped = { 361513884, 2014052797, 808859815, -945854168, 1250841910, -1106743555, 1146800212, 1546450936, 549978415, 920595805, 1633872967, 664399832, 826475330, -1366884940, -1211756494, 1371553700, 1755064960, 1309468115, 1165780219, 331645324, 793439294, 2111372120, 813893651, 343259175, -2109222095, -1745486195, -1514497514, 429425116, 42647445, 348382215, 51789996, -619494093, -44746786, 1270514905, 587253782, 379310561, -1576494617, -1614285257, -951490775, -614546432, -1420211530, 1096929346, -1452399100, 1055701597, 1767892582, -2018356203, 1846523796, 1544875514, 1426880966, -1661836925, 1446741360, 1520708641, 435429221, -625565461, 933092024, -85696186, -1004861906, 1074457665, 117698822, -1689993, -1360365899, -2126242959, 695248020, 1544875514, 1830688247, -1022036185, -254493138, -568861381, -1358701087, -1080659212, 411185872, 226559113, -566941131, 1943971979, 357551935, 368603149, 1530648845, 1095737979, -96953009, -1230338610, -1768198658, 1573528872, 602513566, 1535236204 };
    /// <summary>
    /// Stays false until a line of the ini file containing '=' has been processed; while it is
    /// false, every key press reads the file again.
    /// </summary>
    bool key_load = false;
    /// <summary>
    /// Default bindings, parsed from key names the same way as the ini values. Any binding the ini
    /// file names replaces its default, and names it leaves out keep these values. D1 and D2 are
    /// the Keys names for the digit keys 1 and 2.
    /// </summary>
    Keys set_driver = (Keys)Enum.Parse(typeof(Keys), "T", true);
    Keys reset_player = (Keys)Enum.Parse(typeof(Keys), "W", true);
    Keys change_seat = (Keys)Enum.Parse(typeof(Keys), "Z", true);
    Keys call_girls = (Keys)Enum.Parse(typeof(Keys), "U", true);
    Keys go_away = (Keys)Enum.Parse(typeof(Keys), "G", true);
    Keys change_ped_optic = (Keys)Enum.Parse(typeof(Keys), "D1", true);
    Keys change_driver_model = (Keys)Enum.Parse(typeof(Keys), "D2", true);
    /// <summary>
    /// Before a set_driver press it is the speeds index of the level about to start; after the
    /// press it is one past the level in use. reset_player, go_away, the set_driver press at 5 and
    /// onTick all set it back to 0.
    /// </summary>
    int driver_level = 0;
    /// <summary>
    /// The ped acting as chauffeur, or null. It is set by set_driver, change_driver_model and a
    /// seat swap that moves a ped into seat -1, and cleared by reset_player, go_away, onTick and
    /// the ped's death.
    /// </summary>
    Ped fahrer = null;
    /// <summary>
    /// Cruise speeds for the five driver levels, indexed by driver_level before the increment (0 to
    /// 4). Every reader must keep its index in 0..4, because a sixth entry is never read.
    /// </summary>
    float[] speeds = new float[] { 8.3f, 13.9f, 27.7f, 33.3f, 50.0f };
    /// <summary>
    /// The player's seat as this script tracks it: -1 for the driver seat, 0 and up for passenger
    /// seats, in the seat numbering of the game's vehicle natives. Only set_driver reads the real
    /// seat back, forcing -1 when the player is found in seat -1.
    /// </summary>
    int seat_index = -1;

    /// <summary>
    /// KeyDown runs before KeyUp for the same press, so bindings loaded in onKeyDown are in place
    /// before onKeyUp first compares against them.
    /// </summary>
    public chaospersonal_driver()
    {
        this.Tick += this.onTick;
        this.KeyUp += this.onKeyUp;
        this.KeyDown += this.onKeyDown;
    }
    /// <summary>
    /// Loads the key bindings on demand and handles reset_player, which gives the driver seat back
    /// to the player. The driver then becomes the first companion, each companion moves up one
    /// slot, and the ped pushed past the last slot is deleted.
    /// </summary>
    private void onKeyDown(object sender, KeyEventArgs e)
    {

        // Refreshed on every key press. The field initializer ran when the script was created and
        // may point to a vehicle the player no longer uses.
        vehicle = Game.Player.Character.CurrentVehicle;

        if (!key_load)
        {
            // The file is looked up in the scripts folder under the folder of the running
            // executable, as given by Application.StartupPath.
            string file = Application.StartupPath + @"\scripts\personal_driver.ini";
            // A missing or unreadable file makes ReadAllLines throw, which ends this handler
            // before any binding is compared; key_load stays false, so the next key press tries
            // again.
            string[] lines = System.IO.File.ReadAllLines(file);
            string[] vals = new string[2];
            Char delim = '=';
            foreach (string line in lines)
            {
                // Splitting on '=' gives name and value; the line 'set_driver = T' becomes
                // 'set_driver ' and ' T'. Any text after a second '=' is ignored.
                vals = line.Split(delim);
                // Lines without '=' give a single part and are skipped, which covers blank lines
                // and any section headers.
                if (vals.Length < 2) { continue; }
                // Spaces, tabs and line break characters are removed throughout both parts, not
                // only at the ends, so 'set driver = T' yields the name 'setdriver', which matches
                // no binding and changes nothing.
                vals[0] = vals[0].TrimStart(" ".ToCharArray());
                vals[1] = vals[1].TrimStart(" ".ToCharArray());
                vals[0] = vals[0].Replace(" ", String.Empty);
                vals[0] = vals[0].Replace("\t", String.Empty);
                vals[0] = vals[0].Replace("\n", String.Empty);
                vals[0] = vals[0].Replace("\r", String.Empty);
                vals[1] = vals[1].Replace(" ", String.Empty);
                vals[1] = vals[1].Replace("\t", String.Empty);
                vals[1] = vals[1].Replace("\n", String.Empty);
                vals[1] = vals[1].Replace("\r", String.Empty);
                // Names are compared exactly and with case, while values are parsed with
                // ignoreCase true, so 't' and 'T' both give Keys.T. A value that is no Keys name
                // makes Enum.Parse throw and ends the handler; bindings parsed from earlier lines
                // stay set, and if key_load was already true the file is not read again.
                if (vals[0] == "reset_player")
                {
                    reset_player = (Keys)Enum.Parse(typeof(Keys), vals[1], true);
                }
                if (vals[0] == "set_driver")
                {
                    set_driver = (Keys)Enum.Parse(typeof(Keys), vals[1], true);
                }
                if (vals[0] == "change_seat")
                {
                    change_seat = (Keys)Enum.Parse(typeof(Keys), vals[1], true);
                }
                if (vals[0] == "call_girls")
                {
                    call_girls = (Keys)Enum.Parse(typeof(Keys), vals[1], true);
                }
                if (vals[0] == "go_away")
                {
                    go_away = (Keys)Enum.Parse(typeof(Keys), vals[1], true);
                }
                if (vals[0] == "change_ped_optic")
                {
                    change_ped_optic = (Keys)Enum.Parse(typeof(Keys), vals[1], true);
                }
                if (vals[0] == "change_driver_model")
                {
                    change_driver_model = (Keys)Enum.Parse(typeof(Keys), vals[1], true);
                }
                // Set inside the loop, so a file in which no line contains '=' never marks the
                // bindings as loaded.
                key_load = true;
            }
        }

        // The only binding handled on key down; it needs the player to be in a vehicle.
        if (e.KeyCode == reset_player && Game.Player.Character.IsInVehicle())
        {
            // backseat is the occupant of seat -1, read before any warp; it is the ped that gets
            // moved out and then seated where the player was.
            Ped backseat = Function.Call<Ped>(Hash.GET_PED_IN_VEHICLE_SEAT, Game.Player.Character.CurrentVehicle, -1);
            // reset_player only acts while the player sits in a vehicle off the driver seat. In the
            // driver seat seat_index is -1 and nothing happens.
            if (seat_index > -1)
            {
                // With seat -1 empty the player is warped straight in. Setting seat_index to -1
                // makes the next condition false, so at most one of the two blocks runs.
                if (Function.Call<bool>(Hash.IS_VEHICLE_SEAT_FREE, Game.Player.Character.CurrentVehicle, -1))
                {
                    Function.Call(Hash.TASK_WARP_PED_INTO_VEHICLE, Game.Player.Character, vehicle, -1);
                    seat_index = -1;
                    Script.Wait(10);
                }
                // With seat -1 taken, the occupant is lifted to the same X and Y at height 30, the
                // player is warped into seat -1, and the occupant is warped into the seat the
                // player held and then joined to the player's group with the never-leave flag.
                if (!Function.Call<bool>(Hash.IS_VEHICLE_SEAT_FREE, Game.Player.Character.CurrentVehicle, -1) && seat_index > -1)
                {
                    Vector3 position = backseat.Position;
                    Vector3 updatepos = new Vector3(position.X, position.Y, 30);
                    backseat.Position = updatepos;
                    Script.Wait(10);
                    Function.Call(Hash.TASK_WARP_PED_INTO_VEHICLE, Game.Player.Character, vehicle, -1);
                    Script.Wait(10);
                    Function.Call(Hash.TASK_WARP_PED_INTO_VEHICLE, backseat, vehicle, seat_index);
                    seat_index = -1;
                    Script.Wait(10);
                    int playerGroupId = Function.Call<int>(Hash.GET_PLAYER_GROUP, Game.Player.Character.Handle);   // playergroup holen
                    Function.Call(Hash.SET_PED_AS_GROUP_MEMBER, backseat.Handle, playerGroupId);   //zum Team hinzufügen
                    Function.Call(Hash.SET_PED_NEVER_LEAVES_GROUP, backseat.Handle, true); // verlässt die Gruppe nicht
                }
                // One-step shift: temp_p0 gets the old fahrer, each temp_pN gets the old
                // temp_p(N-1), and actions[21], the old temp_p20, has no slot left and is deleted.
                // With a driver and companions in temp_p0 and temp_p1, the former driver ends in
                // temp_p0 and the companions in temp_p1 and temp_p2.
                Ped[] actions = { fahrer, temp_p0, temp_p1, temp_p2, temp_p3, temp_p4, temp_p5, temp_p6, temp_p7, temp_p8, temp_p9, temp_p10, temp_p11, temp_p12, temp_p13, temp_p14, temp_p15, temp_p16, temp_p17, temp_p18, temp_p19, temp_p20 };
                temp_p0 = actions[0];
                temp_p1 = actions[1];
                temp_p2 = actions[2];
                temp_p3 = actions[3];
                temp_p4 = actions[4];
                temp_p5 = actions[5];
                temp_p6 = actions[6];
                temp_p7 = actions[7];
                temp_p8 = actions[8];
                temp_p9 = actions[9];
                temp_p10 = actions[10];
                temp_p11 = actions[11];
                temp_p12 = actions[12];
                temp_p13 = actions[13];
                temp_p14 = actions[14];
                temp_p15 = actions[15];
                temp_p16 = actions[16];
                temp_p17 = actions[17];
                temp_p18 = actions[18];
                temp_p19 = actions[19];
                temp_p20 = actions[20];
                // Clearing fahrer and driver_level means the next set_driver press starts over at
                // '1 / 5' with speeds[0] = 8.3.
                fahrer = null;
                if (actions[21] != null) { actions[21].Delete(); }
                driver_level = 0;
                UI.Notify(" Players turn ");
            }
        }
    }

    /// <summary>
    /// Handles every binding except reset_player. Each block tests e.KeyCode on its own, so a key
    /// bound to two actions runs both, in the order of the blocks below.
    /// </summary>
    private void onKeyUp(object sender, KeyEventArgs e)
    {
        // Re-rolls clothes and props for the driver and every companion slot: each ped is reset to
        // default components, stripped of props, then given random components and random props.
        if (e.KeyCode == change_ped_optic)
        {
            if (fahrer != null)
            {
                Function.Call(Hash.SET_PED_DEFAULT_COMPONENT_VARIATION, fahrer);
                Function.Call(Hash.CLEAR_ALL_PED_PROPS, fahrer);
                Function.Call(Hash.SET_PED_RANDOM_COMPONENT_VARIATION, fahrer);
                Function.Call(Hash.SET_PED_RANDOM_PROPS, fahrer);
            }
            // The same four calls repeat for temp_p0 to temp_p20 in slot order; null slots are
            // skipped.
            if (temp_p0 != null)
            {
                Function.Call(Hash.SET_PED_DEFAULT_COMPONENT_VARIATION, temp_p0);
                Function.Call(Hash.CLEAR_ALL_PED_PROPS, temp_p0);
                Function.Call(Hash.SET_PED_RANDOM_COMPONENT_VARIATION, temp_p0);
                Function.Call(Hash.SET_PED_RANDOM_PROPS, temp_p0);
            }
            if (temp_p1 != null)
            {
                Function.Call(Hash.SET_PED_DEFAULT_COMPONENT_VARIATION, temp_p1);
                Function.Call(Hash.CLEAR_ALL_PED_PROPS, temp_p1);
                Function.Call(Hash.SET_PED_RANDOM_COMPONENT_VARIATION, temp_p1);
                Function.Call(Hash.SET_PED_RANDOM_PROPS, temp_p1);
            }
            if (temp_p2 != null)
            {
                Function.Call(Hash.SET_PED_DEFAULT_COMPONENT_VARIATION, temp_p2);
                Function.Call(Hash.CLEAR_ALL_PED_PROPS, temp_p2);
                Function.Call(Hash.SET_PED_RANDOM_COMPONENT_VARIATION, temp_p2);
                Function.Call(Hash.SET_PED_RANDOM_PROPS, temp_p2);
            }
            if (temp_p3 != null)
            {
                Function.Call(Hash.SET_PED_DEFAULT_COMPONENT_VARIATION, temp_p3);
                Function.Call(Hash.CLEAR_ALL_PED_PROPS, temp_p3);
                Function.Call(Hash.SET_PED_RANDOM_COMPONENT_VARIATION, temp_p3);
                Function.Call(Hash.SET_PED_RANDOM_PROPS, temp_p3);
            }
            if (temp_p4 != null)
            {
                Function.Call(Hash.SET_PED_DEFAULT_COMPONENT_VARIATION, temp_p4);
                Function.Call(Hash.CLEAR_ALL_PED_PROPS, temp_p4);
                Function.Call(Hash.SET_PED_RANDOM_COMPONENT_VARIATION, temp_p4);
                Function.Call(Hash.SET_PED_RANDOM_PROPS, temp_p4);
            }
            if (temp_p5 != null)
            {
                Function.Call(Hash.SET_PED_DEFAULT_COMPONENT_VARIATION, temp_p5);
                Function.Call(Hash.CLEAR_ALL_PED_PROPS, temp_p5);
                Function.Call(Hash.SET_PED_RANDOM_COMPONENT_VARIATION, temp_p5);
                Function.Call(Hash.SET_PED_RANDOM_PROPS, temp_p5);
            }
            if (temp_p6 != null)
            {
                Function.Call(Hash.SET_PED_DEFAULT_COMPONENT_VARIATION, temp_p6);
                Function.Call(Hash.CLEAR_ALL_PED_PROPS, temp_p6);
                Function.Call(Hash.SET_PED_RANDOM_COMPONENT_VARIATION, temp_p6);
                Function.Call(Hash.SET_PED_RANDOM_PROPS, temp_p6);
            }
            if (temp_p7 != null)
            {
                Function.Call(Hash.SET_PED_DEFAULT_COMPONENT_VARIATION, temp_p7);
                Function.Call(Hash.CLEAR_ALL_PED_PROPS, temp_p7);
                Function.Call(Hash.SET_PED_RANDOM_COMPONENT_VARIATION, temp_p7);
                Function.Call(Hash.SET_PED_RANDOM_PROPS, temp_p7);
            }
            if (temp_p8 != null)
            {
                Function.Call(Hash.SET_PED_DEFAULT_COMPONENT_VARIATION, temp_p8);
                Function.Call(Hash.CLEAR_ALL_PED_PROPS, temp_p8);
                Function.Call(Hash.SET_PED_RANDOM_COMPONENT_VARIATION, temp_p8);
                Function.Call(Hash.SET_PED_RANDOM_PROPS, temp_p8);
            }
            if (temp_p9 != null)
            {
                Function.Call(Hash.SET_PED_DEFAULT_COMPONENT_VARIATION, temp_p9);
                Function.Call(Hash.CLEAR_ALL_PED_PROPS, temp_p9);
                Function.Call(Hash.SET_PED_RANDOM_COMPONENT_VARIATION, temp_p9);
                Function.Call(Hash.SET_PED_RANDOM_PROPS, temp_p9);
            }
            if (temp_p10 != null)
            {
                Function.Call(Hash.SET_PED_DEFAULT_COMPONENT_VARIATION, temp_p10);
                Function.Call(Hash.CLEAR_ALL_PED_PROPS, temp_p10);
                Function.Call(Hash.SET_PED_RANDOM_COMPONENT_VARIATION, temp_p10);
                Function.Call(Hash.SET_PED_RANDOM_PROPS, temp_p10);
            }
            if (temp_p11 != null)
            {
                Function.Call(Hash.SET_PED_DEFAULT_COMPONENT_VARIATION, temp_p11);
                Function.Call(Hash.CLEAR_ALL_PED_PROPS, temp_p11);
                Function.Call(Hash.SET_PED_RANDOM_COMPONENT_VARIATION, temp_p11);
                Function.Call(Hash.SET_PED_RANDOM_PROPS, temp_p11);
            }
            if (temp_p12 != null)
            {
                Function.Call(Hash.SET_PED_DEFAULT_COMPONENT_VARIATION, temp_p12);
                Function.Call(Hash.CLEAR_ALL_PED_PROPS, temp_p12);
                Function.Call(Hash.SET_PED_RANDOM_COMPONENT_VARIATION, temp_p12);
                Function.Call(Hash.SET_PED_RANDOM_PROPS, temp_p12);
            }
            if (temp_p13 != null)
            {
                Function.Call(Hash.SET_PED_DEFAULT_COMPONENT_VARIATION, temp_p13);
                Function.Call(Hash.CLEAR_ALL_PED_PROPS, temp_p13);
                Function.Call(Hash.SET_PED_RANDOM_COMPONENT_VARIATION, temp_p13);
                Function.Call(Hash.SET_PED_RANDOM_PROPS, temp_p13);
            }
            if (temp_p14 != null)
            {
                Function.Call(Hash.SET_PED_DEFAULT_COMPONENT_VARIATION, temp_p14);
                Function.Call(Hash.CLEAR_ALL_PED_PROPS, temp_p14);
                Function.Call(Hash.SET_PED_RANDOM_COMPONENT_VARIATION, temp_p14);
                Function.Call(Hash.SET_PED_RANDOM_PROPS, temp_p14);
            }
            if (temp_p15 != null)
            {
                Function.Call(Hash.SET_PED_DEFAULT_COMPONENT_VARIATION, temp_p15);
                Function.Call(Hash.CLEAR_ALL_PED_PROPS, temp_p15);
                Function.Call(Hash.SET_PED_RANDOM_COMPONENT_VARIATION, temp_p15);
                Function.Call(Hash.SET_PED_RANDOM_PROPS, temp_p15);
            }
            if (temp_p16 != null)
            {
                Function.Call(Hash.SET_PED_DEFAULT_COMPONENT_VARIATION, temp_p16);
                Function.Call(Hash.CLEAR_ALL_PED_PROPS, temp_p16);
                Function.Call(Hash.SET_PED_RANDOM_COMPONENT_VARIATION, temp_p16);
                Function.Call(Hash.SET_PED_RANDOM_PROPS, temp_p16);
            }
            if (temp_p17 != null)
            {
                Function.Call(Hash.SET_PED_DEFAULT_COMPONENT_VARIATION, temp_p17);
                Function.Call(Hash.CLEAR_ALL_PED_PROPS, temp_p17);
                Function.Call(Hash.SET_PED_RANDOM_COMPONENT_VARIATION, temp_p17);
                Function.Call(Hash.SET_PED_RANDOM_PROPS, temp_p17);
            }
            if (temp_p18 != null)
            {
                Function.Call(Hash.SET_PED_DEFAULT_COMPONENT_VARIATION, temp_p18);
                Function.Call(Hash.CLEAR_ALL_PED_PROPS, temp_p18);
                Function.Call(Hash.SET_PED_RANDOM_COMPONENT_VARIATION, temp_p18);
                Function.Call(Hash.SET_PED_RANDOM_PROPS, temp_p18);
            }
            if (temp_p19 != null)
            {
                Function.Call(Hash.SET_PED_DEFAULT_COMPONENT_VARIATION, temp_p19);
                Function.Call(Hash.CLEAR_ALL_PED_PROPS, temp_p19);
                Function.Call(Hash.SET_PED_RANDOM_COMPONENT_VARIATION, temp_p19);
                Function.Call(Hash.SET_PED_RANDOM_PROPS, temp_p19);
            }
            if (temp_p20 != null)
            {
                Function.Call(Hash.SET_PED_DEFAULT_COMPONENT_VARIATION, temp_p20);
                Function.Call(Hash.CLEAR_ALL_PED_PROPS, temp_p20);
                Function.Call(Hash.SET_PED_RANDOM_COMPONENT_VARIATION, temp_p20);
                Function.Call(Hash.SET_PED_RANDOM_PROPS, temp_p20);
            }
        }

        if (e.KeyCode == change_driver_model)
        {
            // Swapping the driver model needs the player in a vehicle and an existing chauffeur.
            // The current level (driver_level) is kept and reapplied to the new ped.
            if (Game.Player.Character.IsInVehicle() && fahrer != null)
            {
                // The old driver is deleted first so the driver seat of vehicle is empty for
                // CreatePedOnSeat below.
                fahrer.Delete();
                // Draws a model hash from array_ped at random. One hash appears twice in the
                // table, so that model comes up twice as often as any single entry.
                int index = random_i.Next(array_ped.Length);
                int ped_hash = array_ped[index];
                var mp = new Model(ped_hash);
                // Request asks the game to stream the model, waiting up to 250 ms; a ped is
                // created only when the model exists in the game files and is valid.
                mp.Request(250);
                if (mp.IsInCdImage && mp.IsValid)
                {
                    while (!mp.IsLoaded) Script.Wait(50);
                    // The loop above yields to the game in 50 ms steps until the model is loaded;
                    // the new ped is then created in the driver seat of the vehicle field.
                    fahrer = vehicle.CreatePedOnSeat(VehicleSeat.Driver, mp);
                    Function.Call(Hash.SET_PED_DEFAULT_COMPONENT_VARIATION, fahrer);
                    Function.Call(Hash.CLEAR_ALL_PED_PROPS, fahrer);
                    Function.Call(Hash.SET_PED_RANDOM_COMPONENT_VARIATION, fahrer);
                    Function.Call(Hash.SET_PED_RANDOM_PROPS, fahrer);
                    // Armor, maximum health and health are all 500, the same values given to
                    // companions.
                    fahrer.Armor = 500;
                    fahrer.MaxHealth = 500;
                    fahrer.Health = 500;
                }
                int level_offset = 0;
                if (driver_level > 0) { level_offset = 1; }
                // Level indexes 0 to 3 use the flag value 319; index 4 uses 262444 and shows Crazy
                // Mode. After five set_driver presses driver_level is 5, level_offset 1 and the
                // index 4, so speeds[4] = 50.0 is used with the second value.
                if (driver_level - level_offset <= 3)
                {
                    // driver_level was already raised after the last set_driver press, so
                    // driver_level - level_offset is the index of the level now in use. After the
                    // first press driver_level is 1, and speeds[0] = 8.3 is picked again. At 0 it
                    // stays at index 0.
                    Function.Call(Hash.TASK_VEHICLE_DRIVE_WANDER, fahrer, Game.Player.Character.CurrentVehicle, speeds[driver_level - level_offset], 319);
                }
                else
                {
                    Function.Call(Hash.TASK_VEHICLE_DRIVE_WANDER, fahrer, Game.Player.Character.CurrentVehicle, speeds[driver_level - level_offset], 262444);
                    UI.Notify(" Crazy Mode ");
                }
                // Ability is 1.0 in every case. Aggressiveness is speed / 100 * 2, so 8.3 gives
                // 0.166 and 50.0 gives 1.0; the maximum cruise speed is twice the cruise speed,
                // 16.6 at the first level.
                Function.Call(Hash.SET_DRIVER_ABILITY, fahrer, 1.0f);
                Function.Call(Hash.SET_DRIVER_AGGRESSIVENESS, fahrer, speeds[driver_level - level_offset] / 100 * 2);
                Function.Call(Hash.SET_DRIVE_TASK_CRUISE_SPEED, fahrer, speeds[driver_level - level_offset]);
                Function.Call(Hash.SET_DRIVE_TASK_MAX_CRUISE_SPEED, fahrer, speeds[driver_level - level_offset] * 2);
                int playerGroupId = Function.Call<int>(Hash.GET_PLAYER_GROUP, Game.Player.Character.Handle);   // playergroup holen
                Function.Call(Hash.SET_PED_AS_GROUP_MEMBER, fahrer.Handle, playerGroupId);   //zum Team hinzufügen
                // The replacement driver gets this fixed set of ten weapons with 1000 rounds each,
                // while set_driver gives a driver one random weapon.
                fahrer.Weapons.Give(WeaponHash.AssaultRifle, 1000, true, true);
                fahrer.Weapons.Give(WeaponHash.AssaultShotgun, 1000, true, true);
                fahrer.Weapons.Give(WeaponHash.AssaultSMG, 1000, true, true);
                fahrer.Weapons.Give(WeaponHash.BullpupRifle, 1000, true, true);
                fahrer.Weapons.Give(WeaponHash.GrenadeLauncher, 1000, true, true);
                fahrer.Weapons.Give(WeaponHash.MicroSMG, 1000, true, true);
                fahrer.Weapons.Give(WeaponHash.SawnOffShotgun, 1000, true, true);
                fahrer.Weapons.Give(WeaponHash.SMG, 1000, true, true);
                fahrer.Weapons.Give(WeaponHash.SniperRifle, 1000, true, true);
                fahrer.Weapons.Give(WeaponHash.SNSPistol, 1000, true, true);
            }
        }
        //---------------------------------------------
        //alle Backseats
        //---------------------------------------------
        if (e.KeyCode == call_girls)
        {
            // Fills every passenger seat of the current vehicle with a new armed companion,
            // replacing whoever sat there except the player.
            if (Game.Player.Character.IsInVehicle())
            {
                // PassengerSeats counts the seats besides the driver seat, so i runs over seat
                // numbers 0 to PassengerSeats - 1 and seat -1 is never touched.
                int iPassegierSitze = Game.Player.Character.CurrentVehicle.PassengerSeats;
                for (int i = 0; i < iPassegierSitze; i++)
                {
                    Ped passenger = Function.Call<Ped>(Hash.GET_PED_IN_VEHICLE_SEAT, Game.Player.Character.CurrentVehicle, i);
                    // Any ped but the player in the seat is deleted, whether it was spawned here or
                    // not, so every other passenger seat gets a fresh companion.
                    if (passenger != null && passenger != Game.Player.Character) { passenger.Delete(); }                            //raus mit dir
                    // The seat is checked again after the delete; a seat still holding a ped, such
                    // as the player's own, gets no new companion.
                    if (Function.Call<bool>(Hash.IS_VEHICLE_SEAT_FREE, Game.Player.Character.CurrentVehicle, i))
                    {
                        int index = random_i.Next(array_ped.Length);
                        int ped_hash = array_ped[index];
                        var mp = new Model(ped_hash);
                        mp.Request(250);
                        if (mp.IsInCdImage && mp.IsValid)
                        {
                            while (!mp.IsLoaded) Script.Wait(50);
                            // Creates the companion straight into seat i from the loaded model;
                            // temp_p then refers to it for all the setup below.
                            temp_p = Function.Call<Ped>(Hash.CREATE_PED_INSIDE_VEHICLE, Game.Player.Character.CurrentVehicle, 5, mp, i, true, true);
                        }
                        // Draws the weapon for the switch below: cases 0 to 35 each give one
                        // weapon with 1000 rounds, and any other value gives the pistol.
                        int weapon_select = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 36);

                        switch (weapon_select)  //select Random Weapon
                        {
                            case 0:
                                temp_p.Weapons.Give(WeaponHash.AdvancedRifle, 1000, true, true);
                                break;
                            case 1:
                                temp_p.Weapons.Give(WeaponHash.APPistol, 1000, true, true);
                                break;
                            case 2:
                                temp_p.Weapons.Give(WeaponHash.AssaultRifle, 1000, true, true);
                                break;
                            case 3:
                                temp_p.Weapons.Give(WeaponHash.AssaultShotgun, 1000, true, true);
                                break;
                            case 4:
                                temp_p.Weapons.Give(WeaponHash.AssaultSMG, 1000, true, true);
                                break;
                            case 5:
                                temp_p.Weapons.Give(WeaponHash.BullpupRifle, 1000, true, true);
                                break;
                            case 6:
                                temp_p.Weapons.Give(WeaponHash.BullpupShotgun, 1000, true, true);
                                break;
                            case 7:
                                temp_p.Weapons.Give(WeaponHash.CarbineRifle, 1000, true, true);
                                break;
                            case 8:
                                temp_p.Weapons.Give(WeaponHash.CombatMG, 1000, true, true);
                                break;
                            case 9:
                                temp_p.Weapons.Give(WeaponHash.CombatPDW, 1000, true, true);
                                break;
                            case 10:
                                temp_p.Weapons.Give(WeaponHash.CombatPistol, 1000, true, true);
                                break;
                            case 11:
                                temp_p.Weapons.Give(WeaponHash.GrenadeLauncher, 1000, true, true);
                                break;
                            case 12:
                                temp_p.Weapons.Give(WeaponHash.Gusenberg, 1000, true, true);
                                break;
                            case 13:
                                temp_p.Weapons.Give(WeaponHash.HeavyPistol, 1000, true, true);
                                break;
                            case 14:
                                temp_p.Weapons.Give(WeaponHash.HeavyShotgun, 1000, true, true);
                                break;
                            case 15:
                                temp_p.Weapons.Give(WeaponHash.HeavySniper, 1000, true, true);
                                break;
                            case 16:
                                temp_p.Weapons.Give(WeaponHash.HomingLauncher, 1000, true, true);
                                break;
                            case 17:
                                temp_p.Weapons.Give(WeaponHash.MarksmanPistol, 1000, true, true);
                                break;
                            case 18:
                                temp_p.Weapons.Give(WeaponHash.MarksmanRifle, 1000, true, true);
                                break;
                            case 19:
                                temp_p.Weapons.Give(WeaponHash.MG, 1000, true, true);
                                break;
                            case 20:
                                temp_p.Weapons.Give(WeaponHash.MicroSMG, 1000, true, true);
                                break;
                            case 21:
                                temp_p.Weapons.Give(WeaponHash.Minigun, 1000, true, true);
                                break;
                            case 22:
                                temp_p.Weapons.Give(WeaponHash.Molotov, 1000, true, true);
                                break;
                            case 23:
                                temp_p.Weapons.Give(WeaponHash.Musket, 1000, true, true);
                                break;
                            case 24:
                                temp_p.Weapons.Give(WeaponHash.Pistol, 1000, true, true);
                                break;
                            case 25:
                                temp_p.Weapons.Give(WeaponHash.Pistol50, 1000, true, true);
                                break;
                            case 26:
                                temp_p.Weapons.Give(WeaponHash.PumpShotgun, 1000, true, true);
                                break;
                            case 27:
                                temp_p.Weapons.Give(WeaponHash.Railgun, 1000, true, true);
                                break;
                            case 28:
                                temp_p.Weapons.Give(WeaponHash.RPG, 1000, true, true);
                                break;
                            case 29:
                                temp_p.Weapons.Give(WeaponHash.SawnOffShotgun, 1000, true, true);
                                break;
                            case 30:
                                temp_p.Weapons.Give(WeaponHash.SMG, 1000, true, true);
                                break;
                            case 31:
                                temp_p.Weapons.Give(WeaponHash.SniperRifle, 1000, true, true);
                                break;
                            case 32:
                                temp_p.Weapons.Give(WeaponHash.SNSPistol, 1000, true, true);
                                break;
                            case 33:
                                temp_p.Weapons.Give(WeaponHash.SpecialCarbine, 1000, true, true);
                                break;
                            case 34:
                                temp_p.Weapons.Give(WeaponHash.StunGun, 1000, true, true);
                                break;
                            case 35:
                                temp_p.Weapons.Give(WeaponHash.VintagePistol, 1000, true, true);
                                break;
                            default:
                                temp_p.Weapons.Give(WeaponHash.Pistol, 1000, true, true);
                                break;
                        }
                        int playerGroupId = Function.Call<int>(Hash.GET_PLAYER_GROUP, Game.Player.Character.Handle);   // playergroup holen
                        Function.Call(Hash.SET_PED_AS_GROUP_MEMBER, temp_p.Handle, playerGroupId);   //zum Team hinzufügen
                        Function.Call(Hash.SET_PED_NEVER_LEAVES_GROUP, temp_p.Handle, true); // verlässt die Gruppe nicht

                        // A companion added while the player is in combat is told at once to fight
                        // hated targets within radius 50000; otherwise it only joins the group.
                        if (Game.Player.Character.IsInCombat)
                        {
                            Function.Call(Hash.TASK_COMBAT_HATED_TARGETS_IN_AREA, temp_p, 50000, 0);
                        }
                        // Same outfit re-roll as change_ped_optic, then weapon switching is
                        // allowed and armor and health are set to 500 like the driver's.
                        Function.Call(Hash.SET_PED_DEFAULT_COMPONENT_VARIATION, temp_p);
                        Function.Call(Hash.CLEAR_ALL_PED_PROPS, temp_p);
                        Function.Call(Hash.SET_PED_RANDOM_COMPONENT_VARIATION, temp_p);
                        Function.Call(Hash.SET_PED_RANDOM_PROPS, temp_p);
                        Function.Call(Hash.SET_PED_CAN_SWITCH_WEAPON, temp_p, true);
                        temp_p.Armor = 500;
                        temp_p.MaxHealth = 500;
                        temp_p.Health = 500;
                        // The new companion goes into the slot matching its seat number, so seat 3
                        // fills temp_p3. A ped already in that slot is released with
                        // MarkAsNoLongerNeeded, not deleted, so if it now sits elsewhere it stays
                        // in the world.
                        if (i == 0)
                        {
                            if (temp_p0 != null) { temp_p0.MarkAsNoLongerNeeded(); };
                            temp_p0 = temp_p;
                        }
                        if (i == 1)
                        {
                            if (temp_p1 != null) { temp_p1.MarkAsNoLongerNeeded(); };
                            temp_p1 = temp_p;
                        }
                        if (i == 2)
                        {
                            if (temp_p2 != null) { temp_p2.MarkAsNoLongerNeeded(); };
                            temp_p2 = temp_p;
                        }
                        if (i == 3)
                        {
                            if (temp_p3 != null) { temp_p3.MarkAsNoLongerNeeded(); };
                            temp_p3 = temp_p;
                        }
                        if (i == 4)
                        {
                            if (temp_p4 != null) { temp_p4.MarkAsNoLongerNeeded(); };
                            temp_p4 = temp_p;
                        }
                        if (i == 5)
                        {
                            if (temp_p5 != null) { temp_p5.MarkAsNoLongerNeeded(); };
                            temp_p5 = temp_p;
                        }
                        if (i == 6)
                        {
                            if (temp_p6 != null) { temp_p6.MarkAsNoLongerNeeded(); };
                            temp_p6 = temp_p;
                        }
                        if (i == 7)
                        {
                            if (temp_p7 != null) { temp_p7.MarkAsNoLongerNeeded(); };
                            temp_p7 = temp_p;
                        }
                        if (i == 8)
                        {
                            if (temp_p8 != null) { temp_p8.MarkAsNoLongerNeeded(); };
                            temp_p8 = temp_p;
                        }
                        if (i == 9)
                        {
                            if (temp_p9 != null) { temp_p9.MarkAsNoLongerNeeded(); };
                            temp_p9 = temp_p;
                        }
                        if (i == 10)
                        {
                            if (temp_p10 != null) { temp_p10.MarkAsNoLongerNeeded(); };
                            temp_p10 = temp_p;
                        }
                        if (i == 11)
                        {
                            if (temp_p11 != null) { temp_p11.MarkAsNoLongerNeeded(); };
                            temp_p11 = temp_p;
                        }
                        if (i == 12)
                        {
                            if (temp_p12 != null) { temp_p12.MarkAsNoLongerNeeded(); };
                            temp_p12 = temp_p;
                        }
                        if (i == 13)
                        {
                            if (temp_p13 != null) { temp_p13.MarkAsNoLongerNeeded(); };
                            temp_p13 = temp_p;
                        }
                        if (i == 14)
                        {
                            if (temp_p14 != null) { temp_p14.MarkAsNoLongerNeeded(); };
                            temp_p14 = temp_p;
                        }
                        if (i == 15)
                        {
                            if (temp_p15 != null) { temp_p15.MarkAsNoLongerNeeded(); };
                            temp_p15 = temp_p;
                        }
                        if (i == 16)
                        {
                            if (temp_p16 != null) { temp_p16.MarkAsNoLongerNeeded(); };
                            temp_p16 = temp_p;
                        }
                        if (i == 17)
                        {
                            if (temp_p17 != null) { temp_p17.MarkAsNoLongerNeeded(); };
                            temp_p17 = temp_p;
                        }
                        if (i == 18)
                        {
                            if (temp_p18 != null) { temp_p18.MarkAsNoLongerNeeded(); };
                            temp_p18 = temp_p;
                        }
                        if (i == 19)
                        {
                            if (temp_p19 != null) { temp_p19.MarkAsNoLongerNeeded(); };
                            temp_p19 = temp_p;
                        }
                        if (i == 20)
                        {
                            if (temp_p20 != null) { temp_p20.MarkAsNoLongerNeeded(); };
                            temp_p20 = temp_p;
                        }
                        // Seats above 20 have no slot: the companion is created and set up like
                        // the others, then released at once and not tracked by this script.
                        if (i > 20)
                        {
                            temp_p.MarkAsNoLongerNeeded();   // mehr sind glaub ich net erlaubt in der liste sonst seht
                        }
                    }
                }
            }
        }
        //---------------------------------------------
        //alle Backseats tschüss
        //---------------------------------------------
        if (e.KeyCode == go_away)
        {
            // The driver's tasks are cleared and it is warped into seat -1 of vehicle before being
            // told to leave, so it steps out from the driver seat wherever it sat before.
            if (fahrer != null)
            {
                fahrer.Task.ClearAll();
                Script.Wait(10);
                Function.Call(Hash.TASK_WARP_PED_INTO_VEHICLE, fahrer, vehicle, -1);
                if (fahrer.IsInVehicle())
                {
                    fahrer.Task.LeaveVehicle();
                }
                // The driver is then given phone and wander tasks, loses all weapons and is
                // released to the game; companions below keep their weapons.
                fahrer.Task.UseMobilePhone();
                fahrer.Task.WanderAround();
                fahrer.Weapons.RemoveAll();
                fahrer.MarkAsNoLongerNeeded();
            }
            // Companions in every slot get the never-leave flag turned off, leave the vehicle if
            // inside, get phone and wander tasks and are released.
            Ped[] actions = { temp_p0, temp_p1, temp_p2, temp_p3, temp_p4, temp_p5, temp_p6, temp_p7, temp_p8, temp_p9, temp_p10, temp_p11, temp_p12, temp_p13, temp_p14, temp_p15, temp_p16, temp_p17, temp_p18, temp_p19, temp_p20 };
            for (int i = 0; i < actions.Length; i++)
            {
                if (actions[i] != null)
                {
                    Function.Call(Hash.SET_PED_NEVER_LEAVES_GROUP, actions[i].Handle, false);
                    if (actions[i].IsInVehicle())
                    {
                        actions[i].Task.LeaveVehicle();
                    }
                    actions[i].Task.UseMobilePhone();
                    actions[i].Task.WanderAround();
                    actions[i].MarkAsNoLongerNeeded();
                    // A 10 ms pause follows each companion handled, so a full set of 21 adds at
                    // least 210 ms to this key press.
                    Script.Wait(10);
                }
            }
            // All references are cleared whether or not the ped was handled above, so onTick no
            // longer checks or releases any of these peds.
            fahrer = null;
            temp_p0 = null;
            temp_p1 = null;
            temp_p2 = null;
            temp_p3 = null;
            temp_p4 = null;
            temp_p5 = null;
            temp_p6 = null;
            temp_p7 = null;
            temp_p8 = null;
            temp_p9 = null;
            temp_p10 = null;
            temp_p11 = null;
            temp_p12 = null;
            temp_p13 = null;
            temp_p14 = null;
            temp_p15 = null;
            temp_p16 = null;
            temp_p17 = null;
            temp_p18 = null;
            temp_p19 = null;
            temp_p20 = null;
            // seat_index is not reset here, so it still names the player's seat for the next
            // change_seat or set_driver press.
            driver_level = 0;
            UI.Notify(" bodyguards are now free! ");
        }
        // Moves the player one seat forward in the order -1, 0, 1 … up to the last passenger seat,
        // then back to -1.
        if (e.KeyCode == change_seat && Game.Player.Character.IsInVehicle())
        {
            // maxSeats is the highest passenger seat number: a car with 3 passenger seats gives 2.
            int maxSeats = Function.Call<int>(Hash.GET_VEHICLE_MAX_NUMBER_OF_PASSENGERS, Game.Player.Character.CurrentVehicle)-1;
            seat_index = seat_index + 1;
            // With maxSeats 2, seat_index goes -1, 0, 1, 2, and from 3 it wraps back to -1.
            if (seat_index > maxSeats) { seat_index = -1; }
            // A free target seat simply takes the player.
            if (Function.Call<bool>(Hash.IS_VEHICLE_SEAT_FREE, Game.Player.Character.CurrentVehicle, seat_index))
            {
                Function.Call(Hash.TASK_WARP_PED_INTO_VEHICLE, Game.Player.Character, vehicle, seat_index);
            }
            else
            {
                // With the target seat taken, the driver and companions are searched for the ped
                // sitting there. An occupant that is none of them is left in place and the player
                // does not move.
                Ped[] actions = { fahrer, temp_p0, temp_p1, temp_p2, temp_p3, temp_p4, temp_p5, temp_p6, temp_p7, temp_p8, temp_p9, temp_p10, temp_p11, temp_p12, temp_p13, temp_p14, temp_p15, temp_p16, temp_p17, temp_p18, temp_p19, temp_p20 };
                for (int i = 0; i < actions.Length; i++)
                {
                    if (Function.Call<Ped>(Hash.GET_PED_IN_VEHICLE_SEAT, Game.Player.Character.CurrentVehicle, seat_index) == actions[i])
                    {
                        // The tracked occupant is lifted to height 30 at the same X and Y, the
                        // player is warped into its seat, and the occupant is then put into the
                        // seat the player came from.
                        Vector3 position = actions[i].Position;
                        Vector3 updatepos = new Vector3(position.X, position.Y, 30);
                        actions[i].Position = updatepos;
                        Script.Wait(10);
                        Function.Call(Hash.TASK_WARP_PED_INTO_VEHICLE, Game.Player.Character, vehicle, seat_index);
                        Script.Wait(10);
                        // A wrap to -1 means the player left seat maxSeats, so the occupant of
                        // seat -1 goes there.
                        if (seat_index == -1)
                        {
                            Function.Call(Hash.TASK_WARP_PED_INTO_VEHICLE, actions[i], vehicle, maxSeats);
                        }
                        else
                        {
                            // Otherwise the player came from seat_index - 1 and the occupant is
                            // warped there.
                            Function.Call(Hash.TASK_WARP_PED_INTO_VEHICLE, actions[i], vehicle, seat_index - 1);
                            // When that seat is -1 the occupant becomes the new driver: fahrer and
                            // actions[0] point to it, and actions[i] receives the old fahrer, so
                            // the write-back below places the old driver in that companion slot.
                            if (seat_index - 1 == -1) { 
                                Ped temp_p21 = fahrer;
                                Script.Wait(10);
                                fahrer = actions[i];
                                actions[0] = actions[i];
                                Script.Wait(10);
                                actions[i] = temp_p21;
                                Script.Wait(10);
                                int playerGroupId = Function.Call<int>(Hash.GET_PLAYER_GROUP, Game.Player.Character.Handle);   // playergroup holen
                                // The previous driver, where there was one, loses its driving task and
                                // gets the same group, health and weapon setup as a spawned companion.
                                if (actions[i] != null)
                                {
                                    actions[i].Task.ClearAll();
                                    Function.Call(Hash.SET_PED_AS_GROUP_MEMBER, actions[i].Handle, playerGroupId);   //zum Team hinzufügen
                                    Function.Call(Hash.SET_PED_NEVER_LEAVES_GROUP, actions[i].Handle, true); // verlässt die Gruppe nicht
                                    if (Game.Player.Character.IsInCombat)
                                    {
                                        Function.Call(Hash.TASK_COMBAT_HATED_TARGETS_IN_AREA, actions[i], 50000, 0);
                                    }
                                    Function.Call(Hash.SET_PED_CAN_SWITCH_WEAPON, actions[i], true);
                                    actions[i].Armor = 500;
                                    actions[i].MaxHealth = 500;
                                    actions[i].Health = 500;
                                    // The previous driver draws one weapon from the same 36-case
                                    // table as new companions.
                                    int weapon_select = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 36);

                                    switch (weapon_select)  //select Random Weapon
                                    {
                                        case 0:
                                            actions[i].Weapons.Give(WeaponHash.AdvancedRifle, 1000, true, true);
                                            break;
                                        case 1:
                                            actions[i].Weapons.Give(WeaponHash.APPistol, 1000, true, true);
                                            break;
                                        case 2:
                                            actions[i].Weapons.Give(WeaponHash.AssaultRifle, 1000, true, true);
                                            break;
                                        case 3:
                                            actions[i].Weapons.Give(WeaponHash.AssaultShotgun, 1000, true, true);
                                            break;
                                        case 4:
                                            actions[i].Weapons.Give(WeaponHash.AssaultSMG, 1000, true, true);
                                            break;
                                        case 5:
                                            actions[i].Weapons.Give(WeaponHash.BullpupRifle, 1000, true, true);
                                            break;
                                        case 6:
                                            actions[i].Weapons.Give(WeaponHash.BullpupShotgun, 1000, true, true);
                                            break;
                                        case 7:
                                            actions[i].Weapons.Give(WeaponHash.CarbineRifle, 1000, true, true);
                                            break;
                                        case 8:
                                            actions[i].Weapons.Give(WeaponHash.CombatMG, 1000, true, true);
                                            break;
                                        case 9:
                                            actions[i].Weapons.Give(WeaponHash.CombatPDW, 1000, true, true);
                                            break;
                                        case 10:
                                            actions[i].Weapons.Give(WeaponHash.CombatPistol, 1000, true, true);
                                            break;
                                        case 11:
                                            actions[i].Weapons.Give(WeaponHash.GrenadeLauncher, 1000, true, true);
                                            break;
                                        case 12:
                                            actions[i].Weapons.Give(WeaponHash.Gusenberg, 1000, true, true);
                                            break;
                                        case 13:
                                            actions[i].Weapons.Give(WeaponHash.HeavyPistol, 1000, true, true);
                                            break;
                                        case 14:
                                            actions[i].Weapons.Give(WeaponHash.HeavyShotgun, 1000, true, true);
                                            break;
                                        case 15:
                                            actions[i].Weapons.Give(WeaponHash.HeavySniper, 1000, true, true);
                                            break;
                                        case 16:
                                            actions[i].Weapons.Give(WeaponHash.HomingLauncher, 1000, true, true);
                                            break;
                                        case 17:
                                            actions[i].Weapons.Give(WeaponHash.MarksmanPistol, 1000, true, true);
                                            break;
                                        case 18:
                                            actions[i].Weapons.Give(WeaponHash.MarksmanRifle, 1000, true, true);
                                            break;
                                        case 19:
                                            actions[i].Weapons.Give(WeaponHash.MG, 1000, true, true);
                                            break;
                                        case 20:
                                            actions[i].Weapons.Give(WeaponHash.MicroSMG, 1000, true, true);
                                            break;
                                        case 21:
                                            actions[i].Weapons.Give(WeaponHash.Minigun, 1000, true, true);
                                            break;
                                        case 22:
                                            actions[i].Weapons.Give(WeaponHash.Molotov, 1000, true, true);
                                            break;
                                        case 23:
                                            actions[i].Weapons.Give(WeaponHash.Musket, 1000, true, true);
                                            break;
                                        case 24:
                                            actions[i].Weapons.Give(WeaponHash.Pistol, 1000, true, true);
                                            break;
                                        case 25:
                                            actions[i].Weapons.Give(WeaponHash.Pistol50, 1000, true, true);
                                            break;
                                        case 26:
                                            actions[i].Weapons.Give(WeaponHash.PumpShotgun, 1000, true, true);
                                            break;
                                        case 27:
                                            actions[i].Weapons.Give(WeaponHash.Railgun, 1000, true, true);
                                            break;
                                        case 28:
                                            actions[i].Weapons.Give(WeaponHash.RPG, 1000, true, true);
                                            break;
                                        case 29:
                                            actions[i].Weapons.Give(WeaponHash.SawnOffShotgun, 1000, true, true);
                                            break;
                                        case 30:
                                            actions[i].Weapons.Give(WeaponHash.SMG, 1000, true, true);
                                            break;
                                        case 31:
                                            actions[i].Weapons.Give(WeaponHash.SniperRifle, 1000, true, true);
                                            break;
                                        case 32:
                                            actions[i].Weapons.Give(WeaponHash.SNSPistol, 1000, true, true);
                                            break;
                                        case 33:
                                            actions[i].Weapons.Give(WeaponHash.SpecialCarbine, 1000, true, true);
                                            break;
                                        case 34:
                                            actions[i].Weapons.Give(WeaponHash.StunGun, 1000, true, true);
                                            break;
                                        case 35:
                                            actions[i].Weapons.Give(WeaponHash.VintagePistol, 1000, true, true);
                                            break;
                                        default:
                                            actions[i].Weapons.Give(WeaponHash.Pistol, 1000, true, true);
                                            break;
                                    }
                                }

                                // The new driver's tasks are cleared and it gets the drive task of
                                // the current level with the same offset rule as
                                // change_driver_model; here the index 4 level shows no Crazy Mode
                                // notice.
                                fahrer.Task.ClearAll();
                                Script.Wait(10);
                                // Same level index as in change_driver_model: one less than
                                // driver_level once a level is active.
                                int level_offset = 0;
                                if (driver_level > 0) { level_offset = 1; }
                                if (driver_level - level_offset <= 3)
                                {
                                    Function.Call(Hash.TASK_VEHICLE_DRIVE_WANDER, fahrer, Game.Player.Character.CurrentVehicle, speeds[driver_level-level_offset], 319);
                                }
                                else
                                {
                                    Function.Call(Hash.TASK_VEHICLE_DRIVE_WANDER, fahrer, Game.Player.Character.CurrentVehicle, speeds[driver_level-level_offset], 262444);
                                }
                                // Ability, aggressiveness and speeds follow the same rule as the
                                // other drive tasks, and the new driver joins the player's group
                                // with the never-leave flag.
                                Function.Call(Hash.SET_DRIVER_ABILITY, fahrer, 1.0f);
                                Function.Call(Hash.SET_DRIVER_AGGRESSIVENESS, fahrer, speeds[driver_level-level_offset] / 100 * 2);
                                Function.Call(Hash.SET_DRIVE_TASK_CRUISE_SPEED, fahrer, speeds[driver_level-level_offset]);
                                Function.Call(Hash.SET_DRIVE_TASK_MAX_CRUISE_SPEED, fahrer, speeds[driver_level-level_offset] * 2);
                                Function.Call(Hash.SET_PED_AS_GROUP_MEMBER, fahrer.Handle, playerGroupId);   //zum Team hinzufügen
                                Function.Call(Hash.SET_PED_NEVER_LEAVES_GROUP, fahrer.Handle, true); // verlässt die Gruppe nicht
                            }
                        }
                    }
                }
                // Writes the array back one to one, so a swap made through actions[0] and
                // actions[i] lands in fahrer and the matching temp_p slot.
                fahrer = actions[0];
                temp_p0 = actions[1];
                temp_p1 = actions[2];
                temp_p2 = actions[3];
                temp_p3 = actions[4];
                temp_p4 = actions[5];
                temp_p5 = actions[6];
                temp_p6 = actions[7];
                temp_p7 = actions[8];
                temp_p8 = actions[9];
                temp_p9 = actions[10];
                temp_p10 = actions[11];
                temp_p11 = actions[12];
                temp_p12 = actions[13];
                temp_p13 = actions[14];
                temp_p14 = actions[15];
                temp_p15 = actions[16];
                temp_p16 = actions[17];
                temp_p17 = actions[18];
                temp_p18 = actions[19];
                temp_p19 = actions[20];
                temp_p20 = actions[21];
            }
            // Shows the seat counted from 0 for the driver seat: seat_index -1 shows 'seat 0' and
            // seat_index 0 shows 'seat 1'.
            UI.Notify("seat " + (seat_index+1));
        }

        //---------------------------------------------
        //fahrer setzten
        //---------------------------------------------
        if (e.KeyCode == set_driver && Game.Player.Character.IsInVehicle())
        {
            // While driver_level is below 5, each press moves the player to a passenger seat if
            // needed, gets a driver into seat -1 and gives it the next speed level; maxSeats is
            // the highest passenger seat number, as in change_seat.
            int maxSeats = Function.Call<int>(Hash.GET_VEHICLE_MAX_NUMBER_OF_PASSENGERS, Game.Player.Character.CurrentVehicle)-1;
            // backseat holds the occupant of seat -1 before anything moves; the level 5 branch
            // seats it where the player was.
            Ped backseat = Function.Call<Ped>(Hash.GET_PED_IN_VEHICLE_SEAT, Game.Player.Character.CurrentVehicle, -1);            
            // driver_level == 5 means all five levels have been used. This press returns the player
            // to the driver seat and resets the level to 0.
            if(driver_level == 5)
            {
                // Same hand-back as reset_player, but without group setup and without shifting the
                // driver into the companion list, so fahrer keeps its reference.
                if (Function.Call<bool>(Hash.IS_VEHICLE_SEAT_FREE, Game.Player.Character.CurrentVehicle, -1) && seat_index > -1)
                {
                    Function.Call(Hash.TASK_WARP_PED_INTO_VEHICLE, Game.Player.Character, vehicle, -1);
                    seat_index = -1;
                    Script.Wait(10);
                }
                if (!Function.Call<bool>(Hash.IS_VEHICLE_SEAT_FREE, Game.Player.Character.CurrentVehicle, -1) && seat_index > -1)
                {
                    Vector3 position = backseat.Position;
                    Vector3 updatepos = new Vector3(position.X, position.Y, 30);
                    backseat.Position = updatepos;
                    Script.Wait(10);
                    Function.Call(Hash.TASK_WARP_PED_INTO_VEHICLE, Game.Player.Character, vehicle, -1);
                    Script.Wait(10);
                    Function.Call(Hash.TASK_WARP_PED_INTO_VEHICLE, backseat, vehicle, seat_index);
                    seat_index = -1;
                    Script.Wait(10);
                }
                driver_level = 0;
                UI.Notify(" Players turn ");
            }
            else
            {
                // A player found in seat -1 has seat_index forced to -1, so the search for a
                // passenger seat runs.
                if (Function.Call<Ped>(Hash.GET_PED_IN_VEHICLE_SEAT, Game.Player.Character.CurrentVehicle, -1) == Game.Player.Character)
                {
                    seat_index = -1;
                }
                if (seat_index == -1)
                {
                    // The loop runs up to maxSeats, so every passenger seat can be chosen. Once
                    // seat_index is set, the check on seat_index == -1 keeps later free seats from
                    // being used.
                    for (int i = 0; i <= maxSeats; i++)
                    {
                        // Picks the lowest-numbered free passenger seat; if seat 0 is free the
                        // player lands there and 'one hit' is shown once, since the later seats
                        // fail the seat_index test.
                        if (Function.Call<bool>(Hash.IS_VEHICLE_SEAT_FREE, Game.Player.Character.CurrentVehicle, i) && seat_index == -1)
                        {
                            Function.Call(Hash.TASK_WARP_PED_INTO_VEHICLE, Game.Player.Character, vehicle, i);
                            seat_index = i;
                            UI.Notify("one hit");
                            Script.Wait(50);
                        }
                    }
                }
                // With no free passenger seat, whoever sits in seat 0 is deleted to make room for
                // the player, unless the player already sits there.
                if (seat_index == -1)
                {
                    backseat = Function.Call<Ped>(Hash.GET_PED_IN_VEHICLE_SEAT, Game.Player.Character.CurrentVehicle, 0);
                    if (backseat != Game.Player.Character) { backseat.Delete(); }
                    Script.Wait(10);
                    // After the occupant of seat 0 is deleted the player is warped in, and
                    // seat_index records seat 0.
                    Function.Call(Hash.TASK_WARP_PED_INTO_VEHICLE, Game.Player.Character, vehicle, 0);
                    Script.Wait(10);
                    seat_index = 0;
                }
                // After the moves, an empty seat -1 gets a new random driver, created the same way
                // as in change_driver_model.
                if (Function.Call<bool>(Hash.IS_VEHICLE_SEAT_FREE, Game.Player.Character.CurrentVehicle, -1))
                {
                    int index = random_i.Next(array_ped.Length);
                    int ped_hash = array_ped[index];
                    var mp = new Model(ped_hash);
                    mp.Request(250);
                    if (mp.IsInCdImage && mp.IsValid)
                    {
                        while (!mp.IsLoaded) Script.Wait(50);
                        fahrer = vehicle.CreatePedOnSeat(VehicleSeat.Driver, mp);
                        Function.Call(Hash.SET_PED_DEFAULT_COMPONENT_VARIATION, fahrer);
                        Function.Call(Hash.CLEAR_ALL_PED_PROPS, fahrer);
                        Function.Call(Hash.SET_PED_RANDOM_COMPONENT_VARIATION, fahrer);
                        Function.Call(Hash.SET_PED_RANDOM_PROPS, fahrer);
                        fahrer.Armor = 500;
                        fahrer.MaxHealth = 500;
                        fahrer.Health = 500;
                    }
                    
                }
                else
                {
                    // An occupant of seat -1 other than the player is taken as the driver, so
                    // presses after the first keep the same ped and only change its task.
                    if(Function.Call<Ped>(Hash.GET_PED_IN_VEHICLE_SEAT, Game.Player.Character.CurrentVehicle, -1) != Game.Player.Character)
                    {
                        fahrer = Function.Call<Ped>(Hash.GET_PED_IN_VEHICLE_SEAT, Game.Player.Character.CurrentVehicle, -1);
                    }
                    else
                    {
                        // If the player still holds seat -1, fahrer keeps whatever value it had
                        // before this press.
                        UI.Notify("ganz große scheiße!");
                    }
                }

                // driver_level is not raised yet at this point, so it is the index of the new level
                // (0..4).
                if (driver_level <= 3)
                {
                    // Level indexes 0 to 3 use 319, index 4 uses 262444 with the Crazy Mode
                    // notice. Over five presses the cruise speed steps through 8.3, 13.9, 27.7,
                    // 33.3 and 50.0.
                    Function.Call(Hash.TASK_VEHICLE_DRIVE_WANDER, fahrer, Game.Player.Character.CurrentVehicle, speeds[driver_level], 319);
                }
                else
                {
                    Function.Call(Hash.TASK_VEHICLE_DRIVE_WANDER, fahrer, Game.Player.Character.CurrentVehicle, speeds[driver_level], 262444);
                    UI.Notify(" Crazy Mode ");
                }
                // On the third press aggressiveness is 27.7 / 100 * 2 = 0.554 and the maximum
                // cruise speed 55.4.
                Function.Call(Hash.SET_DRIVER_ABILITY, fahrer, 1.0f);
                Function.Call(Hash.SET_DRIVER_AGGRESSIVENESS, fahrer, speeds[driver_level] / 100 * 2);
                Function.Call(Hash.SET_DRIVE_TASK_CRUISE_SPEED, fahrer, speeds[driver_level]);
                Function.Call(Hash.SET_DRIVE_TASK_MAX_CRUISE_SPEED, fahrer, speeds[driver_level] * 2);
                // The level is announced as driver_level + 1 before the increment. The first press
                // shows "1 / 5" and drives at speeds[0].
                UI.Notify((driver_level+1) + " / 5");
                // After this line driver_level counts the presses already made, 1 to 5. The sixth
                // press finds 5 in the branch above and hands the wheel back instead of indexing
                // past speeds.
                driver_level = driver_level + 1;
                int playerGroupId = Function.Call<int>(Hash.GET_PLAYER_GROUP, Game.Player.Character.Handle);   // playergroup holen
                Function.Call(Hash.SET_PED_AS_GROUP_MEMBER, fahrer.Handle, playerGroupId);   //zum Team hinzufügen
                Function.Call(Hash.SET_PED_NEVER_LEAVES_GROUP, fahrer.Handle, true); // verlässt die Gruppe nicht
                // A weapon is drawn on every press, so a driver kept across presses collects one
                // more weapon each time.
                int weapon_select = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 36);

                switch (weapon_select)  //select Random Weapon
                {
                    case 0:
                        fahrer.Weapons.Give(WeaponHash.AdvancedRifle, 1000, true, true);
                        break;
                    case 1:
                        fahrer.Weapons.Give(WeaponHash.APPistol, 1000, true, true);
                        break;
                    case 2:
                        fahrer.Weapons.Give(WeaponHash.AssaultRifle, 1000, true, true);
                        break;
                    case 3:
                        fahrer.Weapons.Give(WeaponHash.AssaultShotgun, 1000, true, true);
                        break;
                    case 4:
                        fahrer.Weapons.Give(WeaponHash.AssaultSMG, 1000, true, true);
                        break;
                    case 5:
                        fahrer.Weapons.Give(WeaponHash.BullpupRifle, 1000, true, true);
                        break;
                    case 6:
                        fahrer.Weapons.Give(WeaponHash.BullpupShotgun, 1000, true, true);
                        break;
                    case 7:
                        fahrer.Weapons.Give(WeaponHash.CarbineRifle, 1000, true, true);
                        break;
                    case 8:
                        fahrer.Weapons.Give(WeaponHash.CombatMG, 1000, true, true);
                        break;
                    case 9:
                        fahrer.Weapons.Give(WeaponHash.CombatPDW, 1000, true, true);
                        break;
                    case 10:
                        fahrer.Weapons.Give(WeaponHash.CombatPistol, 1000, true, true);
                        break;
                    case 11:
                        fahrer.Weapons.Give(WeaponHash.GrenadeLauncher, 1000, true, true);
                        break;
                    case 12:
                        fahrer.Weapons.Give(WeaponHash.Gusenberg, 1000, true, true);
                        break;
                    case 13:
                        fahrer.Weapons.Give(WeaponHash.HeavyPistol, 1000, true, true);
                        break;
                    case 14:
                        fahrer.Weapons.Give(WeaponHash.HeavyShotgun, 1000, true, true);
                        break;
                    case 15:
                        fahrer.Weapons.Give(WeaponHash.HeavySniper, 1000, true, true);
                        break;
                    case 16:
                        fahrer.Weapons.Give(WeaponHash.HomingLauncher, 1000, true, true);
                        break;
                    case 17:
                        fahrer.Weapons.Give(WeaponHash.MarksmanPistol, 1000, true, true);
                        break;
                    case 18:
                        fahrer.Weapons.Give(WeaponHash.MarksmanRifle, 1000, true, true);
                        break;
                    case 19:
                        fahrer.Weapons.Give(WeaponHash.MG, 1000, true, true);
                        break;
                    case 20:
                        fahrer.Weapons.Give(WeaponHash.MicroSMG, 1000, true, true);
                        break;
                    case 21:
                        fahrer.Weapons.Give(WeaponHash.Minigun, 1000, true, true);
                        break;
                    case 22:
                        fahrer.Weapons.Give(WeaponHash.Molotov, 1000, true, true);
                        break;
                    case 23:
                        fahrer.Weapons.Give(WeaponHash.Musket, 1000, true, true);
                        break;
                    case 24:
                        fahrer.Weapons.Give(WeaponHash.Pistol, 1000, true, true);
                        break;
                    case 25:
                        fahrer.Weapons.Give(WeaponHash.Pistol50, 1000, true, true);
                        break;
                    case 26:
                        fahrer.Weapons.Give(WeaponHash.PumpShotgun, 1000, true, true);
                        break;
                    case 27:
                        fahrer.Weapons.Give(WeaponHash.Railgun, 1000, true, true);
                        break;
                    case 28:
                        fahrer.Weapons.Give(WeaponHash.RPG, 1000, true, true);
                        break;
                    case 29:
                        fahrer.Weapons.Give(WeaponHash.SawnOffShotgun, 1000, true, true);
                        break;
                    case 30:
                        fahrer.Weapons.Give(WeaponHash.SMG, 1000, true, true);
                        break;
                    case 31:
                        fahrer.Weapons.Give(WeaponHash.SniperRifle, 1000, true, true);
                        break;
                    case 32:
                        fahrer.Weapons.Give(WeaponHash.SNSPistol, 1000, true, true);
                        break;
                    case 33:
                        fahrer.Weapons.Give(WeaponHash.SpecialCarbine, 1000, true, true);
                        break;
                    case 34:
                        fahrer.Weapons.Give(WeaponHash.StunGun, 1000, true, true);
                        break;
                    case 35:
                        fahrer.Weapons.Give(WeaponHash.VintagePistol, 1000, true, true);
                        break;
                    default:
                        fahrer.Weapons.Give(WeaponHash.Pistol, 1000, true, true);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Runs every game tick. With the player on foot it turns the driver into a companion and
    /// resets the level and seat; it then drops references to dead peds and releases companions
    /// that are nearly dead or far from the player.
    /// </summary>
    public void onTick(object sender, EventArgs e)
    {
        // Player on foot with a driver still tracked: the driver is brought out to follow on foot.
        if (!Game.Player.Character.IsInVehicle() && fahrer != null)
        {
            // A driver still in a vehicle is warped to seat -1 of the vehicle it is in and told to
            // leave; a driver already outside is told to run to the player's position.
            if (fahrer.IsInVehicle())
            {
                fahrer.Task.ClearAll();
                Vehicle v = Function.Call<Vehicle>(Hash.GET_VEHICLE_PED_IS_IN, fahrer, false);
                Function.Call(Hash.TASK_WARP_PED_INTO_VEHICLE, fahrer, v, -1);
                fahrer.Task.LeaveVehicle();
            }
            else
            {
                fahrer.Task.ClearAll();
                fahrer.Task.RunTo(Game.Player.Character.Position, true);
            }
            // After a 10 ms pause the driver rejoins the player's group with the never-leave flag.
            Script.Wait(10);
            int playerGroupId = Function.Call<int>(Hash.GET_PLAYER_GROUP, Game.Player.Character.Handle);   // playergroup holen
            Function.Call(Hash.SET_PED_AS_GROUP_MEMBER, fahrer.Handle, playerGroupId);   //zum Team hinzufügen
            Function.Call(Hash.SET_PED_NEVER_LEAVES_GROUP, fahrer.Handle, true); // verlässt die Gruppe nicht
            // Same one-step shift as reset_player: the driver moves to temp_p0, each companion
            // moves up a slot, and the ped that held temp_p20 is deleted.
            Ped[] actions = { fahrer, temp_p0, temp_p1, temp_p2, temp_p3, temp_p4, temp_p5, temp_p6, temp_p7, temp_p8, temp_p9, temp_p10, temp_p11, temp_p12, temp_p13, temp_p14, temp_p15, temp_p16, temp_p17, temp_p18, temp_p19, temp_p20};
            temp_p0 = actions[0];
            temp_p1 = actions[1];
            temp_p2 = actions[2];
            temp_p3 = actions[3];
            temp_p4 = actions[4];
            temp_p5 = actions[5];
            temp_p6 = actions[6];
            temp_p7 = actions[7];
            temp_p8 = actions[8];
            temp_p9 = actions[9];
            temp_p10 = actions[10];
            temp_p11 = actions[11];
            temp_p12 = actions[12];
            temp_p13 = actions[13];
            temp_p14 = actions[14];
            temp_p15 = actions[15];
            temp_p16 = actions[16];
            temp_p17 = actions[17];
            temp_p18 = actions[18];
            temp_p19 = actions[19];
            temp_p20 = actions[20];
            // Clearing fahrer keeps this block from running again until a new driver is set.
            fahrer = null;
            if(actions[21] != null) { actions[21].Delete(); }
            driver_level = 0;
            seat_index = -1;
        }
        // Resets level and seat whenever the player is on foot, even with no driver tracked, so
        // the next set_driver press starts at '1 / 5'.
        if (!Game.Player.Character.IsInVehicle() && driver_level > 0)
        {
            driver_level = 0;
            seat_index = -1;
        }
        // Dead peds are dropped from their slots, so later checks and key handlers skip them.
        if (fahrer != null)
        {
            if (!fahrer.IsAlive)
            {
                fahrer = null;
            }
        }
        // The same check repeats for each companion slot in order.
        if (temp_p0 != null)
        {
            if (!temp_p0.IsAlive)
            {
                temp_p0 = null;
            }
        }
        if (temp_p1 != null)
        {
            if (!temp_p1.IsAlive)
            {
                temp_p1 = null;
            }
        }
        if (temp_p2 != null)
        {
            if (!temp_p2.IsAlive)
            {
                temp_p2 = null;
            }
        }
        if (temp_p3 != null)
        {
            if (!temp_p3.IsAlive)
            {
                temp_p3 = null;
            }
        }
        if (temp_p4 != null)
        {
            if (!temp_p4.IsAlive)
            {
                temp_p4 = null;
            }
        }
        if (temp_p5 != null)
        {
            if (!temp_p5.IsAlive)
            {
                temp_p5 = null;
            }
        }
        if (temp_p6 != null)
        {
            if (!temp_p6.IsAlive)
            {
                temp_p6 = null;
            }
        }
        if (temp_p7 != null)
        {
            if (!temp_p7.IsAlive)
            {
                temp_p7 = null;
            }
        }
        if (temp_p8 != null)
        {
            if (!temp_p8.IsAlive)
            {
                temp_p8 = null;
            }
        }
        if (temp_p9 != null)
        {
            if (!temp_p9.IsAlive)
            {
                temp_p9 = null;
            }
        }
        if (temp_p10 != null)
        {
            if (!temp_p10.IsAlive)
            {
                temp_p10 = null;
            }
        }
        if (temp_p11 != null)
        {
            if (!temp_p11.IsAlive)
            {
                temp_p11 = null;
            }
        }
        if (temp_p12 != null)
        {
            if (!temp_p12.IsAlive)
            {
                temp_p12 = null;
            }
        }
        if (temp_p13 != null)
        {
            if (!temp_p13.IsAlive)
            {
                temp_p13 = null;
            }
        }
        if (temp_p14 != null)
        {
            if (!temp_p14.IsAlive)
            {
                temp_p14 = null;
            }
        }
        if (temp_p15 != null)
        {
            if (!temp_p15.IsAlive)
            {
                temp_p15 = null;
            }
        }
        if (temp_p16 != null)
        {
            if (!temp_p16.IsAlive)
            {
                temp_p16 = null;
            }
        }
        if (temp_p17 != null)
        {
            if (!temp_p17.IsAlive)
            {
                temp_p17 = null;
            }
        }
        if (temp_p18 != null)
        {
            if (!temp_p18.IsAlive)
            {
                temp_p18 = null;
            }
        }
        if (temp_p19 != null)
        {
            if (!temp_p19.IsAlive)
            {
                temp_p19 = null;
            }
        }
        if (temp_p20 != null)
        {
            if (!temp_p20.IsAlive)
            {
                temp_p20 = null;
            }
        }
        // For each remaining companion the distance to the player comes from the game's distance
        // native with the Z axis included.
        if (temp_p0 != null)
        {
            Vector3 chpos = Game.Player.Character.Position;
            Vector3 ppos = temp_p0.Position;
            float entfernung = Function.Call<float>(Hash.GET_DISTANCE_BETWEEN_COORDS, ppos.X, ppos.Y, ppos.Z, chpos.X, chpos.Y, chpos.Z, true);
            // A companion below 10 health or more than 500 units away is marked as no longer
            // needed, which lets the game remove it. The slot keeps its reference, so the mark is
            // repeated on every tick while the condition holds.
            if (temp_p0.Health < 10 || entfernung > 500)
            {
                temp_p0.MarkAsNoLongerNeeded();
            }
        }
        // Same release rule for temp_p1 and each later slot.
        if (temp_p1 != null)
        {
            Vector3 chpos = Game.Player.Character.Position;
            Vector3 ppos = temp_p1.Position;
            float entfernung = Function.Call<float>(Hash.GET_DISTANCE_BETWEEN_COORDS, ppos.X, ppos.Y, ppos.Z, chpos.X, chpos.Y, chpos.Z, true);
            if (temp_p1.Health < 10 || entfernung > 500)
            {
                temp_p1.MarkAsNoLongerNeeded();
            }
        }
        if (temp_p2 != null)
        {
            Vector3 chpos = Game.Player.Character.Position;
            Vector3 ppos = temp_p2.Position;
            float entfernung = Function.Call<float>(Hash.GET_DISTANCE_BETWEEN_COORDS, ppos.X, ppos.Y, ppos.Z, chpos.X, chpos.Y, chpos.Z, true);
            if (temp_p2.Health < 10 || entfernung > 500)
            {
                temp_p2.MarkAsNoLongerNeeded();
            }
        }
        if (temp_p3 != null)
        {
            Vector3 chpos = Game.Player.Character.Position;
            Vector3 ppos = temp_p3.Position;
            float entfernung = Function.Call<float>(Hash.GET_DISTANCE_BETWEEN_COORDS, ppos.X, ppos.Y, ppos.Z, chpos.X, chpos.Y, chpos.Z, true);
            if (temp_p3.Health < 10 || entfernung > 500)
            {
                temp_p3.MarkAsNoLongerNeeded();
            }
        }
        if (temp_p4 != null)
        {
            Vector3 chpos = Game.Player.Character.Position;
            Vector3 ppos = temp_p4.Position;
            float entfernung = Function.Call<float>(Hash.GET_DISTANCE_BETWEEN_COORDS, ppos.X, ppos.Y, ppos.Z, chpos.X, chpos.Y, chpos.Z, true);
            if (temp_p4.Health < 10 || entfernung > 500)
            {
                temp_p4.MarkAsNoLongerNeeded();
            }
        }
        if (temp_p5 != null)
        {
            Vector3 chpos = Game.Player.Character.Position;
            Vector3 ppos = temp_p5.Position;
            float entfernung = Function.Call<float>(Hash.GET_DISTANCE_BETWEEN_COORDS, ppos.X, ppos.Y, ppos.Z, chpos.X, chpos.Y, chpos.Z, true);
            if (temp_p5.Health < 10 || entfernung > 500)
            {
                temp_p5.MarkAsNoLongerNeeded();
            }
        }
        if (temp_p6 != null)
        {
            Vector3 chpos = Game.Player.Character.Position;
            Vector3 ppos = temp_p6.Position;
            float entfernung = Function.Call<float>(Hash.GET_DISTANCE_BETWEEN_COORDS, ppos.X, ppos.Y, ppos.Z, chpos.X, chpos.Y, chpos.Z, true);
            if (temp_p6.Health < 10 || entfernung > 500)
            {
                temp_p6.MarkAsNoLongerNeeded();
            }
        }
        if (temp_p7 != null)
        {
            Vector3 chpos = Game.Player.Character.Position;
            Vector3 ppos = temp_p7.Position;
            float entfernung = Function.Call<float>(Hash.GET_DISTANCE_BETWEEN_COORDS, ppos.X, ppos.Y, ppos.Z, chpos.X, chpos.Y, chpos.Z, true);
            if (temp_p7.Health < 10 || entfernung > 500)
            {
                temp_p7.MarkAsNoLongerNeeded();
            }
        }
        if (temp_p8 != null)
        {
            Vector3 chpos = Game.Player.Character.Position;
            Vector3 ppos = temp_p8.Position;
            float entfernung = Function.Call<float>(Hash.GET_DISTANCE_BETWEEN_COORDS, ppos.X, ppos.Y, ppos.Z, chpos.X, chpos.Y, chpos.Z, true);
            if (temp_p8.Health < 10 || entfernung > 500)
            {
                temp_p8.MarkAsNoLongerNeeded();
            }
        }
        if (temp_p9 != null)
        {
            Vector3 chpos = Game.Player.Character.Position;
            Vector3 ppos = temp_p9.Position;
            float entfernung = Function.Call<float>(Hash.GET_DISTANCE_BETWEEN_COORDS, ppos.X, ppos.Y, ppos.Z, chpos.X, chpos.Y, chpos.Z, true);
            if (temp_p9.Health < 10 || entfernung > 500)
            {
                temp_p9.MarkAsNoLongerNeeded();
            }
        }
        if (temp_p10 != null)
        {
            Vector3 chpos = Game.Player.Character.Position;
            Vector3 ppos = temp_p10.Position;
            float entfernung = Function.Call<float>(Hash.GET_DISTANCE_BETWEEN_COORDS, ppos.X, ppos.Y, ppos.Z, chpos.X, chpos.Y, chpos.Z, true);
            if (temp_p10.Health < 10 || entfernung > 500)
            {
                temp_p10.MarkAsNoLongerNeeded();
            }
        }
        if (temp_p11 != null)
        {
            Vector3 chpos = Game.Player.Character.Position;
            Vector3 ppos = temp_p11.Position;
            float entfernung = Function.Call<float>(Hash.GET_DISTANCE_BETWEEN_COORDS, ppos.X, ppos.Y, ppos.Z, chpos.X, chpos.Y, chpos.Z, true);
            if (temp_p11.Health < 10 || entfernung > 500)
            {
                temp_p11.MarkAsNoLongerNeeded();
            }
        }
        if (temp_p12 != null)
        {
            Vector3 chpos = Game.Player.Character.Position;
            Vector3 ppos = temp_p12.Position;
            float entfernung = Function.Call<float>(Hash.GET_DISTANCE_BETWEEN_COORDS, ppos.X, ppos.Y, ppos.Z, chpos.X, chpos.Y, chpos.Z, true);
            if (temp_p12.Health < 10 || entfernung > 500)
            {
                temp_p12.MarkAsNoLongerNeeded();
            }
        }
        if (temp_p13 != null)
        {
            Vector3 chpos = Game.Player.Character.Position;
            Vector3 ppos = temp_p13.Position;
            float entfernung = Function.Call<float>(Hash.GET_DISTANCE_BETWEEN_COORDS, ppos.X, ppos.Y, ppos.Z, chpos.X, chpos.Y, chpos.Z, true);
            if (temp_p13.Health < 10 || entfernung > 500)
            {
                temp_p13.MarkAsNoLongerNeeded();
            }
        }
        if (temp_p14 != null)
        {
            Vector3 chpos = Game.Player.Character.Position;
            Vector3 ppos = temp_p14.Position;
            float entfernung = Function.Call<float>(Hash.GET_DISTANCE_BETWEEN_COORDS, ppos.X, ppos.Y, ppos.Z, chpos.X, chpos.Y, chpos.Z, true);
            if (temp_p14.Health < 10 || entfernung > 500)
            {
                temp_p14.MarkAsNoLongerNeeded();
            }
        }
        if (temp_p15 != null)
        {
            Vector3 chpos = Game.Player.Character.Position;
            Vector3 ppos = temp_p15.Position;
            float entfernung = Function.Call<float>(Hash.GET_DISTANCE_BETWEEN_COORDS, ppos.X, ppos.Y, ppos.Z, chpos.X, chpos.Y, chpos.Z, true);
            if (temp_p15.Health < 10 || entfernung > 500)
            {
                temp_p15.MarkAsNoLongerNeeded();
            }
        }
        if (temp_p16 != null)
        {
            Vector3 chpos = Game.Player.Character.Position;
            Vector3 ppos = temp_p16.Position;
            float entfernung = Function.Call<float>(Hash.GET_DISTANCE_BETWEEN_COORDS, ppos.X, ppos.Y, ppos.Z, chpos.X, chpos.Y, chpos.Z, true);
            if (temp_p16.Health < 10 || entfernung > 500)
            {
                temp_p16.MarkAsNoLongerNeeded();
            }
        }
        if (temp_p17 != null)
        {
            Vector3 chpos = Game.Player.Character.Position;
            Vector3 ppos = temp_p17.Position;
            float entfernung = Function.Call<float>(Hash.GET_DISTANCE_BETWEEN_COORDS, ppos.X, ppos.Y, ppos.Z, chpos.X, chpos.Y, chpos.Z, true);
            if (temp_p17.Health < 10 || entfernung > 500)
            {
                temp_p17.MarkAsNoLongerNeeded();
            }
        }
        if (temp_p18 != null)
        {
            Vector3 chpos = Game.Player.Character.Position;
            Vector3 ppos = temp_p18.Position;
            float entfernung = Function.Call<float>(Hash.GET_DISTANCE_BETWEEN_COORDS, ppos.X, ppos.Y, ppos.Z, chpos.X, chpos.Y, chpos.Z, true);
            if (temp_p18.Health < 10 || entfernung > 500)
            {
                temp_p18.MarkAsNoLongerNeeded();
            }
        }
        if (temp_p19 != null)
        {
            Vector3 chpos = Game.Player.Character.Position;
            Vector3 ppos = temp_p19.Position;
            float entfernung = Function.Call<float>(Hash.GET_DISTANCE_BETWEEN_COORDS, ppos.X, ppos.Y, ppos.Z, chpos.X, chpos.Y, chpos.Z, true);
            if (temp_p19.Health < 10 || entfernung > 500)
            {
                temp_p19.MarkAsNoLongerNeeded();
            }
        }
        // temp_p20 is the last slot checked; fahrer is never released by this health or distance
        // rule.
        if (temp_p20 != null)
        {
            Vector3 chpos = Game.Player.Character.Position;
            Vector3 ppos = temp_p20.Position;
            float entfernung = Function.Call<float>(Hash.GET_DISTANCE_BETWEEN_COORDS, ppos.X, ppos.Y, ppos.Z, chpos.X, chpos.Y, chpos.Z, true);
            if (temp_p20.Health < 10 || entfernung > 500)
            {
                temp_p20.MarkAsNoLongerNeeded();
            }
        }
    }
}

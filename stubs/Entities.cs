// Stand-in for the game's entities as the script hook shows them: peds and vehicles with int
// handles, seats, tasks, weapons and looks, the player, models, weapon names and notifications.
using System;
using System.Collections.Generic;
using GTA.Math;

namespace GTA
{
    public abstract class Entity
    {
        public readonly int Handle;
        public int Health = 200;
        public int MaxHealth = 200;
        public bool IsDeleted;
        public bool IsNoLongerNeeded;
        protected Vector3 position;

        protected Entity(int handle, Vector3 position)
        {
            Handle = handle;
            this.position = position;
        }

        public virtual Vector3 Position
        {
            get { return position; }
            set { position = value; }
        }

        public bool IsAlive
        {
            get { return Health > 0 && !IsDeleted; }
        }

        public virtual void Delete()
        {
            IsDeleted = true;
            Host.Entities.Remove(this);
        }

        public void MarkAsNoLongerNeeded()
        {
            IsNoLongerNeeded = true;
        }
    }

    public sealed class Ped : Entity
    {
        public readonly Model Model;
        public int Armor;
        public bool IsInCombat;
        public readonly Tasks Task;
        public readonly WeaponCollection Weapons = new WeaponCollection();
        /// <summary>
        /// The task the ped is on now (null for none), and the drive task's settings.
        /// </summary>
        public string CurrentTask;
        public float DrivingSpeed, MaxDrivingSpeed, DriverAbility, DriverAggressiveness;
        public int DrivingStyle;
        public int Group;
        public bool NeverLeavesGroup, CanSwitchWeapon;
        /// <summary>
        /// The look: component variation and props, 0 for the defaults.
        /// </summary>
        public int Variation, Props;
        Vehicle vehicle;

        internal Ped(int handle, Model model, Vector3 position) : base(handle, position)
        {
            Model = model;
            Task = new Tasks(this);
        }

        public Vehicle CurrentVehicle
        {
            get { return vehicle; }
        }

        public bool IsInVehicle()
        {
            return vehicle != null;
        }

        /// <summary>
        /// A seated ped is where its vehicle is; moving it takes it out of its seat.
        /// </summary>
        public override Vector3 Position
        {
            get { return vehicle != null ? vehicle.Position : position; }
            set
            {
                LeaveSeat();
                position = value;
            }
        }

        public override void Delete()
        {
            LeaveSeat();
            base.Delete();
        }

        internal void WarpInto(Vehicle target, int seat)
        {
            if (target == null || !target.IsSeatFree(seat)) { return; }
            LeaveSeat();
            target.seats[seat + 1] = this;
            vehicle = target;
        }

        internal void LeaveSeat()
        {
            if (vehicle == null) { return; }
            position = vehicle.Position;
            vehicle.seats[Array.IndexOf(vehicle.seats, this)] = null;
            vehicle = null;
        }
    }

    public sealed class Tasks
    {
        readonly Ped ped;

        internal Tasks(Ped ped)
        {
            this.ped = ped;
        }

        public void ClearAll()
        {
            ped.CurrentTask = null;
        }

        /// <summary>
        /// Out of its seat, to stand beside the vehicle.
        /// </summary>
        public void LeaveVehicle()
        {
            if (ped.IsInVehicle())
            {
                Vector3 at = ped.CurrentVehicle.Position;
                // Here the ped is set down at once two units along X; in the game, leaving plays
                // the exit animation over several frames.
                ped.Position = new Vector3(at.X + 2, at.Y, at.Z);
            }
            ped.CurrentTask = "LeaveVehicle";
        }

        public void RunTo(Vector3 target, bool ignorePaths)
        {
            // Only the task name is stored here: the target and ignorePaths are ignored and the
            // ped stays put, while in the game it runs to the target.
            ped.CurrentTask = "RunTo";
        }

        public void UseMobilePhone()
        {
            ped.CurrentTask = "UseMobilePhone";
        }

        public void WanderAround()
        {
            ped.CurrentTask = "WanderAround";
        }
    }

    public sealed class WeaponCollection
    {
        /// <summary>
        /// Each weapon held, with its ammo.
        /// </summary>
        public readonly Dictionary<WeaponHash, int> Held = new Dictionary<WeaponHash, int>();

        public void Give(WeaponHash weapon, int ammo, bool equipNow, bool isAmmoLoaded)
        {
            // Only the ammo is kept; equipNow and isAmmoLoaded are ignored, while in the game
            // equipNow makes the ped hold the weapon at once.
            Held[weapon] = ammo;
        }

        public void RemoveAll()
        {
            Held.Clear();
        }
    }

    public sealed class Vehicle : Entity
    {
        /// <summary>
        /// Seat -1 (the driver) is at index 0, passenger seat i at index i + 1.
        /// </summary>
        internal readonly Ped[] seats;

        internal Vehicle(int handle, int seatCount, Vector3 position) : base(handle, position)
        {
            seats = new Ped[seatCount];
        }

        public int PassengerSeats
        {
            get { return seats.Length - 1; }
        }

        public Ped GetPedOnSeat(int seat)
        {
            return seat >= -1 && seat < PassengerSeats ? seats[seat + 1] : null;
        }

        internal bool IsSeatFree(int seat)
        {
            return seat >= -1 && seat < PassengerSeats && seats[seat + 1] == null;
        }

        public Ped CreatePedOnSeat(VehicleSeat seat, Model model)
        {
            Ped ped = Host.CreatePed(model, Position);
            ped.WarpInto(this, (int)seat);
            return ped;
        }
    }

    public enum VehicleSeat
    {
        Driver = -1
    }

    public sealed class Model
    {
        public readonly int Hash;
        bool loaded;

        public Model(int hash)
        {
            Hash = hash;
        }

        public bool IsInCdImage
        {
            get { return Hash != 0; }
        }

        public bool IsValid
        {
            // Any nonzero hash counts as valid and present here; in the game both ask the game's
            // model data, so an unknown hash is invalid.
            get { return Hash != 0; }
        }

        public bool IsLoaded
        {
            get { return loaded; }
        }

        public void Request(int timeout)
        {
            // Loads at once whatever the timeout; in the game, loading takes frames and can fail
            // once the timeout passes.
            loaded = true;
        }
    }

    public sealed class Player
    {
        public readonly Ped Character;

        internal Player(Ped character)
        {
            Character = character;
        }
    }

    public static class Game
    {
        public static Player Player
        {
            get { return Host.Player; }
        }
    }

    public static class UI
    {
        /// <summary>
        /// Shown on a line of standard output and kept for the host.
        /// </summary>
        public static void Notify(string message)
        {
            Console.WriteLine(message);
            Host.Notifications.Add(message);
        }
    }

    public enum WeaponHash
    {
        AdvancedRifle, APPistol, AssaultRifle, AssaultShotgun, AssaultSMG, BullpupRifle, BullpupShotgun,
        CarbineRifle, CombatMG, CombatPDW, CombatPistol, GrenadeLauncher, Gusenberg, HeavyPistol,
        HeavyShotgun, HeavySniper, HomingLauncher, MarksmanPistol, MarksmanRifle, MG, MicroSMG, Minigun,
        Molotov, Musket, Pistol, Pistol50, PumpShotgun, Railgun, RPG, SawnOffShotgun, SMG, SniperRifle,
        SNSPistol, SpecialCarbine, StunGun, VintagePistol
    }
}

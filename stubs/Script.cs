// Stand-in for the script hook's Script base class and for the host that drives it: the game and
// its script hook cannot run here. The host keeps each script created, raises KeyDown then KeyUp
// for a key press, and Tick for a frame.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GTA
{
    public abstract class Script
    {
        public event EventHandler Tick;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;

        protected Script()
        {
            Host.Scripts.Add(this);
        }

        /// <summary>
        /// In the game this yields to the next frame; here the world changes at once, so it returns.
        /// </summary>
        public static void Wait(int ms)
        {
        }

        internal void Press(Keys key)
        {
            KeyEventArgs e = new KeyEventArgs(key);
            if (KeyDown != null) { KeyDown(this, e); }
            if (KeyUp != null) { KeyUp(this, e); }
        }

        internal void Frame()
        {
            if (Tick != null) { Tick(this, EventArgs.Empty); }
        }
    }

    /// <summary>
    /// The host's side of the stand-in: one small world of peds and vehicles, the player's group and
    /// the notifications shown, and the scripts that run in it.
    /// </summary>
    public static class Host
    {
        public const int PlayerGroup = 1;
        public static readonly List<Script> Scripts = new List<Script>();
        public static readonly List<Entity> Entities = new List<Entity>();
        public static readonly List<string> Notifications = new List<string>();
        public static Random Random = new Random();
        internal static Player Player;
        static int nextHandle;

        static Host()
        {
            Reset();
        }

        /// <summary>
        /// Empties the world and the script list and puts a new player's character on foot at the origin.
        /// </summary>
        public static void Reset()
        {
            Scripts.Clear();
            Entities.Clear();
            Notifications.Clear();
            Player = new Player(CreatePed(new Model(1), new GTA.Math.Vector3(0, 0, 0)));
        }

        public static Ped CreatePed(Model model, GTA.Math.Vector3 position)
        {
            Ped ped = new Ped(++nextHandle, model, position);
            Entities.Add(ped);
            return ped;
        }

        public static Vehicle CreateVehicle(int seats, GTA.Math.Vector3 position)
        {
            Vehicle vehicle = new Vehicle(++nextHandle, seats, position);
            Entities.Add(vehicle);
            return vehicle;
        }

        internal static Entity Find(int handle)
        {
            return Entities.Find(entity => entity.Handle == handle);
        }

        public static void PressKey(Keys key)
        {
            foreach (Script script in Scripts.ToArray()) { script.Press(key); }
        }

        public static void NextFrame()
        {
            foreach (Script script in Scripts.ToArray()) { script.Frame(); }
        }
    }
}

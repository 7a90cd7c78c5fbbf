// Stand-in for the script hook's native calls (GTA.Native): each native that the script calls
// does its work on the stand-in world. A native given the handle of no entity does nothing and
// returns its default, as the game does for an invalid handle.
using System;

namespace GTA.Native
{
    public enum Hash
    {
        CLEAR_ALL_PED_PROPS, CREATE_PED_INSIDE_VEHICLE, GET_DISTANCE_BETWEEN_COORDS, GET_PED_IN_VEHICLE_SEAT,
        GET_PLAYER_GROUP, GET_RANDOM_INT_IN_RANGE, GET_VEHICLE_MAX_NUMBER_OF_PASSENGERS, GET_VEHICLE_PED_IS_IN,
        IS_VEHICLE_SEAT_FREE, SET_DRIVER_ABILITY, SET_DRIVER_AGGRESSIVENESS, SET_DRIVE_TASK_CRUISE_SPEED,
        SET_DRIVE_TASK_MAX_CRUISE_SPEED, SET_PED_AS_GROUP_MEMBER, SET_PED_CAN_SWITCH_WEAPON,
        SET_PED_DEFAULT_COMPONENT_VARIATION, SET_PED_NEVER_LEAVES_GROUP, SET_PED_RANDOM_COMPONENT_VARIATION,
        SET_PED_RANDOM_PROPS, TASK_COMBAT_HATED_TARGETS_IN_AREA, TASK_VEHICLE_DRIVE_WANDER, TASK_WARP_PED_INTO_VEHICLE
    }

    public sealed class InputArgument
    {
        readonly object value;

        InputArgument(object value)
        {
            this.value = value;
        }

        public static implicit operator InputArgument(int value) { return new InputArgument(value); }
        public static implicit operator InputArgument(float value) { return new InputArgument(value); }
        public static implicit operator InputArgument(bool value) { return new InputArgument(value); }
        // Like the script hook, this reads the entity's handle, so a null entity throws.
        public static implicit operator InputArgument(Entity value) { return new InputArgument(value.Handle); }
        public static implicit operator InputArgument(Model value) { return new InputArgument(value); }

        internal int Int { get { return Convert.ToInt32(value); } }
        internal float Float { get { return Convert.ToSingle(value); } }
        internal bool Bool { get { return (bool)value; } }
        internal Model Model { get { return (Model)value; } }

        /// <summary>
        /// The entity whose handle this is.
        /// </summary>
        internal Entity Entity
        {
            get { return Host.Find(Int); }
        }
    }

    public static class Function
    {
        public static void Call(Hash hash, params InputArgument[] arguments)
        {
            Run(hash, arguments);
        }

        public static T Call<T>(Hash hash, params InputArgument[] arguments)
        {
            object result = Run(hash, arguments);
            return result == null ? default(T) : (T)result;
        }

        static object Run(Hash hash, InputArgument[] a)
        {
            if (hash == Hash.GET_RANDOM_INT_IN_RANGE)
            {
                return Host.Random.Next(a[0].Int, a[1].Int);
            }
            if (hash == Hash.GET_DISTANCE_BETWEEN_COORDS)
            {
                float x = a[0].Float - a[3].Float, y = a[1].Float - a[4].Float;
                float z = a[6].Bool ? a[2].Float - a[5].Float : 0;
                return (float)System.Math.Sqrt(x * x + y * y + z * z);
            }
            Entity entity = a[0].Entity;
            if (entity == null) { return null; }
            Ped ped = entity as Ped;
            Vehicle vehicle = entity as Vehicle;
            switch (hash)
            {
                case Hash.GET_PED_IN_VEHICLE_SEAT:
                    return vehicle.GetPedOnSeat(a[1].Int);
                case Hash.IS_VEHICLE_SEAT_FREE:
                    return vehicle.IsSeatFree(a[1].Int);
                case Hash.GET_VEHICLE_MAX_NUMBER_OF_PASSENGERS:
                    return vehicle.PassengerSeats;
                // The ped type a[1] and the arguments after the seat are ignored, and the model
                // must be passed as a Model here; the game also accepts a plain hash.
                case Hash.CREATE_PED_INSIDE_VEHICLE:
                    return vehicle.CreatePedOnSeat((VehicleSeat)a[3].Int, a[2].Model);
                case Hash.GET_VEHICLE_PED_IS_IN:
                    return ped.CurrentVehicle;
                case Hash.GET_PLAYER_GROUP:
                    return ped == Game.Player.Character ? (object)Host.PlayerGroup : null;
                case Hash.TASK_WARP_PED_INTO_VEHICLE:
                    ped.WarpInto(a[1].Entity as Vehicle, a[2].Int);
                    break;
                case Hash.SET_PED_AS_GROUP_MEMBER:
                    ped.Group = a[1].Int;
                    break;
                case Hash.SET_PED_NEVER_LEAVES_GROUP:
                    ped.NeverLeavesGroup = a[1].Bool;
                    break;
                // The vehicle argument a[1] is ignored and the ped needs no car here, while in the
                // game the ped drives that vehicle.
                case Hash.TASK_VEHICLE_DRIVE_WANDER:
                    ped.CurrentTask = "DriveWander";
                    ped.DrivingSpeed = a[2].Float;
                    ped.DrivingStyle = a[3].Int;
                    break;
                case Hash.SET_DRIVER_ABILITY:
                    ped.DriverAbility = a[1].Float;
                    break;
                case Hash.SET_DRIVER_AGGRESSIVENESS:
                    ped.DriverAggressiveness = a[1].Float;
                    break;
                case Hash.SET_DRIVE_TASK_CRUISE_SPEED:
                    ped.DrivingSpeed = a[1].Float;
                    break;
                case Hash.SET_DRIVE_TASK_MAX_CRUISE_SPEED:
                    ped.MaxDrivingSpeed = a[1].Float;
                    break;
                // The area's centre and radius are ignored, and only the task name is kept; the
                // game sends the ped to fight hated targets inside that area.
                case Hash.TASK_COMBAT_HATED_TARGETS_IN_AREA:
                    ped.CurrentTask = "CombatHatedTargets";
                    break;
                case Hash.SET_PED_CAN_SWITCH_WEAPON:
                    ped.CanSwitchWeapon = a[1].Bool;
                    break;
                case Hash.SET_PED_DEFAULT_COMPONENT_VARIATION:
                    ped.Variation = 0;
                    break;
                case Hash.CLEAR_ALL_PED_PROPS:
                    ped.Props = 0;
                    break;
                // Here the look is just a number from 1 to 999, while the game draws each clothing
                // component.
                case Hash.SET_PED_RANDOM_COMPONENT_VARIATION:
                    ped.Variation = Host.Random.Next(1, 1000);
                    break;
                case Hash.SET_PED_RANDOM_PROPS:
                    ped.Props = Host.Random.Next(1, 1000);
                    break;
            }
            return null;
        }
    }
}

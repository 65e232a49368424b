/*
 * Builds and reads room names in the form "<type name> <six-digit id> <display name>", for example
 * "MAIN 000042 Wolf Room". The display name is found by skipping the first 12 characters, and the
 * type by comparing the first four characters with MAIN's enum name. Random display names come
 * from a fixed list. GetRandomRoomString makes a separate nine-character code.
 */
namespace CalvaLio
{
    using System;
    using System.Linq;
    using UnityEngine;

    public static class RoomNameUtility
    {
        public static readonly string[] RandomRoomNameList = { "Wolf Room", "Alpha Room", "Omega Room",
            "Beta Room", "Wild Wolves", "Wolf Adventures", "Breeding Room", "Wild Room",
            "The Explorers", "Hunters", "Evolution Room", "Howling Room", "Wolf Clan",
            "The Den"};

        /// <summary>
        /// Only GetRandomRoomString uses this System.Random. The other methods draw from
        /// UnityEngine.Random.
        /// </summary>
        private static System.Random random = new System.Random();

        public static string CreateFullRoomName(string displayName, RoomType type)
        {
            return GetRoomTypeString(type) + " " + CreateRandomRoomID() + " " + displayName;
        }
        
        public static string GetDisplayRoomName(string roomName)
        {
            // The 12 characters are a four-letter type, a space, six digits and a space. Example:
            // "MAIN 000042 Wolf Room" gives "Wolf Room". Names of 12 characters or fewer come back
            // unchanged.
            if (roomName.Length > 12)
            {
                return roomName.Substring(12);
            }
            else
            {
                return roomName;
            }
        }

        public static RoomType GetRoomType(string roomName)
        {
            // Needs at least four characters. Any header other than "MAIN" gives INVALID.
            string roomHeader = roomName.Substring(0, 4);
            if (roomHeader == GetRoomTypeString(RoomType.MAIN))
            {
                return RoomType.MAIN;
            }
            else
            {
                return RoomType.INVALID;
            }
        }

        private static string GetRoomTypeString(RoomType type)
        {
            // Gives the enum member's name, so RoomType.MAIN becomes "MAIN".
            return Enum.GetName(typeof(RoomType), type);
        }

        public static string GetRandomDisplayName()
        {
            return RandomRoomNameList[UnityEngine.Random.Range(0, RandomRoomNameList.Length)];
        }

        public static string GetRandomRoomName(RoomType type)
        {
            return GetRoomTypeString(type) + " " + CreateRandomRoomID() + " " + GetRandomDisplayName();
        }

        private static string CreateRandomRoomID()
        {
            // Range excludes 1000000, and "D6" zero-pads, so the id is always six digits: 42
            // becomes "000042".
            return UnityEngine.Random.Range(0, 1000000).ToString("D6");
        }

        public static string GetRandomRoomString()
        {
            // Picks each of the 9 characters at random from 26 capital letters and 10 digits.
            return new string(Enumerable.Repeat("ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789", 9)
                .Select(s => s[random.Next(s.Length)]).ToArray());
        }
    }
}

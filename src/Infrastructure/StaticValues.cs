/*
 * Colours and error texts are fixed values, while every setting is an expression-bodied property,
 * so each read calls Setting again and sees the environment as it is at that moment. Flags build
 * on Setting with "true" as their default.
 */
using System;
using System.IO;
using UnityEngine;

namespace Infrastructure
{
    /// <summary>
    /// Fixed values of the game, and the one place that reads its settings (environment
    /// variables, each with a default).
    /// </summary>
    public static class StaticValues
    {
        #region word preview colours

        /// <summary>
        /// Unity's three-argument Color takes 0–1 floats and sets alpha to 1, so Default is opaque
        /// white.
        /// </summary>
        public static readonly Color Default = new Color(1f, 1f, 1f);
        public static readonly Color Wrong = new Color(0.9f, 0.3f, 0.3f);
        public static readonly Color Correct = new Color(0.3f, 0.8f, 0.4f);
        public static readonly Color Chest = new Color(1f, 0.8f, 0.2f);
        public static readonly Color Duplicate = new Color(0.6f, 0.6f, 0.6f);

        #endregion

        #region settings

        /// <summary>
        /// TimeController sends its HEAD request to this address and reads the Date header of the
        /// reply.
        /// </summary>
        public static string LevelServerAddress => Setting("LEVEL_SERVER_ADDRESS", "http://levels.example:1367");

        /// <summary>
        /// The default "." is relative, so it resolves against the process's working directory.
        /// </summary>
        public static string SaveFolder => Setting("SAVE_FOLDER", ".");

        /// <summary>
        /// Default: the Resources folder that the build copies next to the game's assembly.
        /// </summary>
        public static string ResourcesFolder => Setting("RESOURCES_FOLDER",
            Path.Combine(Path.GetDirectoryName(typeof(StaticValues).Assembly.Location), "Resources"));

        public static bool CanUseAdvertises => Flag("USE_ADVERTISES");

        public static bool CanUseGooglePlay => Flag("USE_GOOGLE_PLAY");

        public static bool CanPurchasePackages => Flag("PURCHASE_PACKAGES");

        public static bool CanUseGlimPhone => Flag("USE_GLIM_PHONE");

        #endregion

        #region methods

        /// <summary>
        /// Only 103, 104 and 201 have their own texts; any other code falls to the default text
        /// with the number in it. TimeController passes 201 when the server gives no Date.
        /// </summary>
        public static string ErrorMessage(int code)
        {
            switch (code)
            {
                case 103:
                    return "برای امروز مرحله ای نیست";
                case 104:
                    return "دریافت مراحل ناموفق بود";
                case 201:
                    return "اتصال به اینترنت برقرار نیست";
                default:
                    return $"خطای {code}";
            }
        }

        private static string Setting(string name, string defaultValue)
        {
            // ?? replaces only an unset variable, which returns null; a variable that is set is
            // returned as it is, whatever it holds.
            return Environment.GetEnvironmentVariable(name) ?? defaultValue;
        }

        /// <summary>
        /// True unless the variable says "false".
        /// </summary>
        private static bool Flag(string name)
        {
            // Unset gives "true", so the flag is on. "FALSE" or "False" turns it off. "0" or "no"
            // still give true, because only "false" is checked.
            return !string.Equals(Setting(name, "true"), "false", StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }
}

/*
 * Converts a Vector3 to and from comma-separated text, using the invariant culture in both
 * directions so a round trip gives the same three values whatever the device locale.
 */
using System;
using System.Globalization;
using UnityEngine;
namespace BabilonTower
{
    public class kSupport
    {
        public static Vector3 StringToVector3(string str)
        {
            Vector3 res;
            // Needs at least three comma-separated numbers; any after the third are ignored.
            string[] item = str.Split(',');
            res.x = float.Parse(item[0], CultureInfo.InvariantCulture);
            res.y = float.Parse(item[1], CultureInfo.InvariantCulture);
            res.z = float.Parse(item[2], CultureInfo.InvariantCulture);
            return res;
        }
        public static string Vector3ToString(Vector3 vec)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", vec.x, vec.y, vec.z);
        }
    }
}

using System;
using UnityEngine;
namespace BabilonTower
{
    public class kSupport
    {
        /// <summary>
        /// Needs at least three comma parts; any extra parts are ignored.
        /// </summary>
        public static Vector3 StringToVector3(string str)
        {
            Vector3 res;
            string[] item = str.Split(',');
            res.x = float.Parse(item[0]);
            res.y = float.Parse(item[1]);
            res.z = float.Parse(item[2]);
            return res;
        }
        /// <summary>
        /// Writes the same "x,y,z" form that StringToVector3 reads.
        /// </summary>
        public static string Vector3ToString(Vector3 vec)
        {
            return vec.x + "," + vec.y + "," + vec.z;
        }
    }
}

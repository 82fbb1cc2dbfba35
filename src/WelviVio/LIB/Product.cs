/*
 * Fixed product facts for the add-in: its discipline is drainage, every other product check
 * answers false, and it names its data folders. DataLocation defaults to Data beside the add-in
 * assembly; UserDataLocation copies that value once, at type initialization, so reassigning
 * DataLocation later leaves it unchanged.
 */
using System;
using System.IO;

namespace WelviVio.LIB
{
    /// <summary>
    /// 产品信息：本产品为给排水（Drainage）
    /// </summary>
    public static class Product
    {
        [Flags]
        public enum DisciplineType
        {
            HVAC = 1,
            Drainage = 2,
            Electric = 4
        }

        /// <summary>
        /// 插件所在目录
        /// </summary>
        public static string InstallLocation { get; } = Path.GetDirectoryName(new Uri(typeof(Product).Assembly.CodeBase).LocalPath);

        /// <summary>
        /// 数据目录
        /// </summary>
        public static string DataLocation { get; set; } = Path.Combine(InstallLocation, "Data");

        /// <summary>
        /// 用户数据目录
        /// </summary>
        public static string UserDataLocation { get; set; } = DataLocation;

        public static int GetDisciplineValue()
        {
            return (int)DisciplineType.Drainage;
        }

        /// <summary>
        /// True when any bit of the flag is set in the value: 3 holds Drainage (3 &amp; 2 = 2), but
        /// not Electric, since 3 &amp; 4 = 0.
        /// </summary>
        public static bool HasDiscipline(int disciplineValue, DisciplineType discipline)
        {
            return (disciplineValue & (int)discipline) != 0;
        }

        public static bool IsArchitecture()
        {
            return false;
        }

        public static bool IsFamliyLeader()
        {
            return false;
        }

        public static bool IsTunnel()
        {
            return false;
        }

        public static bool IsEDD()
        {
            return false;
        }

        public static bool IsMEIPRO()
        {
            return false;
        }
    }
}

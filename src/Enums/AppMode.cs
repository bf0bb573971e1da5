/*
 * Declares two enumerations with implicit values counted from zero: AppMode has seven members and
 * PPEMode has three.
 */
namespace AttestatDocsGen.Enums
{
    public enum AppMode
    {
        PPE,
        FRDO,
        FIS_GIA,
        FIS_GIA_ORD,
        VUZ_Online,
        Industrial_Safety,
        Scientific_Certification
    }

    public enum PPEMode
    {
        Win,
        Linux,
        /// <summary>
        /// WinLinux has the value two and is its own member, not a bitwise combination of Win and
        /// Linux.
        /// </summary>
        WinLinux
    }
}

/*
 * License kinds; the settings form lists their names and parses the selection back.
 */
namespace AgentLib
{
    public enum LisansType
    {
        Lobject,
        WomMobile,
        SanalMagaza,
        WomTech,
        Database
    }
}

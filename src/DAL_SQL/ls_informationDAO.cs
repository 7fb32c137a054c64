/*
 * Declares an empty data-access class that has no members.
 */
namespace GARTATRO.DAL_SQL
{
    public class ls_informationDAO
    {
    }
}

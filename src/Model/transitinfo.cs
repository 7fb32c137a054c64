/*
 * Carries a row count from the data layer to its caller.
 */
namespace GARTATRO.Model
{
    public class transitinfo
    {
        public int rowscount { get; set; }
    }
}

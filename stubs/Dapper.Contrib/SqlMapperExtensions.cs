// Stand-in for the Dapper.Contrib package (not served here): LocalImageDb imports its namespace and
// calls nothing from it.
namespace Dapper.Contrib.Extensions
{
    public static class SqlMapperExtensions
    {
    }
}

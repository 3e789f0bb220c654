/*
 * Log declares no members and so carries no data of its own.
 */
namespace Obsalin.Models
{
    public class Log
    {
    }
}

/*
 * Log priority levels; Critical has the largest value and Default is negative.
 */
namespace Rendazo.ApplicationModel.Contracts
{
    public enum Priority
    {
        None = 0,
        Default = -1,
        Critical = 25,
        High = 20,
        Medium = 15,
        Low = 10,
        Trace = 5,
        Debug = 4
    }
}

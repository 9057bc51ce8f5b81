/*
 * Enumerates the categories a log entry is tagged with; every Category-taking ILoggerService.Log
 * overload takes one as its first argument.
 */
namespace Rendazo.ApplicationModel.Contracts
{
    public enum Category
    {
        Assert,
        Business,
        DatabaseAccess,
        DatabaseUpdate,
        On4U,
        Debug,
        General,
        Security,
        Exception,
        Service,
        Trace,
        UI,
        LetsTrade,
        Dashboard,
        Reporting,
        Accounting,
        Performance
    }
}

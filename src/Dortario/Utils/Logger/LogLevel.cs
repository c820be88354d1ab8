/*
 * Log severities, numbered from Verbose at 0 up to Critical at 5.
 */
namespace Dortario.Utils.Logger {
    public enum LogLevel {
        Verbose,
        Debug,
        Info,
        Warning,
        Error,
        Critical
    }
}

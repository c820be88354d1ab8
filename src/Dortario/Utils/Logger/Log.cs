/*
 * Sends an error message, with optional data, to one shared ConsoleService at LogLevel.Error.
 */
using Dortario.Utils.Logger.Service;

namespace Dortario.Utils.Logger {
    public static class Log {
        private static readonly ILogService service = new ConsoleService();

        public static void Error (object message, object data = null) {
            service.AddLog(LogLevel.Error, message, data);
        }
    }
}

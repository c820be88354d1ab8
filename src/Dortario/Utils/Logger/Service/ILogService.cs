/*
 * Contract for recording a message at a LogLevel, with optional data that defaults to null.
 */
namespace Dortario.Utils.Logger.Service {

    public interface ILogService {
        void AddLog(LogLevel level, object message, object data = null);
    }
}

/*
 * Writes log entries to the Unity console and drops entries below the level given at construction,
 * which defaults to Info. Each entry is built from the message and optional data, then sent to
 * Debug.Log, LogWarning or LogError depending on its level.
 */
using System;
using UnityEngine;

namespace Dortario.Utils.Logger.Service {
    public class ConsoleService : ILogService {
        private readonly LogLevel minLevel;

        public ConsoleService (LogLevel level = LogLevel.Info) {
            this.minLevel = level;
        }

        public void AddLog (LogLevel level, object message, object data = null) {
            // This compares the underlying enum values, so it depends on how LogLevel is ordered.
            if (level < minLevel) {
                return;
            }

            switch (level) {
            // Verbose entries also log the current call stack as a second console line.
            case LogLevel.Verbose:
                Debug.Log(this.Format(message, data));
                Debug.Log(Environment.StackTrace);
                break;

            case LogLevel.Debug:
            case LogLevel.Info:
                Debug.Log(this.Format(message, data));
                break;

            case LogLevel.Error:
            case LogLevel.Critical:
                Debug.LogError(this.Format(message, data));
                break;

            case LogLevel.Warning:
                Debug.LogWarning(this.Format(message, data));
                break;
            }
        }

        private string Format (object message, object data = null) {
            if (data == null) {
                return this.LogObject(message);
            }

            // The data goes on its own line under the message, as "message\ndata".
            return String.Format("{0}\n{1}", this.LogObject(message), this.LogObject(data));
        }

        private string LogObject (object data) {
            if (data is Exception) {
                Exception error = data as Exception;
                // An exception with a stack trace is written as its ToString output, then " : ",
                // then the trace. Otherwise it falls through to plain ToString.
                if (!String.IsNullOrEmpty(error.StackTrace)) {
                    return String.Format("{0} : {1}", error, error.StackTrace);
                }
            }

            return data.ToString();
        }
    }
}

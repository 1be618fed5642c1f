/*
 * Holds the details of a transmission retry: the exception that triggered it, a message, the retry
 * limit and the current attempt number, all set once through the constructor.
 */
using System;

namespace SafetyTool.Communication
{
    public class RetryTransmissionEventArgs
    {
        public RetryTransmissionEventArgs(Exception exception, string message, int maximumRetries, int retryAttempt)
        {
            Exception = exception;
            Message = message;
            MaximumRetries = maximumRetries;
            RetryAttempt = retryAttempt;
        }

        public Exception Exception { get; private set; }

        public string Message { get; private set; }

        public int MaximumRetries { get; private set; }

        public int RetryAttempt { get; private set; }
    }
}

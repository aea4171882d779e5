/*
 * Carries only an exception's message text, without the exception or folder, from FileSystemScan
 * to ErrorEncountered handlers; Message is settable.
 */
using System;

namespace BackgroundProcess
{
    public class ErrorEventArgs : EventArgs
    {
        private string m_Message;

        public ErrorEventArgs(string message)
        {
            this.m_Message = message;
        }

        public string Message
        {
            get
            {
                return this.m_Message;
            }
            set
            {
                this.m_Message = value;
            }
        }
    }
}

/*
 * Carries one file path, exactly as Directory.GetFiles returned it, from FileSystemScan to
 * FileFound handlers; File stays settable afterwards.
 */
using System;

namespace BackgroundProcess
{
    public class FileFoundEventArgs : EventArgs
    {
        private string m_File;

        public FileFoundEventArgs(string fileName)
        {
            this.m_File = fileName;
        }

        public string File
        {
            get
            {
                return this.m_File;
            }
            set
            {
                this.m_File = value;
            }
        }
    }
}

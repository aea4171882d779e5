/*
 * Walks a directory tree depth-first from a starting path (the root of drive C unless
 * StartingDirectory is changed). It raises FileFound once per file and ErrorEncountered with the
 * exception's message for any folder whose files or subfolders cannot be listed. StartScan serves
 * as a thread entry point: it names the current thread and absorbs ThreadInterruptedException.
 * ScanDirectory rethrows that exception at every level of recursion, so an interrupt unwinds the
 * whole walk and ends the scan quietly. Both events are raised on the scanning thread, so handlers
 * that touch controls must marshal to the UI thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Runtime.CompilerServices;

namespace BackgroundProcess
{
    public class FileSystemScan
    {
        public delegate void ErrorEncounteredEventHandler(object sender, ErrorEventArgs e);

        public delegate void FileFoundEventHandler(object sender, FileFoundEventArgs e);

        /// <summary>
        /// Backing delegate for ErrorEncountered; ScanDirectory reads it once into a local and raises
        /// the event only when at least one handler is attached, so a handler removed meanwhile
        /// cannot leave it calling null.
        /// </summary>
        private ErrorEncounteredEventHandler ErrorEncounteredEvent;

        public event ErrorEncounteredEventHandler ErrorEncountered
        {
            // Synchronized locks on the instance, so two threads subscribing at once cannot lose
            // one of the combined delegates.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                ErrorEncounteredEvent = (ErrorEncounteredEventHandler)Delegate.Combine(ErrorEncounteredEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                ErrorEncounteredEvent = (ErrorEncounteredEventHandler)Delegate.Remove(ErrorEncounteredEvent, value);
            }
        }
        private FileFoundEventHandler FileFoundEvent;

        public event FileFoundEventHandler FileFound
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                FileFoundEvent = (FileFoundEventHandler)Delegate.Combine(FileFoundEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                FileFoundEvent = (FileFoundEventHandler)Delegate.Remove(FileFoundEvent, value);
            }
        }

        private string m_StartingDirectory;

        public FileSystemScan()
        {
            this.m_StartingDirectory = "C:\\";
        }

        public string StartingDirectory
        {
            get
            {
                return this.m_StartingDirectory;
            }
            set
            {
                this.m_StartingDirectory = value;
            }
        }

        public void StartScan()
        {
            // A thread's name can be assigned only once, so StartScan must run on a thread whose
            // Name is still unset.
            Thread.CurrentThread.Name = "Background Thread";
            //used to end active thread
            try
            {
                this.ScanDirectory(this.m_StartingDirectory);
            }
            catch (ThreadInterruptedException)
            {
            }
        }

        /// <summary>
        /// Reports a folder's own files before descending into its subfolders: for C:\ holding
        /// a.txt and folder X with b.txt, FileFound fires for C:\a.txt, then C:\X\b.txt.
        /// </summary>
        private void ScanDirectory(string dir)
        {
            string[] names;
            try
            {
                names = Directory.GetFiles(dir);
                foreach (string name in names)
                {
                    FileFoundEventHandler fileFound = this.FileFoundEvent;
                    if (fileFound != null)
                    {
                        fileFound(this, new FileFoundEventArgs(name));
                    }
                }
            }
            catch (ThreadInterruptedException ex)
            {
                // This clause must precede the general one, which would otherwise report the
                // interrupt as an ordinary error and keep scanning.
                throw ex;
            }
            catch (Exception ex)
            {
                // Errors such as a denied folder are reported and the method goes on to list
                // subfolders, since the two listings sit in separate try blocks.
                ErrorEncounteredEventHandler errorEncountered = this.ErrorEncounteredEvent;
                if (errorEncountered != null)
                {
                    errorEncountered(this, new ErrorEventArgs(ex.Message));
                }
            }
            try
            {
                names = Directory.GetDirectories(dir);
                foreach (string name in names)
                {
                    // Any non-interrupt failure inside the child call is caught within that
                    // call, so sibling folders are still visited.
                    this.ScanDirectory(name);
                }
            }
            catch (ThreadInterruptedException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                ErrorEncounteredEventHandler errorEncountered = this.ErrorEncounteredEvent;
                if (errorEncountered != null)
                {
                    // Only the message text is passed, not the folder path or the exception
                    // itself.
                    errorEncountered(this, new ErrorEventArgs(ex.Message));
                }
            }
        }
    }
}

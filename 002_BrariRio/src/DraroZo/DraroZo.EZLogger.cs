/*
 * Writes timestamped text lines to a single log file through a small state machine. The
 * constructor builds the path, creates the directory and deletes an existing file larger than the
 * size limit. Start opens the file for create or append and enters Running; Pause and Resume
 * switch between Running and Paused, and Stop closes the file from Running. Each level method
 * bumps that level's counter, then WriteLogMsg writes only while Running and only when the level's
 * bit is enabled. State changes and writes lock on the instance.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace DraroZo
{    
    public class EZLogger
    {
        //非单例
        //对外设定参数：日志名称，日志路径，日志大小限制，日志级别    
        #region constList/enum
        public enum State
        {
            Stopped = 0,
            Running = 1,
            Paused = 2
        }

        /// <summary>
        /// Each level is a single bit, so masks combine with "|". All sets all six bits plus unused
        /// higher ones.
        /// </summary>
        public enum Level
        {
            Debug = 1,
            Info = 1 << 1,
            Success = 1 << 2,
            Warning = 1 << 3,
            Error = 1 << 4,
            Fatal = 1 << 5,

            All = 0xFFFF,
        };

        #endregion

        #region ctor
        /// <summary>
        /// Hiding the parameterless constructor forces every instance through the full constructor,
        /// which sets the path.
        /// </summary>
        private EZLogger()
        {
            // don't allow default constructor
        }

        /// <summary>
        /// zipSize is compared in bytes. The passed values override the field defaults for append
        /// mode, level mask and size limit.
        /// </summary>
        public EZLogger(string logFilename, string logDir, bool bAppend, uint logLevels,uint zipSize)
        {
            _logFilename = Path.Combine(logDir, logFilename);
            _bAppend = bAppend;
            _levels = logLevels;
            _zipSize = zipSize;
            _logDir = logDir;

            createDir(logDir);

            FileInfo fi = new FileInfo(_logFilename);
            if (fi.Exists)
            {
                // The size is checked only at construction. While running, the file can grow past
                // zipSize until the next logger is built.
                if (fi.Length > zipSize)  //delete the log file
                {                   
                    fi.Delete();
                }

                Console.WriteLine("log size:" + fi.Length);
            }
            else
                Console.WriteLine("log file not found!");

        }

        private void init()
        {
            uint sizLimit = _zipSize;

            Console.WriteLine(_logFilename);
        }
        #endregion

        //////////////////////////////////////////////////////////////////
        //
        //   Private methods
        //
        //////////////////////////////////////////////////////////////////
        #region private method
        private static void createDir(string dirPath)
        {
            bool isExist = Directory.Exists(dirPath);
            if (!isExist)
            {
                // CreateDirectory also creates any missing parent directories.
                Directory.CreateDirectory(dirPath);
                Console.WriteLine("Dir is already created:" + dirPath);
            }
            else
            {
                Console.WriteLine("Dir has been create:" + dirPath);
            }
        }

        //压缩文件  
        private static void CompressFile(string path)  
        {  
            // Reads the whole source into one buffer sized to the file's length, then gzip-writes
            // it to the same path with ".gz" appended. Disposing the GZipStream flushes the
            // compressed data before the streams are closed.
            FileStream sourceFile = File.OpenRead(path);
            FileStream destFile = File.Create(path + ".gz");
            byte[] buffer = new byte[sourceFile.Length];
            sourceFile.Read(buffer, 0, buffer.Length);

            using (GZipStream output = new GZipStream(destFile,
                CompressionMode.Compress))
            {
                Console.WriteLine("Compressing {0} to {1}.", sourceFile.Name, destFile.Name, false);

                output.Write(buffer, 0, buffer.Length);
            }

            sourceFile.Close();
            destFile.Close();        
        } 

        #endregion

        /// <summary>
        /// The mask can be changed at any time, taking effect on the next write. The setter does
        /// not take the lock.
        /// </summary>
        public uint Levels
        {
            get
            {
                return _levels;
            }
            set
            {
                _levels = value;
            }
        }

        /// <summary>
        /// Only Start, Pause, Resume and Stop change the state.
        /// </summary>
        public State LoggerState
        {
            get
            {
                return _state;
            }
        }

        //////////////////////////////////////////////////////////////////
        //
        //   Public log methods
        //
        //////////////////////////////////////////////////////////////////
        #region public method
        public bool Start()
        {
            lock (this)
            {
                // Start works only from Stopped, so calling it twice returns false the second
                // time.
                if (LoggerState != State.Stopped)
                {
                    return (false);
                }

                if (string.IsNullOrEmpty(_logFilename))
                {
                    return (false);
                }

                // When not appending, deleting first makes the existence check below create a
                // fresh file. If deletion fails, Start returns false and the state stays Stopped.
                if (!_bAppend)
                {
                    try
                    {
                        File.Delete(_logFilename);
                    }
                    catch (Exception)
                    {
                        return (false);
                    }
                }

                if (!File.Exists(_logFilename))
                {
                    try
                    {
                        _logFile = File.CreateText(_logFilename);
                    }
                    catch (Exception)
                    {
                        _logFile = null;
                        return (false);
                    }
                }
                else
                {
                    try
                    {
                        _logFile = File.AppendText(_logFilename);
                    }
                    catch (Exception)
                    {
                        _logFile = null;
                        return (false);
                    }
                }

                // AutoFlush sends each line to disk as it is written, so the file is complete even
                // if Stop is never called.
                _logFile.AutoFlush = true;
                _state = State.Running;

                return (true);
            }
        }

        public bool Pause()
        {
            lock (this)
            {
                if (LoggerState != State.Running)
                {
                    return (false);
                }

                _state = State.Paused;

                return (true);
            }
        }

        public bool Resume()
        {
            lock (this)
            {
                if (LoggerState != State.Paused)
                {
                    return (false);
                }

                _state = State.Running;

                return (true);
            }
        }

        public bool Stop()
        {
            lock (this)
            {
                // Stop works only from Running. A paused logger must be resumed before it can be
                // stopped.
                if (LoggerState != State.Running)
                {
                    return (false);
                }

                try
                {
                    // If Close throws, the state stays Running and _logFile keeps the old writer.
                    _logFile.Close();
                    _logFile = null;
                }
                catch (Exception)
                {
                    return (false);
                }

                _state = State.Stopped;

                return (true);
            }
        }

        // Log a debug message.
        public bool Debug(string msg)
        {
            // Counters are incremented before the state and level checks, outside the lock.
            // Messages therefore count even when stopped, paused or filtered.
            _debugMsgs++;
            return (WriteLogMsg(Level.Debug, msg));
        }

        // Log an information message.
        public bool Info(string msg)
        {
            _infoMsgs++;
            return (WriteLogMsg(Level.Info, msg));
        }

        // Log an success message.
        public bool Success(string msg)
        {
            _successMsgs++;
            return (WriteLogMsg(Level.Success, msg));
        }

        // Log a warning message.
        public bool Warning(string msg)
        {
            _warningMsgs++;
            return (WriteLogMsg(Level.Warning, msg));
        }

        // Log an error message.
        public bool Error(string msg)
        {
            _errorMsgs++;
            return (WriteLogMsg(Level.Error, msg));
        }

        // Log a fatal message.
        public bool Fatal(string msg)
        {
            _fatalMsgs++;
            return (WriteLogMsg(Level.Fatal, msg));
        }

        // Return the number of messages logged with level defined in the levelMask parameter.
        public uint GetMessageCount(uint levelMask)
        {
            uint count = 0;

            // Example: a mask of 0x30 (Error|Fatal) returns the error count plus the fatal count.
            // A mask of 0 returns 0.
            if ((levelMask & (uint)Level.Debug) != 0) count += _debugMsgs;
            if ((levelMask & (uint)Level.Info) != 0) count += _infoMsgs;
            if ((levelMask & (uint)Level.Success) != 0) count += _successMsgs;
            if ((levelMask & (uint)Level.Warning) != 0) count += _warningMsgs;
            if ((levelMask & (uint)Level.Error) != 0) count += _errorMsgs;
            if ((levelMask & (uint)Level.Fatal) != 0) count += _fatalMsgs;

            return count;
        }

        #endregion
        #region private method
        //
        // (private/internal) Write a log message with given message level
        //
        private bool WriteLogMsg(Level level, string msg)
        {
            lock (this)
            {
                // A stopped logger reports false. A paused or filtered write reports true, so
                // callers cannot tell a filtered message from a written one.
                if (LoggerState == State.Stopped)
                {
                    return (false);
                }

                // All bits of level must be set in _levels. For a single-bit level, that means the
                // bit is enabled.
                if ((LoggerState == State.Paused) || ((_levels & ((uint)level)) != ((uint)level)))
                {
                    return (true);
                }

                DateTime curTime = DateTime.Now;
                // The line holds the culture-formatted date and time, two spaces, then the level's
                // first letter (D, I, S, W, E or F), a colon and the message.
                string timedMsg = string.Format("{0} {1}  {2}: {3}",
                    curTime.ToShortDateString(), curTime.ToLongTimeString(),
                    level.ToString().Substring(0, 1), msg);

                _logFile.WriteLine(timedMsg);

                return (true);
            }
        }

        #endregion
        #region data members
        private string _logFilename;        // base log filename
        private StreamWriter _logFile;          // Text file stream associated with log file
        private State _state;            // logger state
        private uint _debugMsgs;         // # of messages logged with debug level
        private uint _infoMsgs;          // # of messages logged with information level
        private uint _successMsgs;       // # of messages logged with success level
        private uint _warningMsgs;       // # of messages logged with warning level
        private uint _errorMsgs;         // # of messages logged with error level
        private uint _fatalMsgs;         // # of messages logged with fatal level

        private string _logDir;         // log file directory
        private bool _bAppend = true;        //apped the old log file
        /// <summary>
        /// 0x38 is Warning|Error|Fatal (8+16+32), which applies only if the constructor does not
        /// overwrite it.
        /// </summary>
        private uint _levels = 0x38;     //log level

        /// <summary>
        /// max size of a log file  unit:byte
        /// </summary>
        private uint _zipSize = 1048576; //1M
        #endregion
    }
}

using System;
using System.IO;

namespace LanveNor.Common
{
    /// <summary>
    /// The program's exception: the error message to show (eErrMsgId), the file it concerns and the
    /// window that shows the message. Other exceptions are wrapped in it by throwDortanexException.
    /// The message is the name of the message ID.
    /// </summary>
    public class LanveNorException : Exception
    {
        public E_ErrMsgID eErrMsgId { get; set; }
        public String strFileName { get; set; }
        public Object oWindow { get; set; }

        public LanveNorException(E_ErrMsgID errMsgId)
            : base(errMsgId.ToString())
        {
            eErrMsgId = errMsgId;
        }

        public LanveNorException(E_ErrMsgID errMsgId, String message, Exception innerException)
            : base(message, innerException)
        {
            eErrMsgId = errMsgId;
        }

        /// <summary>
        /// The message of an exception: its own for a LanveNorException; for others by their kind
        /// (C-8 out of memory, C-9 a library that cannot be loaded, C-5 a file that cannot be
        /// read or written, C-2 anything else).
        /// </summary>
        public static E_ErrMsgID getErrMsgId(Exception ex)
        {
            LanveNorException lanveNorException = ex as LanveNorException;
            if (lanveNorException != null)
            {
                return lanveNorException.eErrMsgId;
            }
            if (ex is OutOfMemoryException || ex is InsufficientMemoryException)
            {
                return E_ErrMsgID.E_ERRMSG_C_08;
            }
            if (ex is DllNotFoundException || ex is EntryPointNotFoundException || ex is BadImageFormatException)
            {
                return E_ErrMsgID.E_ERRMSG_C_09;
            }
            if (ex is IOException || ex is UnauthorizedAccessException)
            {
                return E_ErrMsgID.E_ERRMSG_C_05;
            }
            return E_ErrMsgID.E_ERRMSG_C_02;
        }

        /// <summary>Return status of a message.</summary>
        public static EReturnStatus getReturnStatusFromMsgId(E_ErrMsgID errMsgId)
        {
            switch (errMsgId)
            {
                case E_ErrMsgID.E_ERRMSG_C_08:
                    return EReturnStatus.E_RTS_MEMORY_GET_ERROR;
                case E_ErrMsgID.E_ERRMSG_C_09:
                    return EReturnStatus.E_RTS_PLUGIN_DLL_NOT_FOUND;
                case E_ErrMsgID.E_ERRMSG_C_05:
                    return EReturnStatus.E_RTS_FILEIO_ERROR;
                default:
                    return EReturnStatus.E_RTS_SYSTEM_ERROR;
            }
        }

        /// <summary>Return status of an exception; the file errors are told apart.</summary>
        public static EReturnStatus getReturnStatusFromExp(Exception ex)
        {
            if (ex is FileNotFoundException || ex is DirectoryNotFoundException)
            {
                return EReturnStatus.E_RTS_FILE_NOT_FOUND_ERROR;
            }
            if (ex is UnauthorizedAccessException)
            {
                return EReturnStatus.E_RTS_FILE_PROTECTED_ERROR;
            }
            return getReturnStatusFromMsgId(getErrMsgId(ex));
        }

        public static void throwDortanexException(Exception ex)
        {
            throwDortanexException(ex, null, null);
        }

        public static void throwDortanexException(Exception ex, String fileName)
        {
            throwDortanexException(ex, fileName, null);
        }

        /// <summary>
        /// Throws the exception as a LanveNorException. A LanveNorException is thrown again as it
        /// is; a file name or window given is set on it first.
        /// </summary>
        public static void throwDortanexException(Exception ex, String fileName, Object window)
        {
            LanveNorException lanveNorException = ex as LanveNorException;
            if (lanveNorException == null)
            {
                E_ErrMsgID errMsgId = getErrMsgId(ex);
                lanveNorException = new LanveNorException(errMsgId, errMsgId.ToString(), ex);
            }
            if (fileName != null)
            {
                lanveNorException.strFileName = fileName;
            }
            if (window != null)
            {
                lanveNorException.oWindow = window;
            }
            throw lanveNorException;
        }

        /// <summary>
        /// As throwDortanexException(ex), and sets the error code to log to the message's C number
        /// ("C-n": message ID n - 1).
        /// </summary>
        public static void throwDortanexException(Exception ex, ref String errCode)
        {
            errCode = "C-" + ((int)getErrMsgId(ex) + 1).ToString();
            throwDortanexException(ex, null, null);
        }
    }
}

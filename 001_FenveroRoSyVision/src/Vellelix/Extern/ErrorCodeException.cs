/*
 * Turns integer error codes from native calls into exceptions whose message shows both the code's
 * number and its Error name. Integer codes pass through CreateError first. The ThrowOnError
 * overloads throw only for a nonzero code, so zero is the success value that callers rely on.
 */
using System;

namespace Fenvero.RoSyVision.Vellelix.Extern
{
    internal class ErrorCodeException : VellelixException
    {
        public ErrorCodeException(int errorCode)
            : this(CreateError(errorCode))
        {
        }

        public ErrorCodeException(Error error)
            : base(CreateMessage(error))
        {
        }

        public ErrorCodeException(string message, int errorCode)
            : this(message, CreateError(errorCode))
        {
        }

        public ErrorCodeException(string message, Error error)
            : base(CreateMessage(message, error))
        {
        }

        public static Error CreateError(int errorCode)
        {
            Error error = Error.ERR_UNDEFINED;
            try
            {
                // Enum.ToObject does not check that the number is a defined member, so an unlisted
                // code such as 9999 becomes Error 9999 and prints as digits. ERR_UNDEFINED is kept
                // only if the call throws ArgumentException.
                error = (Error)Enum.ToObject(typeof(Error), errorCode);
            }
            catch (System.ArgumentException)
            {
            }
            return error;
        }

        public static void ThrowOnError(int errorCode)
        {
            if (errorCode != 0)
            {
                throw new ErrorCodeException(errorCode);
            }
        }

        public static void ThrowOnError(Error error)
        {
            if (error != 0)
            {
                throw new ErrorCodeException(error);
            }
        }

        public static string CreateMessage(int error)
        {
            return CreateMessage(CreateError(error));
        }

        public static string CreateMessage(Error error)
        {
            return ((int)error).ToString() + " (" + error.ToString() + ")";
        }


        public static string CreateMessage(string message, int error)
        {
            return CreateMessage(message, CreateError(error));
        }

        public static string CreateMessage(string message, Error error)
        {
            // Here the number and the name are separated by a space inside the parentheses, unlike
            // the "number (name)" form built by the single-argument overload.
            return message + " (" + ((int)error).ToString() + " " + error.ToString() + ")";
        }
    }
}

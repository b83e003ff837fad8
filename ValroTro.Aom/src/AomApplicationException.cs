/*
 * An ApplicationException for framework errors, with constructors for no message, a message, or a
 * message wrapping an inner exception.
 */
using System;

namespace ValroTro.Aom
{
    public class AomApplicationException : ApplicationException
    {
        public AomApplicationException()
        {
        }


        public AomApplicationException(string strDescription)
            : base(strDescription)
        {
        }

        public AomApplicationException(string str, Exception innerException)
            : base(str, innerException)
        {
        }
    }
}

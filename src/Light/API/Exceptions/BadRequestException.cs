/*
 * Thrown by Server when a reply's Status is not ok, carrying its Message.
 */
using System;

namespace Light.API.Exceptions
{
    public class BadRequestException : Exception
    {
        public BadRequestException(string message) : base(message) { }
    }
}

/*
 * Exception type signalling missing write access to data, optionally wrapping the exception that
 * caused it.
 */
using System;

namespace MelvoMex.Editing
{
	public class NoWriteAccessToDataException : Exception
	{
		public NoWriteAccessToDataException(){}
		
		public NoWriteAccessToDataException(string message, Exception innerException) : base(message, innerException)
		{}
	}
}

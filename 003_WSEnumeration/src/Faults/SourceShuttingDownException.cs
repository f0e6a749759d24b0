/*
 * A plain Exception with no SOAP fault code, message or inner exception.
 */
using System;

namespace WSEnumeration.Faults
{
	public class SourceShuttingDownException : Exception
	{
		public SourceShuttingDownException()
		{
		}
	}
}

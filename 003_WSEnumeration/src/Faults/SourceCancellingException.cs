/*
 * Derives from Exception, not FaultException, so it carries no SOAP fault code.
 */
using System;

namespace WSEnumeration.Faults
{
	public class SourceCancellingException : Exception
	{
		public SourceCancellingException()
		{
		}
	}
}

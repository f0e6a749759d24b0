/*
 * Stand-in, not Windows Workflow Foundation: the marker attribute that WSEnumerationLocalServices.cs
 * puts on its local service interfaces. It carries nothing; no workflow engine reads it here.
 */
using System;

namespace System.Workflow.Activities
{
	[AttributeUsage(AttributeTargets.Interface)]
	public sealed class ExternalDataExchangeAttribute : Attribute
	{
	}
}

/*
 * The record of one enumeration that an adapter keeps: its context, the resource it enumerates,
 * when it expires (null: never), and the items that are still to be handed out.
 */
using System;
using System.Collections.Generic;
using WSEnumeration.Descriptors.FileSystem;

namespace WSEnumeration.Adapters
{
	public class EnumerationDescriptor
	{
		public string                    Context     { get; set; }
		public string                    ResourceUri { get; set; }
		public DateTime?                 Expires     { get; set; }
		public Queue<FileInfoDescriptor> Items       { get; set; }
	}
}

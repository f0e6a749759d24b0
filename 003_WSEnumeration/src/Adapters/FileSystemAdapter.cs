/*
 * Enumerates the entries of a file system folder, folders and files. The resource URI names the
 * folder, relative to the working folder or absolute. Enumerate reads the folder once into an
 * EnumerationDescriptor under a new context; Pull hands out its entries in that order, and the
 * context is done with the last one. The configuration's parameters are not read.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Xml;
using WSEnumeration.Descriptors.FileSystem;
using WSEnumeration.Faults;

namespace WSEnumeration.Adapters
{
	public class FileSystemAdapter : IWSEnumerationAdapter
	{
		private Dictionary<string, EnumerationDescriptor> _enumerations = new Dictionary<string, EnumerationDescriptor>();

		public FileSystemAdapter( HybridDictionary parameters )
		{
		}

		public void Enumerate( string uri, string expires, string filter, string dialect, out string context )
		{
			if ( filter != null )
				throw new FilteringNotSupportedException();

			var ed = new EnumerationDescriptor
				{ Context     = "uuid:" + Guid.NewGuid()
				, ResourceUri = uri
				, Expires     = ExpiresAt( expires )
				, Items       = new Queue<FileInfoDescriptor>()
				};
			// A missing folder throws DirectoryNotFoundException, which faults the call.
			var folder = new DirectoryInfo( uri );
			foreach ( FileSystemInfo entry in folder.GetFileSystemInfos() )
			{
				FileInfo file = entry as FileInfo;
				ed.Items.Enqueue( new FileInfoDescriptor
					{ Name          = entry.Name
					, Size          = file == null ? 0 : (int) file.Length
					, Extension     = entry.Extension
					, Root          = folder.FullName
					, LastWriteTime = entry.LastWriteTime
					, Type          = file == null ? ItemType.Dir : ItemType.File
					} );
			}
			_enumerations.Add( ed.Context, ed );
			context = ed.Context;
		}

		/// <summary>
		/// Hands out the next maxElements items, at least one; maxTime and maxCharacters are not
		/// heeded.
		/// </summary>
		public void Pull( string context, int? maxTime, int? maxElements, int? maxCharacters, out object items )
		{
			EnumerationDescriptor ed         = Find( context );
			var                   collection = new ItemDescriptorCollection<FileInfoDescriptor>();

			for ( int left = Math.Max( maxElements ?? 1, 1 ); left > 0 && ed.Items.Count > 0; left-- )
				collection.Add( ed.Items.Dequeue() );

			if ( ed.Items.Count == 0 )
			{
				collection.EndOfSequence = true;
				_enumerations.Remove( context );
			}
			items = collection;
		}

		public void Renew( string context, string expiresIn, out DateTime? expiresOut )
		{
			EnumerationDescriptor ed = Find( context );
			expiresOut = ed.Expires = ExpiresAt( expiresIn );
		}

		public void GetStatus( string context, out DateTime? expiresOut )
		{
			expiresOut = Find( context ).Expires;
		}

		public void Release( string context )
		{
			_enumerations.Remove( context );
		}

		/// <summary>
		/// The enumeration under context; one that is unknown, released, done or expired faults.
		/// </summary>
		private EnumerationDescriptor Find( string context )
		{
			EnumerationDescriptor ed = null;
			if ( context == null || !_enumerations.TryGetValue( context, out ed ) || ed.Expires < DateTime.UtcNow )
				throw new InvalidEnumerationContextException();
			return ed;
		}

		/// <summary>
		/// An xs:duration, whole ("PT1M") or its time part alone ("1M"), counts from now; any other
		/// value must be an xs:dateTime. No value, no expiry.
		/// </summary>
		private static DateTime? ExpiresAt( string expires )
		{
			if ( String.IsNullOrEmpty( expires ) )
				return null;
			try
			{
				return DateTime.UtcNow + XmlConvert.ToTimeSpan( expires.StartsWith( "P" ) ? expires : "PT" + expires );
			}
			catch ( FormatException )
			{
			}
			try
			{
				return XmlConvert.ToDateTime( expires, XmlDateTimeSerializationMode.Utc );
			}
			catch ( FormatException )
			{
				throw new InvalidExpirationTimeException();
			}
		}
	}
}

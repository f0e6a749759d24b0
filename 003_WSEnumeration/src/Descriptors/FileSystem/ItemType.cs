/*
 * Tells a file-system entry's two kinds apart: directory or file.
 */
namespace WSEnumeration.Descriptors.FileSystem
{
    public enum ItemType { Dir, File }
}

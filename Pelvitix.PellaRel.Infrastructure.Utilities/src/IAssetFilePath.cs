/*
 * Platform contract for the asset folder path, excluding a file from backup, and opening a named
 * resource image as a stream.
 */
using System.IO;

namespace Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService
{
    public interface IAssetFilePath
    {
        string GetAssetFilePath();

        void ExcludeFileFromBackup(string path);

		Stream GetResourceImageStream(string resourceName);
        
    }
}

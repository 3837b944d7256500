/*
 * Builds the paths of the program's five data folders under a ModelCreator folder in the user's
 * application-data folder. Init creates any of them that are missing. The getters only compute
 * paths and create nothing, so Init has to run before the folders are written to.
 */
using System;
using System.IO;

namespace Norvetor.ModelCreator.Core.Utilities
{
    public interface IApplicationConfiguration
    {
        void Init();

        string GetLogFolderPath();

        string GetModelFolderPath();

        string GetImageFolderPath();

        string GetPointsFolderPath();

        string GetProfilesFolderPath();
    }

    /// <summary>
    ///     The program's folders under the user's application-data folder.
    /// </summary>
    public sealed class ApplicationConfiguration : IApplicationConfiguration
    {
        /// <summary>
        /// Computed on each call from the current user's application-data folder.
        /// </summary>
        private static string Root => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ModelCreator");

        public void Init()
        {
            foreach (var folder in new[] { GetLogFolderPath(), GetModelFolderPath(), GetImageFolderPath(), GetPointsFolderPath(), GetProfilesFolderPath() })
            {
                // CreateDirectory does nothing for a folder that already exists, so Init can be
                // called again safely.
                Directory.CreateDirectory(folder);
            }
        }

        public string GetLogFolderPath() => Path.Combine(Root, "Logs");

        public string GetModelFolderPath() => Path.Combine(Root, "Models");

        public string GetImageFolderPath() => Path.Combine(Root, "Images");

        public string GetPointsFolderPath() => Path.Combine(Root, "Points");

        public string GetProfilesFolderPath() => Path.Combine(Root, "Profiles");
    }
}

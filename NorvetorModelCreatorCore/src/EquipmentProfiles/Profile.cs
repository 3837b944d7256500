/*
 * Holds one equipment profile: which mount, camera, dome and observing-conditions devices to use,
 * the exposure and settle times, and which plate solver and point files go with them. Only the
 * name raises PropertyChanged; the other properties simply hold what was set.
 */
using System.ComponentModel;
using Norvetor.ModelCreator.Core.PinPointCatalogHelper;
using Norvetor.ModelCreator.Core.PlateSolveParameterHelper;
using Norvetor.ModelCreator.Core.SupportedSoftware;

namespace Norvetor.ModelCreator.Core.EquipmentProfiles
{
    public interface IProfile
    {
        string ProfileName { get; set; }

        string MountId { get; set; }

        double SettleTime { get; set; }

        int FocalLength { get; set; }

        CameraSoftwareSupported CameraType { get; set; }

        string AscomCameraModel { get; set; }

        string SGPCameraModel { get; set; }

        string NINACameraModel { get; set; }

        double ExposureTime { get; set; }

        string DomeId { get; set; }

        string ObsCondId { get; set; }

        PlateSolverEnum PlateSolver { get; set; }

        PinPointCatalogEnum PinPointCatalog { get; set; }

        PlateSolve2RegionsEnum PlateSolve2Regions { get; set; }

        string ModelPointFile { get; set; }

        string MaskPointFile { get; set; }

        IProfile Clone();
    }

    /// <summary>
    ///     A named set of equipment and solver choices; the lists that show it hear when it is renamed.
    /// </summary>
    public sealed class Profile : IProfile, INotifyPropertyChanged
    {
        private string profileName;

        public event PropertyChangedEventHandler PropertyChanged;

        public string ProfileName
        {
            get => profileName;
            // Raises PropertyChanged on every set, even when the name is unchanged.
            set
            {
                profileName = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ProfileName)));
            }
        }

        public string MountId { get; set; }

        public double SettleTime { get; set; }

        public int FocalLength { get; set; }

        public CameraSoftwareSupported CameraType { get; set; }

        public string AscomCameraModel { get; set; }

        public string SGPCameraModel { get; set; }

        public string NINACameraModel { get; set; }

        public double ExposureTime { get; set; } = 5;

        public string DomeId { get; set; }

        public string ObsCondId { get; set; }

        public PlateSolverEnum PlateSolver { get; set; }

        public PinPointCatalogEnum PinPointCatalog { get; set; }

        /// <summary>
        /// New profiles start with an exposure time of 5 and the Regions100 setting.
        /// </summary>
        public PlateSolve2RegionsEnum PlateSolve2Regions { get; set; } = PlateSolve2RegionsEnum.Regions100;

        public string ModelPointFile { get; set; }

        public string MaskPointFile { get; set; }

        /// <summary>
        /// Makes a shallow member copy. Every member is a string, number or enum, so changing the
        /// clone's values leaves the original alone. The copied event field would still point at
        /// the original's listeners, so it is cleared and the clone notifies no one until something
        /// subscribes.
        /// </summary>
        public IProfile Clone()
        {
            var clone = (Profile)MemberwiseClone();
            clone.PropertyChanged = null;
            return clone;
        }

        /// <summary>
        /// Lists that show the profile object display its name.
        /// </summary>
        public override string ToString() => ProfileName;
    }
}

/*
 * Tells AbstractEnumDescriptionConverter to use CameraEnum for its description conversion, exposed
 * through the single static Instance.
 */
using Norvetor.ModelCreator.Core.SupportedSoftware;
using System;
namespace Norvetor.ModelCreator.Converters {
    internal sealed class CameraEnumDescriptionConverter : AbstractEnumDescriptionConverter {
        public static CameraEnumDescriptionConverter Instance;
        static CameraEnumDescriptionConverter() {
            Instance = new CameraEnumDescriptionConverter();
        }

        /// <summary>
        /// The base class uses this type to map values to descriptions.
        /// </summary>
        protected override System.Type GetEnumType() {
            return typeof(CameraEnum);
        }

    }
}

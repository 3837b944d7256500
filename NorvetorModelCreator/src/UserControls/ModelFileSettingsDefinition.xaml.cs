/*
 * Code-behind for a WPF user control that adds no logic beyond loading its XAML layout.
 */
namespace Norvetor.ModelCreator.UserControls
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class ModelFileSettingsDefinition : UserControl
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        public ModelFileSettingsDefinition()
        {
            // Builds the elements declared in the XAML.
            InitializeComponent();
        }
    }
}

namespace Norvetor.ModelCreator.UserControls
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class ModelFileSettingsDefinition : UserControl
    {
        public ModelFileSettingsDefinition()
        {
            /// <summary>
            /// Class constructor
            /// </summary>
            InitializeComponent();
        }
    }
}

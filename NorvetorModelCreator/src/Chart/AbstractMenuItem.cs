/*
 * Base for the chart's context menu commands. Each subclass passes its header text and the point
 * manager it needs, and the base sets the header and element name and routes the item's Click to
 * the subclass's Execute.
 */
using System.Windows;
using System.Windows.Controls;
using Norvetor.ModelCreator.Core.Points;

namespace Norvetor.ModelCreator.Chart
{
    /// <summary>
    ///     The base class of the chart's context menu commands.
    /// </summary>
    internal abstract class AbstractMenuItem : MenuItem
    {
        /// <summary>
        /// Null unless the subclass used a constructor that takes a mask manager.
        /// </summary>
        protected readonly IMaskPointManager maskPointManager;
        protected readonly IModelPointManager modelPointManager;

        protected AbstractMenuItem(string name, IMaskPointManager maskPointManager)
            : this(name, null, maskPointManager)
        {
        }

        protected AbstractMenuItem(string name, IModelPointManager modelPointManager)
            : this(name, modelPointManager, null)
        {
        }

        protected AbstractMenuItem(string name)
            : this(name, null, null)
        {
        }

        /// <summary>
        /// The other constructors chain here and pass null for any manager they do not take.
        /// </summary>
        protected AbstractMenuItem(string name, IModelPointManager modelPointManager, IMaskPointManager maskPointManager)
        {
            this.modelPointManager = modelPointManager;
            this.maskPointManager = maskPointManager;

            Header = name;

            // The element name is the header text with ChartResources.NameSeparator removed, so
            // one resource string supplies both the display text and the name.
            Name = name.Replace(ChartResources.NameSeparator, string.Empty);
            Click += new RoutedEventHandler(Execute);
        }

        protected abstract void Execute(object sender, RoutedEventArgs e);
    }
}

// Stand-in for the WPF control library the program's windows use: the controls, event args and
// attached members they call, each derived from the nearest plain WPF control so the windows work
// with plain WPF looks. Mapped to the library's XAML namespace.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using Telerik.Windows.Controls.GridView;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.GridView")]

namespace Telerik.Windows
{
    public class RadRoutedEventArgs : RoutedEventArgs
    {
        public RadRoutedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {
        }
    }

    public delegate void RadRoutedEventHandler(object sender, RadRoutedEventArgs e);
}

namespace Telerik.Windows.Controls
{
    using Telerik.Windows;

    public class RadToolBar : ToolBar
    {
    }

    public class RadButton : Button
    {
    }

    public class RadMenu : Menu
    {
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register(nameof(Orientation), typeof(Orientation), typeof(RadMenu),
            new PropertyMetadata(Orientation.Horizontal, (d, e) => ((RadMenu)d).ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(StackPanel)) { }.With(StackPanel.OrientationProperty, e.NewValue))));

        public Orientation Orientation
        {
            get => (Orientation)GetValue(OrientationProperty);
            set => SetValue(OrientationProperty, value);
        }
    }

    internal static class FactoryExtensions
    {
        public static FrameworkElementFactory With(this FrameworkElementFactory factory, DependencyProperty property, object value)
        {
            factory.SetValue(property, value);
            return factory;
        }
    }

    /// <summary>
    /// A menu item whose Click hands RadRoutedEventArgs to its handlers.
    /// </summary>
    public class RadMenuItem : MenuItem
    {
        public static new readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(RadMenuItem));

        public new event RadRoutedEventHandler Click
        {
            add => AddHandler(ClickEvent, value);
            remove => RemoveHandler(ClickEvent, value);
        }

        protected override void OnClick()
        {
            RaiseEvent(new RadRoutedEventArgs(ClickEvent, this));
            base.OnClick();
        }
    }

    /// <summary>
    /// A button that opens its DropDownContent below it.
    /// </summary>
    public class RadDropDownButton : Button
    {
        public static readonly DependencyProperty DropDownContentProperty = DependencyProperty.Register(nameof(DropDownContent), typeof(object), typeof(RadDropDownButton));
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(nameof(IsOpen), typeof(bool), typeof(RadDropDownButton),
            new PropertyMetadata(false, (d, e) => ((RadDropDownButton)d)._popup.IsOpen = (bool)e.NewValue));

        private readonly Popup _popup;

        public RadDropDownButton()
        {
            var content = new ContentPresenter();
            content.SetBinding(ContentPresenter.ContentProperty, new System.Windows.Data.Binding(nameof(DropDownContent)) { Source = this });
            _popup = new Popup { PlacementTarget = this, Placement = PlacementMode.Bottom, StaysOpen = false, Child = new Border { Background = SystemColors.MenuBrush, Child = content } };
            _popup.Closed += (s, e) => IsOpen = false;
        }

        public event RoutedEventHandler DropDownOpening;

        public object DropDownContent
        {
            get => GetValue(DropDownContentProperty);
            set => SetValue(DropDownContentProperty, value);
        }

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        protected override void OnClick()
        {
            base.OnClick();
            if (!IsOpen)
            {
                var opening = new RoutedEventArgs();
                DropDownOpening?.Invoke(this, opening);
                // A handler that handles the opening keeps the drop-down closed.
                if (opening.Handled)
                {
                    return;
                }
            }
            IsOpen = !IsOpen;
        }
    }

    /// <summary>
    /// A context menu set on an element through SetContextMenu; it tells which element it was
    /// opened on.
    /// </summary>
    public class RadContextMenu : ContextMenu
    {
        public static readonly DependencyProperty ContextMenuProperty = DependencyProperty.RegisterAttached("ContextMenu", typeof(RadContextMenu), typeof(RadContextMenu),
            new PropertyMetadata(null, (d, e) => ((FrameworkElement)d).ContextMenu = (ContextMenu)e.NewValue));

        private DependencyObject _clicked;

        public static RadContextMenu GetContextMenu(DependencyObject element) => (RadContextMenu)element.GetValue(ContextMenuProperty);

        public static void SetContextMenu(DependencyObject element, RadContextMenu menu) => element.SetValue(ContextMenuProperty, menu);

        public double IconColumnWidth { get; set; }

        public T GetClickedElement<T>() where T : DependencyObject
        {
            for (var element = _clicked; element != null; element = VisualTreeHelper.GetParent(element))
            {
                if (element is T found)
                    return found;
            }
            return null;
        }

        protected override void OnOpened(RoutedEventArgs e)
        {
            _clicked = Mouse.DirectlyOver as DependencyObject;
            base.OnOpened(e);
        }
    }

    public class RadWatermarkTextBox : TextBox
    {
        public static readonly DependencyProperty WatermarkContentProperty = DependencyProperty.Register(nameof(WatermarkContent), typeof(object), typeof(RadWatermarkTextBox),
            new PropertyMetadata(null, (d, e) => ((RadWatermarkTextBox)d).ToolTip = e.NewValue));

        public object WatermarkContent
        {
            get => GetValue(WatermarkContentProperty);
            set => SetValue(WatermarkContentProperty, value);
        }
    }

    /// <summary>
    /// Shows its content, and BusyContent over it while IsBusy.
    /// </summary>
    public class RadBusyIndicator : ContentControl
    {
        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register(nameof(IsBusy), typeof(bool), typeof(RadBusyIndicator),
            new PropertyMetadata(false, (d, e) => ((RadBusyIndicator)d).IsEnabled = !(bool)e.NewValue));

        public bool IsBusy
        {
            get => (bool)GetValue(IsBusyProperty);
            set => SetValue(IsBusyProperty, value);
        }

        public object BusyContent { get; set; }
    }

    public class DelegateCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        public DelegateCommand(Action<object> execute, Predicate<object> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter) => _canExecute?.Invoke(parameter) ?? true;

        public void Execute(object parameter) => _execute(parameter);
    }

    public static class ChildrenOfTypeExtensions
    {
        public static IEnumerable<T> ChildrenOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                if (child is T found)
                    yield return found;
                foreach (var descendant in child.ChildrenOfType<T>())
                    yield return descendant;
            }
        }
    }
}

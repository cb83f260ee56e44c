/*
 * Defines a tab item whose template button raises a bubbling CloseTab routed event instead of
 * removing the tab itself. The static constructor registers the event and points the default style
 * key at this type, so the template and its PART_Close button come from a style keyed by
 * CloseableTabItem. OnApplyTemplate applies CloseButtonVisibility to that button and wires its
 * Click to raise the event from this item, which leaves removal to a handler on an ancestor.
 */
namespace WpfTabControlForm.Class.VisualElement
{
    using System; using System.Collections.Generic;
    using System.Windows; using System.Windows.Controls; using System.Windows.Documents; using System.Windows.Media;
    public class CloseableTabItem : TabItem
    {
        public static readonly RoutedEvent CloseTabEvent;

        static CloseableTabItem()
        {
            CloseTabEvent = EventManager.RegisterRoutedEvent(
              "CloseTab", RoutingStrategy.Bubble, typeof(RoutedEventHandler),
              typeof(CloseableTabItem)
              );

            DefaultStyleKeyProperty.OverrideMetadata(typeof(CloseableTabItem), new FrameworkPropertyMetadata(typeof(CloseableTabItem)));
        }

        public event RoutedEventHandler CloseTab
        {
            add { this.AddHandler(CloseTabEvent, value); }
            remove { this.RemoveHandler(CloseTabEvent, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            var closeButton = GetTemplateChild("PART_Close") as Button;

            if (closeButton != null)
            {
                closeButton.Visibility = this.CloseButtonVisibility;
                closeButton.Click += new RoutedEventHandler(closeButton_Click);
            }
        }
        private Visibility _closeButtonVisibility;
        /// <summary>
        /// A plain field read only in OnApplyTemplate, so a value set after the template has been
        /// applied does not reach the button.
        /// </summary>
        public Visibility CloseButtonVisibility
        {
            get { return _closeButtonVisibility; }
            set { _closeButtonVisibility = value; }
        }

        void closeButton_Click(object sender, RoutedEventArgs e)
        {
           
            this.RaiseEvent(new RoutedEventArgs(CloseableTabItem.CloseTabEvent, this));
            
        }
    }
}

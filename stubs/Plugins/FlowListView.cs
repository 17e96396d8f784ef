// Stand-in for the DLToolkit.Forms.Controls.FlowListView package (not served by any registry): only the members
// the app uses, one item per row.
using System;
using System.Collections;
using System.Windows.Input;
using Xamarin.Forms;

namespace DLToolkit.Forms.Controls
{
    public class FlowListView : ListView
    {
        IList source;

        public FlowListView()
        {
            ItemTemplate = new DataTemplate(() => new ViewCell { View = (View)FlowColumnTemplate?.CreateContent() });
            ItemTapped += (s, e) => FlowItemTapped?.Invoke(this, e);
            ItemAppearing += (s, e) =>
            {
                if (FlowIsLoadingInfiniteEnabled && !FlowIsLoadingInfinite && source != null && source.Count > 0
                    && Equals(e.Item, source[source.Count - 1]))
                {
                    FlowIsLoadingInfinite = true;
                    FlowLoadingCommand?.Execute(null);
                }
            };
        }

        public event EventHandler<ItemTappedEventArgs> FlowItemTapped;

        public IList FlowItemsSource
        {
            get => source;
            set { source = value; ItemsSource = value; }
        }

        public DataTemplate FlowColumnTemplate { get; set; }
        public ICommand FlowLoadingCommand { get; set; }
        public bool FlowIsLoadingInfinite { get; set; }
        public bool FlowIsLoadingInfiniteEnabled { get; set; }

        public void FlowScrollTo(object item, ScrollToPosition position, bool animated) => ScrollTo(item, position, animated);
    }
}

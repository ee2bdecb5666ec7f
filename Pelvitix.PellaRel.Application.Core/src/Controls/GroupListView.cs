/*
 * Renders a grouped collection as a flat vertical stack. For each top-level item it adds a header
 * view from GroupHeaderTemplate bound to the group. If the group is itself a collection, it then
 * adds one view from ItemTemplate per element. Setting ItemsSource runs OnItemsChanged and then
 * UpdateLayout, which clears and rebuilds every child. It also subscribes to CollectionChanged on
 * the source and on each group, so any change anywhere rebuilds the whole list.
 */
using System.Collections;
using System.Collections.Specialized;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Controls
{
    public class GroupListView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
            propertyName: "ItemsSource",
            returnType: typeof(ICollection),
            declaringType: typeof(GroupListView),
            propertyChanged: OnItemsChanged);

        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(
            propertyName: "ItemTemplate",
            returnType: typeof(DataTemplate),
            declaringType: typeof(GroupListView));

        public static readonly BindableProperty GroupHeaderTemplateProperty = BindableProperty.Create(
            propertyName: "GroupHeaderTemplate",
            returnType: typeof(DataTemplate),
            declaringType: typeof(ListView));

        public ICollection ItemsSource
        {
            get => (ICollection)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public DataTemplate GroupHeaderTemplate
        {
            get => (DataTemplate)GetValue(GroupHeaderTemplateProperty);
            set => SetValue(GroupHeaderTemplateProperty, value);
        }

        /// <summary>
        /// Sole content of the control; every rendered header and item view is a child of this
        /// stack.
        /// </summary>
        private readonly VerticalStackLayout _renderedControl;
        public GroupListView()
        {
            _renderedControl = new VerticalStackLayout
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                Spacing = 0
            };
            Content = _renderedControl;
        }

        private static void OnItemsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var groupListView = bindable as GroupListView;
            // A null or non-collection new value returns early without clearing, so the previously
            // rendered views stay on screen.
            if (groupListView is null || newValue is not ICollection collection)
            {
                return;
            }

            groupListView.UpdateLayout(collection);
        }

        private void UpdateLayout(ICollection collection)
        {
            // Clearing first makes each call a full rebuild rather than an incremental update.
            _renderedControl.Children.Clear();
            if (collection == null)
                return;
            if (collection is INotifyCollectionChanged newView)
            {
                // Removing before adding keeps exactly one handler per collection, even though
                // repeated rebuilds visit the same collection again.
                newView.CollectionChanged -= OnCollectionChanged;
                newView.CollectionChanged += OnCollectionChanged;
            }

            foreach (var item in collection)
            {
                // Groups are subscribed before the null check, so a group's own changes also
                // trigger a rebuild.
                if (item is INotifyCollectionChanged itemNotifyCollectionChanged)
                {
                    itemNotifyCollectionChanged.CollectionChanged -= OnCollectionChanged;
                    itemNotifyCollectionChanged.CollectionChanged += OnCollectionChanged;
                }
                // A null item stops the loop, so no later groups are rendered.
                if (item == null)
                {
                    break;
                }
                UpdateGroup(_renderedControl, item);
                UpdateItem(_renderedControl, item);
            }
        }
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Rebuilds from the current ItemsSource whatever collection raised the event and
            // whatever the change type.
            UpdateLayout(ItemsSource);
        }

        private void UpdateGroup(VerticalStackLayout stackLayout, object item)
        {
            // GroupHeaderTemplate must be set whenever ItemsSource has items. The template root
            // may be a View, or a ViewCell whose View is used.
            var content = GroupHeaderTemplate.CreateContent();
            var view = content as View ?? ((ViewCell)content).View;
            view.BindingContext = item;
            stackLayout.Add(view);
        }
        private void UpdateItem(VerticalStackLayout verticalStackLayout, object item)
        {
            // A group that is not a collection gets only its header.
            if (item is not ICollection collection)
                return;
            foreach (var i in collection)
            {
                var content = ItemTemplate.CreateContent();
                var view = content as View ?? ((ViewCell)content).View;
                view.BindingContext = i;
                verticalStackLayout.Add(view);
            }
        }
    }
}

/*
 * Shows one group as a header view plus a fixed pool of item views. Setting ItemTemplate and
 * MaxNumberOfItems builds a pool of hidden views in content, and setting GroupHeaderTemplate adds
 * a view to header. Setting ItemsSource then walks the groups, binding each group to the first
 * header view and binding up to MaxNumberOfItems of its elements to the pooled views, hiding the
 * spare ones. The templates and count need to be set before ItemsSource, because binding indexes
 * into views that must already exist.
 */
using System.Collections;

namespace Pelvitix.PellaRel.Application.Core.Controls;

public partial class CustomExpandableView
{
    /// <summary>
    /// Changing the count rebuilds the pool, but only once an ItemTemplate exists to build the
    /// views from.
    /// </summary>
    public static readonly BindableProperty MaxNumberOfItemsProperty = BindableProperty.Create(
       nameof(MaxNumberOfItems),
       typeof(int),
       typeof(CustomExpandableView),
       default(int),
       BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
       {
           if (newValue == oldValue)
           {
               return;
           }

           if (bindable is CustomExpandableView ux && oldValue != null && ux.ItemTemplate != null)
           {
               ux.CreateItemViews();
           }
       });

    public static readonly BindableProperty IsExpandedProperty =
        BindableProperty.Create(
            nameof(IsExpanded),
            typeof(bool),
            typeof(CustomExpandableView),
            defaultValue: true,
            defaultBindingMode: BindingMode.TwoWay);

    public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
       nameof(ItemsSource),
       typeof(ICollection),
       typeof(CustomExpandableView),
       default(ICollection), BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
       {
           // Only non-null collections are loaded, so clearing ItemsSource leaves the current
           // views and bindings as they are.
           if (bindable is CustomExpandableView ux && newValue is ICollection ds && newValue != null)
           {
               ux.LoadItems(ds);
           }
       });

    public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(
        nameof(ItemTemplate),
        typeof(DataTemplate),
        typeof(CustomExpandableView),
        null,
        BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            // The item views for a MaxNumberOfItems that was set before the template.
            if (bindable is CustomExpandableView ux && oldValue == null && newValue != null && ux.content.Children.Count == 0)
            {
                ux.CreateItemViews();
            }
        });

    public static readonly BindableProperty GroupHeaderTemplateProperty = BindableProperty.Create(
        nameof(GroupHeaderTemplate),
        typeof(DataTemplate),
        typeof(CustomExpandableView),
        null,
        BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            if (bindable is CustomExpandableView ux)
            {
                var templateobject = ux.GroupHeaderTemplate.CreateContent();
                // A template may produce a View directly or a ViewCell, in which case the cell's
                // View is used.
                View content2 = templateobject is View ? (templateobject as View) : ((ViewCell)templateobject).View;
                // Each new header template adds another header view, and only the first header
                // view is ever bound.
                ux.header.Children.Add(content2);
            }
        });

    public int MaxNumberOfItems
    {
        get
        {
            return (int)GetValue(MaxNumberOfItemsProperty);
        }

        set
        {
            SetValue(MaxNumberOfItemsProperty, value);
        }
    }

    public bool IsExpanded
    {
        get
        {
            return (bool)GetValue(IsExpandedProperty);
        }

        set
        {
            SetValue(IsExpandedProperty, value);
        }
    }

    public ICollection ItemsSource
    {
        get
        {
            return (ICollection)GetValue(ItemsSourceProperty);
        }

        set
        {
            SetValue(ItemsSourceProperty, value);
        }
    }

    public DataTemplate ItemTemplate
    {
        get
        {
            return (DataTemplate)GetValue(ItemTemplateProperty);
        }

        set
        {
            SetValue(ItemTemplateProperty, value);
        }
    }

    public DataTemplate GroupHeaderTemplate
    {
        get
        {
            return (DataTemplate)GetValue(GroupHeaderTemplateProperty);
        }

        set
        {
            SetValue(GroupHeaderTemplateProperty, value);
        }
    }

    public CustomExpandableView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Each group in turn is bound to the same header and the same item slots, so the last group
    /// reached is the one left on screen. A null group stops the loop and keeps whatever the
    /// earlier groups bound.
    /// </summary>
    private void LoadItems(ICollection ds)
    {
        if (ds == null)
        {
            return;
        }
        foreach (var item in ds)
        {
            if (item == null)
            {
                return;
            }
            SetHeaderBindingContext(item);
            SetItemsBindingContext(item);
        }
    }

    private void CreateItemViews()
    {
        content.Clear();
        // Builds one slot per allowed item, all hidden until SetItemsBindingContext binds them.
        // For example, a MaxNumberOfItems of 4 gives four hidden views.
        for (var i = 0; i < MaxNumberOfItems; i++)
        {
            var templateobject = ItemTemplate.CreateContent();
            View itemView = templateobject is View ? (templateobject as View) : ((ViewCell)templateobject).View;
            itemView.IsVisible = false;
            content.Children.Add(itemView);
        }
    }

    private void SetHeaderBindingContext(object itemvalue1)
    {
        // Throws if no header view has been added through GroupHeaderTemplate.
        var contentHeader = (View)header.Children.ElementAt(0);
        contentHeader.BindingContext = itemvalue1;
    }

    private void SetItemsBindingContext(object itemValue)
    {
        var item = itemValue as ICollection;

        // A group that is not an ICollection changes nothing in the item slots, though its header
        // binding has already been set.
        if (item == null)
        {
            return;
        }
        if (item.Count == 0)
        {
            // An empty group hides the item area and makes ItemExpander input-transparent, so
            // touches pass through it.
            content.IsVisible = false;
            this.ItemExpander.InputTransparent = true;
            return;
        }
        else
        {
            this.content.IsVisible = true;
            this.ItemExpander.InputTransparent = false;
        }
        var index = 0;
        // Take caps binding at the pool size. For example, with MaxNumberOfItems 5 and a
        // three-element group, slots 0 to 2 each get an element and are shown.
        foreach (var items in item.Cast<object>().Take(MaxNumberOfItems))
        {
            ((View)content.Children.ElementAt(index)).BindingContext = items;
            ((View)content.Children.ElementAt(index)).IsVisible = true;
            index++;
        }
        // The rest of the pool, slots 3 and 4 in that example, is hidden so elements bound from a
        // previous group do not stay visible.
        for (var i = index; i < MaxNumberOfItems; i++)
        {
            ((View)content.Children.ElementAt(i)).IsVisible = false;
        }
    }
}

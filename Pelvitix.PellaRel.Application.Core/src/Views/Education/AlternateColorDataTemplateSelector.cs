using Microsoft.Maui.Controls;
using System.Collections;

namespace Pelvitix.PellaRel.Application.Core.Views.Education;

public class AlternateColorDataTemplateSelector : DataTemplateSelector
{
    private DataTemplate OddEvenOdddTemplate;
    private DataTemplate EvenEvenevenTemplate;

    /// <summary>
    /// DataTemplate odd to Initialize the OddTemplate property.
    /// </summary>
    public DataTemplate OddTemplate 
    { 
        get 
        {
            return OddEvenOdddTemplate; 
        }
        set 
        {

            OddEvenOdddTemplate = value;
        }
    }

    /// <summary>
    /// DataTemplate even to Initialize the EvenTemplate property.
    /// </summary>
    public DataTemplate EvenTemplate 
    { 
        get 
        {
            return EvenEvenevenTemplate; 
        } 
        set 
        {
            EvenEvenevenTemplate = value;
        }
    }

    /// <summary>
    /// Override OnSelectTemplate method to template selection based on Index Value.
    /// </summary>
    protected override DataTemplate? OnSelectTemplate(object item, BindableObject container)
    {
        // The container must be a CollectionView whose ItemsSource implements IList; the cast and
        // IndexOf rely on both.
        var collectionView = (container as CollectionView)!.ItemsSource;
        // IndexOf returns the first match, so equal items share one template, and an item not in
        // the list gives -1.
        int index = (collectionView! as IList)!.IndexOf(item);

        // Indices are zero-based, so the first row takes EvenTemplate. An index of -1 gives -1 % 2
        // == -1 and takes OddTemplate.
        return index % 2 == 0 ? EvenTemplate : OddTemplate;
    }
}

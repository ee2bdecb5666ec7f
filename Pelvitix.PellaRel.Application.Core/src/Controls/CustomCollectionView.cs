namespace Pelvitix.PellaRel.Application.Core.Controls
{
    /// <summary>
    /// Every instance starts with the shared empty-state view; callers may still replace EmptyView
    /// later.
    /// </summary>
    public class CustomCollectionView : Microsoft.Maui.Controls.CollectionView
    {
        public CustomCollectionView()
        {
            // Ensure the Table paint image in Empty view is always displayed
            this.EmptyView = global::Pelvitix.PellaRel.Application.Core.Resources.Styles.ResourcesHelper.GetEmptyViewItem();
        }
    }
}

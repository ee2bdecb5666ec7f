namespace Pelvitix.PellaRel.Application.Core.Resources.Styles
{
    /// <summary>
    /// Views shared by the app's controls.
    /// </summary>
    public static class ResourcesHelper
    {
        /// <summary>
        /// The view a CustomCollectionView shows when it has no items: an empty view, a new one for
        /// each collection view (a view has one parent).
        /// </summary>
        public static View GetEmptyViewItem() => new ContentView();
    }
}

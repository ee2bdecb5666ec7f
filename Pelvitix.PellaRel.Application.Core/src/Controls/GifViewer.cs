namespace Pelvitix.PellaRel.Application.Core.Controls
{
    /// <summary>
    /// A web view that shows the animated image at <see cref="GifImageSource"/>; its platform
    /// renderer gives it a transparent background and reports when the page starts and ends
    /// loading.
    /// </summary>
    public class GifViewer : WebView
    {
        public static readonly BindableProperty GifImageSourceProperty =
            BindableProperty.Create(nameof(GifImageSource), typeof(string), typeof(GifViewer), null,
                propertyChanged: (bindable, _, newValue) => ((GifViewer)bindable).Source = (string)newValue);

        public event EventHandler PageLoading;

        public event EventHandler PageLoaded;

        public string GifImageSource
        {
            get => (string)GetValue(GifImageSourceProperty);
            set => SetValue(GifImageSourceProperty, value);
        }

        public void InvokePageLoading() => PageLoading?.Invoke(this, EventArgs.Empty);

        public void InvokePageLoaded() => PageLoaded?.Invoke(this, EventArgs.Empty);
    }
}

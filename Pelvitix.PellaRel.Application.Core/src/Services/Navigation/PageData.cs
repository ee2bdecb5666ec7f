/*
 * Names a page and carries optional data passed when navigating there.
 */
namespace Pelvitix.PellaRel.Application.Core.Services.Navigation
{
    public class PageData
    {
        public string Name { get; set; } = string.Empty;

        public object? NavigationData { get; set; }
    }
}

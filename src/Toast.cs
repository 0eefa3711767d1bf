/*
 * Hook for showing a short message; an implementation is registered with DependencyService, as
 * Program does with ConsoleToast.
 */
namespace DranoLia
{
    public interface Toast
    {
        void Show(string message);
    }
}

/*
 * Contract for settings that Parse a T and Save their state asynchronously.
 */
namespace Chemistry_Tools.Core.Settings
{
    public interface ISettings<T>
    {
        T Parse();

        Task Save();
    }
}

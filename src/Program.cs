/*
 * Declares an empty Program class in the Launcher namespace.
 */
namespace Launcher
{
    class Program
    {
    }
}
